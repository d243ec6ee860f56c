/*
 * Loads game data tables from JSON and exposes them as typed values. Each table class carries a
 * ResourceDataAttribute whose name, adjusted for the service target, replaces the name passed to
 * BaseResourceData's constructor; the constructor then registers the table in TableMGR's
 * container. Load reads JSON through the editor resource manager or, at runtime, from an encrypted
 * .json.txt file, falling back to Unity Resources. SetData parses that JSON into Value once.
 * MultiResourceData uses the same load paths but keeps many parsed files in a dictionary and loads
 * each key on its first GetValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dalmeTra.BlueMarbleM.Client;
using LitJson;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class ResourceDataAttribute : Attribute
{
    public readonly string ResourceName;

    public ResourceDataAttribute(string resourceName)
    {
        // The service target is read when the attribute instance is built, which happens on each
        // GetCustomAttribute call.
        var eServiceTarget = AppSettings.Instance.ServiceTarget;
        switch(eServiceTarget)
        {
            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
            case AppSettings.eServiceTarget.Korea:
            case AppSettings.eServiceTarget.Global:
                ResourceName = GetAttributeNameForGlobalService(resourceName);
                break;
            // Only the Thailand target rewrites names; every other target, including unlisted
            // ones, keeps the name as given.
            case AppSettings.eServiceTarget.Thailand:
                ResourceName = GetAttributeNameForThailandService(resourceName);
                break;
            default:
                ResourceName = GetAttributeNameForGlobalService(resourceName);
                break;
        }
    }

    protected string GetAttributeNameForGlobalService(string resourceName)
    {
        return resourceName;
    }
    protected string GetAttributeNameForThailandService(string resourceName)
    {
        var name = "";
        // This is an exact, case-sensitive match: "System" becomes "System_TH", while any other
        // name, such as "Dice", is returned unchanged.
        if(resourceName.Equals("System"))
        {
            name = "System_TH";
        }
        else
        {
            name = resourceName;
        }
        return name;
    }
}

/// <summary>
/// 다중 리소스 데이터
/// - 딕셔너리 형식
/// </summary>
public abstract class MultiResourceData<TKey, TValue>
{
    public string Directory;

    /// <summary>
    /// 생성자
    /// </summary>
    public MultiResourceData()
    {
        // The dictionary is created here and never replaced, since its setter is private and only
        // this constructor assigns it.
        this.Value = new Dictionary<TKey, TValue>();
    }

    /// <summary>
    /// 데이터 [0] : 키 (ex - 파일명)
    /// [1] : 값
    /// </summary>
    public Dictionary<TKey, TValue> Value { get; private set; }

    /// <summary>
    /// 개수 반환
    /// </summary>
    public int Count { get { return Value != null ? Value.Count : 0; } }

    /// <summary>
    /// 리셋
    /// </summary>
    public void Reset()
    {
        // Clearing the dictionary makes the next GetValue for any key read and parse its file
        // again.
        this.Value.Clear();
    }

    /// <summary>
    /// 로드
    /// [0] Key로 파일명 사용하기 위한 용도의 함수
    /// </summary>
    protected void Load(TKey key, string fileName)
    {
        // A key already present is left as is, so loading it again never replaces its value and
        // never reaches Dictionary.Add with a duplicate key.
        if (this.Value.ContainsKey(key))
            return;
        if (AppSettings.Instance.resourceLoadEditor)
        {
            string path = AppSettings .Instance.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
            // The path is built from fileName, not key, so a key can point to a file with a
            // different name; the parsed result is still stored under key.
            string filePath = string.Format("{0}/{1}.json", path, fileName );

            TextAsset textAsset = UnityHelper.ResourceManager.Load<TextAsset>(filePath);
            this.Value.Add(key, JsonMapper.ToObject<TValue>(textAsset.text));

            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", this.ToString(), filePath));
        }
        else
        {
            var directory = ComUtils.GetResourceDirectory();
            var filePath = string.Format("{0}/{1}.json.txt", directory, fileName);
            // At runtime, an encrypted file in the resource directory takes precedence; the
            // built-in copy under Resources is used only when that file is absent.
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    // The file text must decrypt with TableMGR.ResourceKey into JSON that maps
                    // onto TValue.
                    var dec = ComUtils.AESDecrypt256(TableMGR.ResourceKey, sr.ReadToEnd());
                    this.Value.Add(key, JsonMapper.ToObject<TValue>(dec));
                }
            }
            else
            {
                string path = AppSettings.Instance.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
                filePath = string.Format("{0}/{1}.json", path, fileName);
                // Resources.Load takes a path without an extension, so ChangeExtension with null
                // strips .json first.
                TextAsset textAsset = Resources.Load<TextAsset>(Path.ChangeExtension(filePath, null));
                this.Value.Add(key, JsonMapper.ToObject<TValue>(textAsset.text));
            }
            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", this.ToString(), filePath));
        }
    }

    /// <summary>
    /// 로드
    /// </summary>
    private void Load(TKey key)
    {
        // Same flow as the overload above, except that the key's string form builds the file path.
        if (this.Value.ContainsKey(key))
            return;

        if (AppSettings.Instance.resourceLoadEditor)
        {
            string path = AppSettings.Instance.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
            string filePath = string.Format("{0}/{1}.json", path, key);

            TextAsset textAsset = UnityHelper.ResourceManager.Load<TextAsset>(filePath.ToString());
            this.Value.Add(key, JsonMapper.ToObject<TValue>(textAsset.text));

            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", this.ToString(), filePath));
        }
        else
        {
            var directory = ComUtils.GetResourceDirectory();
            var filePath = string.Format("{0}/{1}.json.txt", directory, key);
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    var dec = ComUtils.AESDecrypt256(TableMGR.ResourceKey, sr.ReadToEnd());
                    this.Value.Add(key, JsonMapper.ToObject<TValue>(dec));
                }
			}
			else
			{
				string path = AppSettings.Instance.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
				filePath = string.Format("{0}/{1}.json", path, key);
				TextAsset textAsset = Resources.Load<TextAsset>(Path.ChangeExtension(filePath, null));
            this.Value.Add(key, JsonMapper.ToObject<TValue>(textAsset.text));
            }
            
            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", ToString(), filePath));
        }

    }

    /// <summary>
    /// 값 반환
    /// - 메모리에 로드가 아직 되어 있지 않으면, 먼저 로드 후 값 반환
    /// </summary>
    protected TValue GetValue(TKey key)
    {
        // The key is loaded on first use; after that the cached value is returned without touching
        // the file system.
        Load(key);
        return Value[key];
    }
}

/// <summary>
/// 기본 리소스 데이터
/// </summary>
public abstract class BaseResourceData<TValue> : IResourceData
{
    /// <summary>
    /// 생성자
    /// </summary>
    public BaseResourceData(string name, Type type)
    {

		// The passed name is trimmed and kept only when the class has no ResourceDataAttribute.
		this.Name = name.Trim();

        // Each subclass passes its own type, so the attribute is looked up on the concrete class
        // rather than on this base.
        var attribute = Attribute.GetCustomAttribute(type, typeof(ResourceDataAttribute)) as ResourceDataAttribute;
        if (attribute != null)
        {
            this.Name = attribute.ResourceName.Trim();
        }
		

		// Registration happens after Name is settled, so the container sees the final,
		// service-adjusted name.
		SingletonGO<TableMGR>.Instance.Container.Add(this);
    }

    /// <summary>
    /// 이름
    /// </summary>
    public string Name { get; private set; }  

    /// <summary>
    /// 로딩 여부
    /// </summary>
    public bool Loaded { get; private set; }  

    /// <summary>
    /// 값
    /// </summary>
    public TValue Value { get; private set; }

    /// <summary>
    /// 로딩 여부 반환 : interface 용
    /// </summary>
    public bool IsLoaded()
    {
        return this.Loaded;
    }

    /// <summary>
    /// 이름 반환 : interface 용
    /// </summary>
    public string GetName()
    {
        return this.Name;
    }

    /// <summary>
    /// 리셋
    /// </summary>
    public void Reset()
    {
        // Only the flag is cleared; Value keeps the old rows until the next Load parses the file
        // again and replaces them.
        Loaded = false;
    }

    /// <summary>
    /// 이름 포함 여부 체크
    /// </summary>
    private bool ContainsName(string name)
    {
        // The comparison ignores case, so SetData("dice", json) still fills a table named "Dice".
        return Name.Equals(name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 로드
    /// </summary>
    public void Load()
    {
        // An already loaded table returns at once; call Reset first to force a reread.
        if (Loaded)
            return;

        if(AppSettings.Instance.resourceLoadEditor)
        {
            // Uses this class's own directory mapping, not AppSettings.GetGameDatascriptDirectory,
            // which MultiResourceData uses.
            string path = this.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
            string filePath = string.Format("{0}/{1}.json", path, this.Name);

            TextAsset textAsset = UnityHelper.ResourceManager.Load<TextAsset>(filePath);
            this.SetData(this.Name, textAsset.text);

            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", this.ToString(), filePath));
        }
        else
        {
            var directory = ComUtils.GetResourceDirectory();
            // Example: under the Thailand target, a table tagged "System" looks for
            // System_TH.json.txt in the resource directory.
            var filePath = string.Format("{0}/{1}.json.txt", directory, this.Name);
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    var dec = ComUtils.AESDecrypt256(TableMGR.ResourceKey, sr.ReadToEnd());
                    this.SetData(this.Name, dec);
                    sr.Close();
                }
            }
            else
            {
                string path = this.GetGameDatascriptDirectory(AppSettings.Instance.ServiceTarget);
                filePath = string.Format("{0}/{1}.json", path, this.Name);
                TextAsset textAsset = Resources.Load<TextAsset>(Path.ChangeExtension(filePath, null));
                this.SetData(this.Name, textAsset.text);
            }

            // filePath holds the path actually used: the .json.txt file, or the fallback .json
            // path when that file was absent.
            Debug.Log(string.Format("{0}.Load() : Load game data script. [filePath] = {1}", this.ToString(), filePath));
        }
        // OnLoaded runs only after an actual load, never on the early return above; it is an empty
        // hook here.
        OnLoaded();
    }

    /// <summary>
    /// 데이터 설정
    /// </summary>
    public void SetData(string name, string json)
    {
        // Once the table is loaded, later calls are ignored, whether they come from Load or from
        // outside callers pushing JSON.
        if (this.Loaded)
            return;

        // JSON sent under another table's name is silently dropped, leaving Value and Loaded
        // unchanged.
        if (this.ContainsName(name))
        {
            this.Value = JsonMapper.ToObject<TValue>(json);
            this.Loaded = true;
        }
    }

    protected virtual void OnLoaded()
    {
        
    }

    private string GetGameDatascriptDirectory(AppSettings.eServiceTarget serviceTarget)
    {
        // Global and Korea share the KR directory, the two China targets share CN, and any other
        // target gets an empty directory.
        switch (serviceTarget)
        {
            case AppSettings.eServiceTarget.Global:
            case AppSettings.eServiceTarget.Korea:
                return UnityHelper.Utility.CombinePath("XML", "KR");
            case AppSettings.eServiceTarget.Thailand:
                return UnityHelper.Utility.CombinePath("XML", "TH");
            case AppSettings.eServiceTarget.China_Licensed:
            case AppSettings.eServiceTarget.China_NoLicensed:
                return UnityHelper.Utility.CombinePath("XML", "CN");
            default:
                return string.Empty;
        }
    }

    
}
