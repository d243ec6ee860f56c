/*
 * Loads localized string tables from JSON into a dictionary keyed by table id and answers lookups
 * by packed index, by table plus numeric position, or by table plus string key. LoadStrings reads
 * every file in the current language's locale folder and maps each file name to a table id through
 * Str.FileNames. It falls back to LoadDefaultString, which reads bundled resources, when that
 * folder is missing or empty. Initialize loads only while nothing is loaded yet. Most lookups log
 * and return an empty string instead of throwing when a table or entry is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using LitJson;

public sealed class StrMGR : SingletonGO<StrMGR> {

    /// <summary>
    /// Other names some screens give the string categories (string tables).
    /// </summary>
    public static class eKind
    {
        public const Category System_String = Category.OUTGAMEUI;
        public const Category UI_String = Category.OUTGAMEUI2;
    }

    public static class MessageBagType
    {
        public const Category TITLE = Category.OUTGAMEUI;
        public const Category UI_TEXT = Category.OUTGAMEUI2;
        public const Category MESSAGE_TEXT = Category.INGAMEUI;
    }

    public static class Local
    {
        public const Category COMMON = Category.OUTGAMEUI;
        public const Category GAMEUI = Category.INGAMEUI;
        public const Category PVP = Category.INGAMEUI;
    }

    /// <summary>
    /// Table id to parsed JSON table, where the id is the table's position in Str.FileNames.
    /// Lookups by Category cast the enum to int, so they find a table only when that value equals
    /// that position.
    /// </summary>
    Dictionary<int, JsonData> languageData = new Dictionary<int, JsonData>();
    
    public bool Dirty {get; set;}

	public AppSettings.eSupportLanguage SupportLanguage { get; set; }

	/// <summary>
	/// Cuts the name at its first '.', then returns the first position whose file name contains the
	/// rest as a substring, or -1. For example, "ui.en" becomes "ui" and matches the earliest name
	/// containing "ui". An empty target matches position 0 whenever any names exist.
	/// </summary>
	int GetTabId(string target)
    {
        int extPos = target.IndexOf('.');
        if(extPos != -1)
        {
            target = target.Substring(0, extPos);
        }

        for(int idx = 0; idx < Str.FileNames.Length; ++idx)
        {
            if (Str.FileNames[idx].Contains(target) == true)
                return idx;
        }

        return -1;
    }
	
	void Awake()
	{
		Dirty = false;
		SupportLanguage = AppSettings.eSupportLanguage.kr;
    }
    
    public void Initialize()
    {
        // An empty dictionary after a failed load means the next call tries again.
        if (languageData.Count <= 0)
            LoadStrings();
    }
    
    public void LoadStrings()
    {
        languageData.Clear();

        string resPath;

        // In editor mode files come from the relative "XML" folder, otherwise from the resource
        // directory. Either way the folder is "{root}/locale/{CurrentLanguage}".
        if(AppSettings.Instance.resourceLoadEditor == true)
        {
            resPath = "XML";
        }
        else
        {
            resPath = ComUtils.GetResourceDirectory();
        }

        StringBuilder dir = new StringBuilder();
        dir.AppendFormat("{0}/locale/{1}", resPath, AppSettings.Instance.CurrentLanguage.ToString());

		if (Directory.Exists (dir.ToString ()))
		{	
			string[] files = Directory.GetFiles(dir.ToString());
			
			if (files != null  &&  files.Length > 0)
			{
				for (int i = 0; i < files.Length; ++ i)
				{	
					var f = files[i];
					// The extension is already stripped here, and GetTabId cuts again at the first
					// dot, so "a.b.json" is looked up as "a".
					int tabId = GetTabId(Path.GetFileNameWithoutExtension(f));

                    if (tabId == -1)
                        continue;

					try
					{
                        if (AppSettings.Instance.resourceLoadEditor)
                        {
                            string str = File.ReadAllText(f);
                            JsonReader reader = new JsonReader(str);
                            reader.AllowComments = true;
                            reader.AllowSingleQuotedStrings = false;

                            // When two files map to the same table id, the first one read is kept
                            // and later ones are skipped.
                            if (!languageData.ContainsKey(tabId))
                                this.languageData.Add(tabId, JsonMapper.ToObject(reader));
                        }
                        else
                        {
                            using (StreamReader stream = new StreamReader(f))
                            {
                                string str = stream.ReadToEnd();

                                JsonReader reader = new JsonReader(str);
                                reader.AllowComments = true;
                                reader.AllowSingleQuotedStrings = false;

                                if (!languageData.ContainsKey(tabId))
                                    this.languageData.Add(tabId, JsonMapper.ToObject(reader));

                                stream.Close();
                            }

                            
                        }
                    }

					catch (Exception ex)
					{
						// A file that fails to read or parse is logged and skipped, leaving its
						// table absent while the loop goes on.
						Debug.LogError(ex.Message);
					}
				}
			}
			else
			{	
				// The fallback runs only for a missing or empty folder. If files exist but none
				// match a table name, the dictionary stays empty with no fallback.
				this.LoadDefaultString();
			}
		} 
		
		else
		{
			this.LoadDefaultString();
		}
		
		Dirty = false;
	}
	
	/// <summary>
	/// Loads every name in Str.FileNames from resources at "locale/{lang}/String/{name}.json",
	/// keyed by its position i. A missing asset throws on text.text, which is caught and logged, so
	/// later tables still load.
	/// </summary>
	void LoadDefaultString()
	{
		this.languageData.Clear();

        int count = Str.FileNames != null ? Str.FileNames.Length : 0;
        StringBuilder log = new StringBuilder(string.Format("StrMGR.LoadDefaultString() : Count = {0}", count));
        if(Str.FileNames == null)
        {
            Debug.Log(log);
            return;
        }

        for (int i = 0; i < count; ++i)
        {
            string name = Str.FileNames[i];
            string path = string.Format("{0}/{1}/{2}/{3}.json", "locale", AppSettings.Instance.CurrentLanguage.ToString(), "String", name);

            try
            {
                TextAsset text = UnityHelper.ResourceManager.Load<TextAsset>(path, false, string.Empty);
                string str = text.text;

                JsonReader reader = new JsonReader(str);
                reader.AllowComments = true;
                reader.AllowSingleQuotedStrings = false;

                this.languageData.Add(i, JsonMapper.ToObject(reader));

                log.Append(string.Format("[Index] = {0}    [FileName] = {1}    [FilePath] = {2}", i, name, path));
            }

            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        Debug.Log(log);
    }
    
    public string GetCharacterName(int charIndex)
    {
        CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(charIndex, true);
        if(charCardInfo != null)
        {
            CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            if(charInfo != null)
            {
                return GetString(charInfo.CharNameStrIdx);
            }
        }

        return string.Empty;
    }

	public string GetString(int _index)
	{
        if (_index < 0)
            return string.Empty;

        // The upper bits hold the table and the low 10 bits the entry. For example, 2051 gives
        // table 2051 >> 10 = 2 and entry 2051 & 0x3FF = 3.
        int tabId = _index >> 10;
		int strId = _index & 0x3FF;

        return GetString(tabId, strId);
    }

	public string GetRandomText(Category category)
    {
        if (null == this.languageData)
			return null;

        if (this.languageData.TryGetValue((int)category, out JsonData tab))
        {
            // The upper bound is exclusive. For an empty table Range(0, 0) gives 0, the check 0 >
            // 0 fails, and an empty string is returned.
            int isRandom = UnityEngine.Random.Range(0, tab.Count);
            if (tab.Count > isRandom)
                return tab[isRandom].ToString();
        }

        return string.Empty;
    }
    
    public string GetString(Category category, int id)
	{
        if (id < 0)
            return string.Empty;

        // Only the low 10 bits are kept, so a packed index such as 2051 reads entry 3 of the given
        // category's table, not table 2.
        int strId = id & 0x3FF;

        return GetString((int)category, strId);
    }
    
	public string GetString(Category category, string id)
	{
		// UNKNOWN returns the key itself, so raw text passes through unchanged.
		if (category == Category.UNKNOWN)
        {
			return id;
        }
        else
            return GetString((int)category, id);
    }

	public string GetString(int tabId, int strId)
	{
		if (null == this.languageData || strId < 0)
			return string.Empty;
		
		try
		{
            // A missing table returns an empty string silently. An entry the indexer rejects
            // throws, and that is logged with the table and key.
            if (this.languageData.TryGetValue(tabId, out JsonData tab))
				return tab[strId].ToString();
		}

        catch
        {
            Debug.LogWarning(
                string.Format("KeyNotFoundException ==> Tab : {0}, Key : {1}", tabId, strId));
		}
		
		return string.Empty;
	}

	public string GetString(int tabId, string strId)
	{
        if (string.IsNullOrEmpty(strId))
            return string.Empty;
		
		try
		{
            // Any exception from the string-key indexer is logged with the table and key, and the
            // method then returns an empty string.
            if (this.languageData.TryGetValue(tabId, out JsonData tab))
                return tab[strId].ToString();
        }

        catch
        {
            Debug.LogWarning(
                string.Format("KeyNotFoundException ==> Tab : {0}, Key : {1}", tabId, strId));
		}
		
		return string.Empty;
	}


    /// <summary>
    /// Returns the key at position id in the table's key enumeration. For example, id 0 gives the
    /// first key. The result depends on the order in which the table's keys enumerate, and an id
    /// past the last key gives an empty string.
    /// </summary>
    public string GetKey(Category category, int id)
    {
        if (this.languageData.TryGetValue((int)category, out JsonData data))
        {
            IDictionary dic = data as IDictionary;
            if(dic != null)
            {
                int idx = 0;
                var collection = dic.Keys;
                foreach (string key in collection)
                {
                    if (id == idx++)
                        return key;
                }
            }
        }

        return string.Empty;
    }
}
