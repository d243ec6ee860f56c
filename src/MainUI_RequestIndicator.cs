/*
 * Loading-indicator view with a label field and empty content creation.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using Newtonsoft.Json.Linq;


public class MainUI_RequestIndicator : ViewController {

	public UILabel m_LabelLoading;
	public override void CreateContents()
	{

	}

}
