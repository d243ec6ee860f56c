/*
 * Shows a 3D name object above this object only when the app language is kr. Start launches a
 * coroutine that waits m_SpawnDelay seconds, loads and instantiates the m_ResName asset from the
 * "blockobject" bundle path under this transform, and sets its world X and Y angles from the
 * fields while keeping its own Z.
 */
using UnityEngine;
using UnityHelper.AssetBundles;

public class BlockObject3dNameController : MonoBehaviour {

	[SerializeField]
	private float m_AngleY = 0f;
	[SerializeField]
	private float m_AngleX = 0f;

	[SerializeField]
	private string m_ResName = string.Empty;
	[SerializeField]
	private float m_SpawnDelay = 0.5f;

	private void Start()
    {
		if(dalmeTra.BlueMarbleM.Client.AppSettings.Instance.CurrentLanguage == dalmeTra.BlueMarbleM.Client.AppSettings.eSupportLanguage.kr)
        {
			StartCoroutine(coSpawn3dName());
		}
    }

	private System.Collections.IEnumerator coSpawn3dName()
	{
		yield return new WaitForSeconds(m_SpawnDelay);

		string assetBundleName = UnityHelper.Utility.CombinePath("blockobject", m_ResName);
		GameObject goText = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, m_ResName, transform, true);
        if (goText != null)
        {
			goText.transform.eulerAngles = new Vector3(m_AngleX, m_AngleY, goText.transform.eulerAngles.z);
		}

		yield return null;
	}

}
