/*
 * Fills an ooparts popup with its icon, name, condition and action text, and grade sprites built
 * from a lowercase grade name. IsDestroy reports when the time in m_DestroyTime has passed.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class GameUI_Oopart_Pop : MonoBehaviour
{
	public UITexture m_Icon;
	public UISprite m_Sprite;
	public UILabel m_OopartsName;
	public UILabel m_Detail;

    public UISprite m_Grade;
    public UISprite m_GradeFrame;
    public UISprite m_GradeBG;

    public float m_DestroyTime = 0f;
    public bool m_IsAniDown = true;

    public void Init(int grade, string iconName, string oopartsName, string condition, string action, bool isAniDown)
    {
        m_IsAniDown = isAniDown;

        if (string.IsNullOrEmpty(iconName) == false)
        {
			m_Icon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(iconName);
		}
		
		else
        {
            // With no icon name, a blank 2 by 2 texture is used.
            m_Icon.mainTexture = new Texture2D(2, 2);
        }

		m_OopartsName.text = oopartsName;
        m_Detail.text = string.Format("{0}\n{1}", condition, action);

        // The same lowercase grade text, such as a value from CharacterGradeConverter, forms all
        // three sprite names.
        string gradeText = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();
        m_Grade.spriteName = string.Format("oopart_grade_{0}", gradeText);
        m_GradeFrame.spriteName = string.Format("img_ooparts_frame_grade_{0}", gradeText);
        m_GradeBG.spriteName = string.Format("img_ooparts_back_{0}", gradeText);
    }

	/// <summary>
	/// True once Time.time passes m_DestroyTime; with the default 0 it is true right away.
	/// </summary>
	public bool IsDestroy()
	{
        return m_DestroyTime < Time.time;
    }
}
