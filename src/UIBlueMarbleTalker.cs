/*
 * Cycles through dialogue entries parsed from a JSON text resource and shows a new one every two
 * seconds. Start parses the list and shows the first entry. Update adds up frame time and calls
 * NextScript. NextScript wraps to the first entry after the last and sends each entry to the left
 * or right content panel, chosen by its TalkLocation.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityHelper;

public sealed class UIBlueMarbleTalker : MonoBehaviour
{
    private List<TalkerData> talkerDatas;
    [SerializeField]
    private UIBlueMarbleTalkerContent talkerLeft;
    [SerializeField]
    private UIBlueMarbleTalkerContent talkerRight;
    private float duration = 2f;
    private bool enableScript;
    private float elapsedTime;
    private int scriptIndex;

    private void Start()
    {
        var builder = new StringBuilder();
        builder.AppendFormat("XML/{0}.json", "BlueMarbleTalk");
        var text = ResourceManager.Load<TextAsset>(builder.ToString());
        this.talkerDatas = JsonMapper.ToObject<List<TalkerData>>(text.text);

        // Starting at -1 lets the first NextScript increment land on index 0.
        this.scriptIndex = -1;
        this.enableScript = true;

        this.NextScript();
    }

    private void NextScript()
    {
        this.elapsedTime = 0;

        if (++this.scriptIndex >= this.talkerDatas.Count)
        {
            this.scriptIndex = 0;
        }

        var data = this.talkerDatas[this.scriptIndex];
        // Location 0 goes to the left panel; any other value goes to the right panel.
        if (data.TalkLocation == 0)
        {
            this.talkerLeft.SetTalker(data);
        }
        else
        {
            this.talkerRight.SetTalker(data);
        }
    }

    private void Update()
    {
        if (!this.enableScript)
        {
            return;
        }

        // Time.deltaTime follows the time scale, so a time scale of zero halts the cycle.
        this.elapsedTime += Time.deltaTime;
        if (this.elapsedTime >= this.duration)
        {
            this.NextScript();
        }
    }

    // bluemarbletalk.json
    public class TalkerData
    {
        /// <summary>
        /// Field names match the JSON keys, so LitJson fills them by name.
        /// </summary>
        public int Idx;
        public int Talker;
        public string Talker_Icon;
        public int TalkLocation;
        public int IconNameOnOff;
        public int TalkerNameStrIdx;
        public int DialogueStrIdx;
    }
}
