/*
 * Shows the player's chance-card mana as current and maximum labels, plus a gauge of step progress
 * toward the next refill. The display is refreshed every frame from the player. Init must run
 * first to store the player and the charge size used as the gauge's denominator.
 * ShowEnergeUpEffect spawns an effect that flies from this widget to the player's HUD mana element
 * over one second and is then destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityHelper;

public sealed class UI_ManaGauge : MonoBehaviour
{
    public UILabel m_CurMana;
    public UILabel m_MaxMana;

    public UISprite m_Gauge;

    CPlayer m_player;

    int m_nChargeMana;
    int m_nBeforeMana;

    public void Init(CPlayer _p)
    {
        m_player = _p;
        m_nBeforeMana = m_player.ManaForChanceCard;
        // The charge size is read once here and is not refreshed by Update.
        m_nChargeMana = m_player.GetEnergyCharge();

        SetUI();
    }

    void SetUI()
    {
        if (m_player == null)
        {
            return;
        }

        m_nBeforeMana = m_player.ManaForChanceCard;

        m_CurMana.text = m_nBeforeMana.ToString();
        m_MaxMana.text = m_player.GetMaxManaForChanceCard().ToString();

        // Three steps toward a charge of 5 fill 0.6. A charge of 0 makes this float division
        // produce Infinity or NaN.
        m_Gauge.fillAmount = (float)m_player.StepCountForRefillMana / (float)m_nChargeMana;
    }

    public void ShowEnergeUpEffect()
    {
        StartCoroutine("coEnergeUp");
    }

    void Update()
    {
        SetUI();
    }

    private IEnumerator coEnergeUp()
    {
        Vector3 vStartPos = this.transform.position;
        Vector3 vTargetPos = Vector3.zero;
        // Finds the child named "mana" under the player's HUD and uses it as the flight target.
        GameObject TargetUI  = ComUtils.GetGameObjectInChildren(m_player.HudInstance.gameObject, "mana");

        string assetName = "Fx_15_02_chargingStar";
        string assetBundleName = Utility.CombinePath("effect", assetName);
        GameObject Effect = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName);
        ComUtils.SetParentByLayer(Effect);
        Effect.transform.position = vStartPos;

        vTargetPos = TargetUI.transform.position;
        // Zeroes z so the effect moves in the UI plane.
        vTargetPos.z = 0.0f;

        Hashtable ht = new Hashtable();

        ht.Add("position", vTargetPos);
        ht.Add("time", 1f);
        ht.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(Effect, ht);

        yield return new WaitForSeconds(1f);

        // Destroyed right after the one-second tween has had time to finish.
        DestroyImmediate(Effect);

        yield return null;
    }
}
