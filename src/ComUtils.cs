using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using System.Net;

public abstract class ComUtils
{
    #region Public Values
    // 보드 색상을 반전하는데 사용하는 색.
    public static Color DimColor = new Color(0x82 / 255.0f, 0x82 / 255.0f, 0x82 / 255.0f, 1);
    // 보드에 들어갈 쉐이더 프로퍼티.
    public static string ColorProperty = "_Color";
    public static string DimColorProperty = "Dim_color";
    // 보드에 이펙트 섞는 것에 이용하는 변수.
    public static string BoardNormalEffectName = "board_effect_00";
    public static string BoardCornerEffectName = "board_effect_01";
    // 보드에 캐릭터가 들어갈 때 플레이 시키는 사운드 이름.
    public static string BoardTriggeerEnterSound = "IN_CHAR_MOVE";

    private static UniWebView uniWebView = null;
    #endregion
    #region 웹 뷰

    /// <summary>
    /// 웹 뷰 보여주기.
    /// </summary>
    /// <param name="url">URL.</param>
    public static void ShowWebView(string url, bool toolbar = false)
    {
        if(string.IsNullOrEmpty(url))
            return;

        if (uniWebView == null)
        {
            GameObject go = new GameObject("UniWebView");
            uniWebView = go.AddComponent<UniWebView>();
        }

        uniWebView.toolBarShow = toolbar;
        uniWebView.url = url;
        uniWebView.Load();

        uniWebView.OnReceivedMessage += (UniWebView webView, UniWebViewMessage message) =>
        {
            if (!string.IsNullOrEmpty(message.path) && message.path.Equals("close"))
            {
                if (uniWebView != null)
                    GameObject.Destroy(uniWebView.gameObject);
                uniWebView = null;
            }
        };

        // 로딩이 끝나고 불림.
        uniWebView.OnLoadComplete += (UniWebView webView, bool success, string errorMessage) =>
        {
            if (success)
            {
                uniWebView.Show();
            }
            else
            {
                Debug.LogWarning(errorMessage);
            }
        };

        // 웹뷰 바클 눌렀을 때 불림.
        uniWebView.OnWebViewShouldClose += (UniWebView webView) =>
        {
            if (uniWebView != null)
                GameObject.Destroy(uniWebView.gameObject);

            uniWebView = null;
            
            return true;
        };
    }

    #endregion

    #region 시작시 한번만 불리는 함수.

    /// <summary> 로그인 계정 변경 </summary>
    /// <param name="changeAccountType">Change account type.</param>
    public static void SwitchingAccount(NetworkCommon.AccountType currentAccountType, NetworkCommon.AccountType changeAccountType, UnityAction<bool, string> callback)
    {
        if (currentAccountType == changeAccountType)
            return;

        UnityAction<bool,string> changeAccountAction = (success, message) =>
        {
            if(success)
                SwitchAccountFromServices(AppSettings.Instance.ServiceTarget, changeAccountType);

            callback(success, message);
        };
        
		switch(changeAccountType)
		{
		case NetworkCommon.AccountType.GOOGLE:
            GoogleLogin.Authenticate(changeAccountAction);
			break;
		case NetworkCommon.AccountType.FACEBOOK:
			FacebookLogin.Authenticate(changeAccountAction);
			break;
		case NetworkCommon.AccountType.GODLIKE:
			GodLikeLogin.Authenticate(changeAccountAction);
			
			break;
		case NetworkCommon.AccountType.China_MJ:
			MJLogin.Authenticate(changeAccountAction);
			
			break;
		}
    }

    static void SwitchAccountFromServices(AppSettings.eServiceTarget serviceTarget, NetworkCommon.AccountType changeAccountType)
    {
        switch(serviceTarget)
        {
            case AppSettings.eServiceTarget.Global:             SwitchAccountFromGlobalService(changeAccountType);          break;
            case AppSettings.eServiceTarget.Korea:              SwitchAccountFromKoreaService(changeAccountType);           break;
            case AppSettings.eServiceTarget.Thailand:           SwitchAccountFromThailandService(changeAccountType);        break;
            case AppSettings.eServiceTarget.China_Licensed:     SwitchAccountFromChinaLicensedService(changeAccountType);   break;
            case AppSettings.eServiceTarget.China_NoLicensed:   SwitchAccountFromChinaNoLicensedService(changeAccountType); break;
        }
    }

    static void SwitchAccountFromGlobalService(NetworkCommon.AccountType changeAccountType)
    {
        if(changeAccountType == NetworkCommon.AccountType.GOOGLE)
        {
            FacebookManager.Instance.LogOut();
        }
        else if(changeAccountType == NetworkCommon.AccountType.FACEBOOK)
        {
            GooglePlayGamesManager.Instance.SignOut();
        }
    }

    static void SwitchAccountFromKoreaService(NetworkCommon.AccountType changeAccountType)
    {
        if(changeAccountType == NetworkCommon.AccountType.GOOGLE)
        {
            FacebookManager.Instance.LogOut();
        }
        else if(changeAccountType == NetworkCommon.AccountType.FACEBOOK)
        {
            GooglePlayGamesManager.Instance.SignOut();
        }
    }

    static void SwitchAccountFromThailandService(NetworkCommon.AccountType changeAccountType)
    {
        if(changeAccountType == NetworkCommon.AccountType.GOOGLE || changeAccountType == NetworkCommon.AccountType.GODLIKE)
        {
            FacebookManager.Instance.LogOut();
        }
        else if(changeAccountType == NetworkCommon.AccountType.FACEBOOK)
        {
            GooglePlayGamesManager.Instance.SignOut();
        }
    }

    static void SwitchAccountFromChinaLicensedService(NetworkCommon.AccountType changeAccountType)
    {
        if(changeAccountType == NetworkCommon.AccountType.China_MJ)
        {
            MJServiceManager.Instance.LogOut();
        }
    }

    static void SwitchAccountFromChinaNoLicensedService(NetworkCommon.AccountType changeAccountType)
    {
        if(changeAccountType == NetworkCommon.AccountType.China_MJ)
        {
            MJServiceManager.Instance.LogOut();
        }
    }

    #endregion

    #region Guide Link
    public static void ExecuteLink(string id)
    {
        GuideWebLinkData.GuideWebLinkInfo info = TableMGR.Instance.GuideWebLinkData.FindFromId(id);
        if (info != null)
        {
            if (Application.isEditor)
            {
                string msg = string.Format("에디터 모드에서는 사용할 수 없습니다.({0})",info.LinkUrl);
                ViewControllerMGR.Instance.ShowToast(msg, 0, ToastType.toast_default, 2);
            }
            else
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (info.ArticleId > 0)                    
                        ShowWebView(info.LinkUrl);                    
                    else                    
                        ShowWebView(info.LinkUrl);                     
                }             
            }
        }
    }

    public static void ShareText(string title, string text)
    {
        NativeShare share = new NativeShare();
        share.SetTitle(title);
        share.SetText(text);
        share.Share();
    }

    public static string GetCountryCode()
    {
        string countryCode = "BUL";

        if (Application.isEditor)
        {
            countryCode = AppSettings.Instance.NationCode;
        }
        try
        {
            countryCode = ComUtils.AndroidUtil.CurrentLocale.GetISO3Country();
        }
        catch (Exception e)
        {
            countryCode = "BL";
            Debug.LogError(e.Message);
        }

        return CountryCodeManager.GetISO3Country(countryCode);
    }

    #endregion

    public static Tween TweenAlpha(UIPanel target, float endValue, float duration, float delay = 0, UnityAction OnComplete = null)
    {
        var tweenA = DOTween.To(()=> target.alpha, (alpha) => target.alpha = alpha, endValue, duration).SetEase(Ease.Linear);

        if(delay > 0)
            tweenA.SetDelay(delay);

        if(OnComplete != null)
            tweenA.OnComplete(() => { OnComplete(); });
        
        return tweenA;
    }

    public static Vector3 ScreenToWorldPoint(Camera mainCamera, Camera uiCamera, Vector3 position)
    {
        Vector2 screenPoint = mainCamera.WorldToScreenPoint(position);
        return uiCamera.ScreenToWorldPoint(screenPoint);
    }

    public static IPAddress GetIPAddress(string hostAddress)
    {
        IPAddress ipAddress = null;
#if !UNITY_EDITOR
        IPHostEntry hostEntry = Dns.GetHostEntry(hostAddress);
        if (hostEntry.AddressList.Length > 0)
        {
            ipAddress = hostEntry.AddressList[0];
            Debug.LogFormat("Address : {0}, AddressFamiliy : {1}",ipAddress.ToString(), ipAddress.AddressFamily);
        }
#endif
        return ipAddress;
    }

    public static bool IsActiveScene(string sceneName)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(sceneName))
            return true;

        return false;
    }
    public static bool IsActiveScene(int buildIndex)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == buildIndex)
            return true;

        return false;
    }

    public static bool IsValidEmail(string address)
    {
        if (string.IsNullOrEmpty(address))
            return false;

        string[] pattern = new string[]
        {
            @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$",
        };

        return System.Text.RegularExpressions.Regex.IsMatch(address, pattern[0]);
    }
    
    public static string ConvertFromFileSize(long totalSize, int unit = 0)
    {
        string[] unitName = new string[]
        {
            "B",
            "KB",
            "MB",
            "GB",
            "TB",
            "PB",
            "EB",
            "ZB",
            "YB"
        };

        double size = totalSize;

        while((size / 1024) >= 1)
        {
            size /= 1024.0;
            unit++;
        }

        return string.Format("[ffff00ff]{0:0.##} {1}[-]", size, unitName[unit]);
    }

    public static string ConvertFromFileSize(int totalSize, int unit = 0)
    {
        string[] unitName = new string[]
        {
            "B",
            "KB",
            "MB",
            "GB",
            "TB",
            "PB",
            "EB",
            "ZB",
            "YB"
        };

        while ((totalSize / 1024) >= 1)
        {
            totalSize /= 1024;
            unit++;
        }

        return string.Format("[ffff00ff]{0:0.#} {1}[-]", totalSize, unitName[unit]);
    }

    public static string GetTempFullPath(string url, string ID)
    {
        char[] charSeparators = new char[] { '/' };
        string[] strID = ID.Split(charSeparators);
        string fileName = strID[strID.Length - 1];
        string folder = Application.persistentDataPath + "/Temp";
        folder = Application.persistentDataPath + "/.Temp";
        return string.Format(@"{0}/{1}.png", folder, fileName);
    }

    /// <summary>
    /// JsonData에서 key 값이 포함되어 있는지 검사한다.
    /// 주의!! JsonData는 IDictionary만 검사해 준다. 왜냐하면 미리 체크되었으면 발생하지 않을 JsonException이 발생한다.
    /// </summary>
    /// <param name="_data"> JsonData </param>
    /// <param name="_key"> Key </param>
    /// <return> JsonData에서 key 값이 포함되어 있는 지 여부. </return>
    public static bool HasKeyForJson(LitJson.JsonData _data, string _key)
    {
        if (_data == null || string.IsNullOrEmpty(_key) == true)
        {
            return false;
        }

        if (_data.IsObject == false)
        {
            return false;
        }

        IDictionary d = _data;
        if (d == null)
        {
            return false;
        }

        return d.Contains(_key);
    }
    /// <summary>
    /// str을 바이트 배열로 변환.
    /// </summary>
    /// <param name="_str"> 입력 문자열 </param>
    /// <returns> 구해진 바이트 배열 </returns>
    public static byte[] GetBytesFromstr(int _str)
    {
        byte[] buffer = System.BitConverter.GetBytes(_str);

        return buffer;
    }
    /// <summary>
    /// 32비트 정수를 바이트 배열로 변환.
    /// </summary>
    /// <param name="_value"> 입력 정수 </param>
    /// <returns> 구해진 바이트 배열 </returns>
    public static byte[] GetBytesFromInt(int _value)
    {
        byte[] buffer = System.BitConverter.GetBytes(_value);

        return buffer;
    }
    /// <summary>
    /// 64비트 정수를 바이트 배열로 변환.
    /// </summary>
    /// <param name="_value"> 입력 정수 </param>
    /// <returns> 구해진 바이트 배열 </returns>
    public static byte[] GetBytesFromUInt64(ulong _value)
    {
        byte[] buffer = System.BitConverter.GetBytes(_value);

        return buffer;
    }
    /// <summary>
    /// double[3] 로 부터 Vector3 생성.
    /// </summary>
    /// <param name="_value"> 입력 실수 데이터 </param>
    /// <returns> 구해진 Vector3 </returns>
    public static Vector3 GetVector3FromDouble(double[] _value)
    {
        Vector3 ret = Vector3.zero;

        ret.x = (float)_value[0];
        ret.y = (float)_value[1];
        ret.z = (float)_value[2];

        return ret;
    }
    /// <summary>
    /// Vector3 로 부터 double[3] 생성.
    /// </summary>
    /// <param name="_value"> 입력 Vector3 </param>
    /// <returns> 구해진 실수 데이터 </returns>
    public static double[] GetDoubleFromVector3(Vector3 _value)
    {
        double[] ret = new double[3];

        ret[0] = _value.x;
        ret[1] = _value.y;
        ret[2] = _value.z;

        return ret;
    }
    /// <summary>
    /// 실제 Y가 적용되지 않은 좌표 생성.
    /// </summary>
    /// <param name="_tr"> 대상 </param>
    /// <returns> 실제 좌표. </returns>
    public static Vector3 GetLevelPos(Transform _tr)
    {
        if (_tr == null)
        {
            return Vector3.zero;
        }

        return GetLevelPos(_tr.position);
    }
    /// <summary>
    /// 실제 Y가 적용되지 않은 좌표 생성.
    /// </summary>
    /// <param name="_pos"> 대상 좌표 </param>
    /// <returns> 실제 좌표. </returns>
    public static Vector3 GetLevelPos(Vector3 _pos)
    {
        return new Vector3(_pos.x, 0, _pos.z);
    }
    /// <summary>
    /// 배열에서 원하는 요소 삭제
    /// </summary>
    /// <param name="_arr"> 대상 배열 </param>
    /// <param name="_idx"> 요소의 인덱스 </param>
    /// <returns> 대상 배열에서 요소가 삭제된 배열 </returns>
    public static T[] RemoveAtFromArray<T>(T[] _arr, int _idx)
    {
        List<T> tmp = new List<T>(_arr);

        tmp.RemoveAt(_idx);

        return tmp.ToArray();
    }
    /// <summary>
    /// 입력된 수의 자리수 리턴
    /// </summary>
    /// <param name="_num"> 입력값 </param>
    /// <return> 입력된 수의 자리수 </return>
    public static int GetDigits(int _num)
    {
        if (_num == 0)
        {
            return 1;
        }

        int nResult = 0;

        while (_num != 0)
        {
            _num /= 10;
            nResult += 1;
        }

        return nResult;
    }
    /// <summary>
    /// Mesh를 이용해서 Plane 생성
    /// </summary>
    /// <param name="_name"> 생성될 객체 이름 </param>
    /// <param name="size"> plane의 크기 </param>
    /// <return> 생성된 게임오브젝트 </return>
    public static GameObject CreatePlane(string _name, float size)
    {
        Mesh mesh = new Mesh();

        mesh.name = "PlaneMesh";
        mesh.vertices = new Vector3[]
			{
                new Vector3(-size, -size, 0.01f),
                new Vector3(size, -size, 0.01f),
                new Vector3(size, size, 0.01f),
				new Vector3(-size, size, 0.01f)
			};

        mesh.uv = new Vector2[]
			{
				new Vector2(0, 0),
				new Vector2(0, 1),
				new Vector2(1, 1),
				new Vector2(1, 0)
			};

        mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
        mesh.RecalculateNormals();

        GameObject go = new GameObject(_name);
        MeshFilter filter = go.AddComponent<MeshFilter>();

        filter.mesh = mesh;

        //getting the mesh renderer component off the GO (which we added ourselves)  
        MeshRenderer meshRenderer = go.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        meshRenderer.material.shader = Shader.Find("Particles/Additive");

        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, Color.green);
        texture.Apply();
        meshRenderer.material.mainTexture = texture;
        meshRenderer.material.color = Color.green;

        meshRenderer.enabled = false;

        return go;
    }
    /// <summary>
    /// 대상의 Mesh 렌더러 on/off 시키기
    /// </summary>
    /// <param name="_tr"> 대상 객체 </param>
    /// <param name="_bOnOff"> on/off </param>
    public static void SetRenderer(Transform _tr, bool _bOnOff)
    {
        if (_tr == null || _tr.name == "character_pan")
        {
            return;
        }

        Renderer r = _tr.GetComponent<Renderer>();

        if (r != null)
        {
            r.enabled = _bOnOff;
        }

        foreach (Transform c in _tr)
        {

            SetRenderer(c, _bOnOff);
        }
    }
    /// <summary>
    /// 지정된 객체 하위의 Layer를 모두 변경
    /// </summary>
    /// <param name="_t"> 대상 객체 </param>
    /// <param name="_layer"> 변경 layer </param>
    public static void SetLayerRecursive(Transform _t, int _layer)
    {
        if (null == _t)
        {
            return;
        }

        _t.gameObject.layer = _layer;

        foreach (Transform c in _t)
        {
            SetLayerRecursive(c, _layer);
        }
    }
    /// <summary>
    /// 특정 오브젝트에 Layer 를 검사 하여 이펙트에 맞는 부모객체에 붙여주는 처리.
    /// </summary>
    /// <param name="_obj"> 대상 객체 </param>
    public static void SetParentByLayer(GameObject _obj)
    {
        if (_obj == null)
        {
            return;
        }
        if (_obj.layer == LayerMask.NameToLayer("2D Effect"))
        {
            _obj.transform.parent = GameCommon.Anchor_Center;
        }
        else if (_obj.layer == LayerMask.NameToLayer("3D Effect"))
        {
            _obj.transform.parent = GetGameObjectInChildren(LandMGR.Instance.gameObject, "board_center").transform;
        }

        _obj.transform.localPosition = Vector3.zero;
        _obj.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 게임 오브젝트 찾기
    /// </summary>
    /// <param name="components"> 대상 </param>
    /// <param name="name"> 찾고자 하는 대상 명 </param>
    /// <returns> 객체를 찾으면 리턴 못찾으면 null </returns>
    public static GameObject FindGameObject(Transform[] components, string name)
    {
        Transform find = FindTransform(components, name);

        if (find != null)
        {
            return find.gameObject;
        }

        return null;
    }
    /// <summary>
    /// 컴포넌트 찾기
    /// </summary>
    /// <param name="components"> 대상 </param>
    /// <param name="name"> 찾고자 하는 대상 명 </param>
    /// <returns> 객체를 찾으면 리턴 못찾으면 null </returns>
    public static T FindComponent<T>(Transform[] components, string name) where T : Component
    {
        Transform find = FindTransform(components, name);

        if (find != null)
        {
            return find.GetComponent<T>();
        }

        return null;
    }
    /// <summary>
    /// 게임 오브젝트 찾기
    /// </summary>
    /// <param name="components"> 대상 </param>
    /// <param name="name"> 찾고자 하는 대상 명 </param>
    /// <returns> 객체를 찾으면 리턴 못찾으면 null </returns>
    public static Transform FindTransform(Transform[] components, string name)
    {
        Transform find = null;

        if (components != null)
        {
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].name.Equals(name))
                {
                    find = components[i];
                    break;
                }
            }
        }

        return find;
    }
    /// <summary>
    /// 하위 객체의 컴포넌트를 찾는 함수
    /// </summary>
    /// <param name="go"> 대상 객체 </param>
    /// <param name="goName"> 찾고자 하는 대상 명 </param>
    /// <param name="_bActive"> True 라면 오브젝트가 활성화/비활성화 두개 상태 모두 획득... False 라면 활성화 상태만 검색 </param>
    public static T GetComponentInChildren<T>(GameObject go, string goName, bool _bActive = false) where T : Component
    {
        Debug.LogWarningFormat("<color=red>GetComponentInChildren</color> ==> {0}", go);
        if (go == null)
        {
            return null;
        }

        Component[] components = go.GetComponentsInChildren<T>(true);

        for (int i = 0; i < components.Length; i++)
        {
            if (components[i].gameObject.name.Equals(goName))
            {
                if (_bActive && components[i].gameObject.activeSelf &&
                    components[i].transform.parent.gameObject.activeSelf)
                {
                    return (T)components[i];
                }
                else if (!_bActive)
                {
                    return (T)components[i];
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 게임 오브젝트를 찾는 함수
    /// </summary>
    /// <param name="go"> 대상 객체 </param>
    /// <param name="goName"> 찾고자 하는 대상 명 </param>
    public static GameObject GetGameObjectInChildren(GameObject go, string goName)
    {
        if (go == null)
        {
            return null;
        }

        Transform[] trans = go.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name.Equals(goName))
            {
                return trans[i].gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// 트랜스폼을 찾는 함수
    /// </summary>
    /// <param name="go"> 대상 객체 </param>
    /// <param name="goName"> 찾고자 하는 대상 명 </param>
    public static Transform GetTransformInChildren(GameObject go, string goName)
    {
        if (go == null)
        {
            return null;
        }

        Transform[] trans = go.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name.Equals(goName))
            {
                return trans[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 하위 오브젝트 제거
    /// </summary>
    /// <param name="_root"> 제거할 대상 </param>
    public static void DestroyChildAll(Transform _root)
    {
        List<Transform> tmp = new List<Transform>();

        for (int i = 0; i < _root.childCount; i++)
        {
            tmp.Add(_root.GetChild(i));
        }

        foreach (Transform t in tmp)
        {
            GameObject.DestroyImmediate(t.gameObject);
        }
    }

    public static Texture2D CombineTexture(Texture2D _base, Texture2D _combine)
    {
        Texture2D combineTexture = new Texture2D(_base.width, _base.height);

        if (_combine != null)
        {
            for (int i = 0; i < _base.height; i++)
            {
                for (int j = 0; j < _base.width; j++)
                {
                    Color basePixel = _base.GetPixel(j, i);
                    Color combinePixel = _combine.GetPixel(j, i);

                    if (basePixel.a != 0)
                    {
                        combineTexture.SetPixel(j, i, basePixel);
                    }
                    if (combinePixel.a != 0)
                    {
                        combineTexture.SetPixel(j, i, combinePixel);
                    }
                }
            }
            combineTexture.Apply();
        }


        return combineTexture;
    }

    public static Texture2D CombineTexture(Texture2D _base, Texture2D _combine1, Texture2D _combine2)
    {
        Texture2D combineTexture = new Texture2D(_base.width, _base.height);

        if (_combine1 != null)
        {
            for (int i = 0; i < _base.height; i++)
            {
                for (int j = 0; j < _base.width; j++)
                {
                    Color basePixel = _base.GetPixel(j, i);
                    Color combinePixel = _combine1.GetPixel(j, i);

                    if (basePixel.a != 0)
                    {
                        combineTexture.SetPixel(j, i, basePixel);
                    }
                    if (combinePixel.a != 0)
                    {
                        combineTexture.SetPixel(j, i, combinePixel);
                    }
                }
            }
            combineTexture.Apply();
        }
        if (_combine2 != null)
        {
            for (int i = 0; i < combineTexture.height; i++)
            {
                for (int j = 0; j < combineTexture.width; j++)
                {
                    Color combineBase = combineTexture.GetPixel(j, i);
                    Color colorCombine
                        = _combine2.GetPixel(j, i);

                    if (combineBase.a != 0)
                    {
                        combineTexture.SetPixel(j, i, combineBase);
                    }
                    if (colorCombine.a != 0)
                    {
                        combineTexture.SetPixel(j, i, colorCombine);
                    }
                }
            }
            combineTexture.Apply();
        }

        return combineTexture;
    }

    public static Color GetColorCodeByGrade(int grade)
    {
        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.GradeColorInfo colorInfo = ColorInfoManager.Instance.GetGradeColorInfo(grade);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.color;    
    }

    public static Color GetLandMarkColor(int index)
    {
        var playerColor = ToColorCode(index);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorLandMark;        
    }

    public static Color GetLandMarkColorByPlayer(CPlayer player)
    {
        if (player == null)
            return Color.white;

        var playerColor = ToColorCode(player);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorLandMark;
    }

    public static Color GetRankRingColorByPlayer(CPlayer player)
    {
        if (player == null)
            return Color.white;

        var playerColor = ToColorCode(player);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorRanking;
    }

    public static Color32 GetTourBuffColorByPlayer(CPlayer player)
    {
        var playerColor = ToColorCode(player);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorTourBuff;
    }

    public static Color GetChallengeModeItemNameColorByPlayer(CPlayer player)
    {
        var playerColor = ToColorCode(player);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorChallengeModeItemName;
    }

    public static Color GetChallengeModeItemDescColorByPlayer(CPlayer player)
    {
        var playerColor = ToColorCode(player);
        if (playerColor == ePlayerColorCode.None)
            return Color.white;

        if (ColorInfoManager.Instance == null)
            return Color.white;

        ColorInfoManager.PlayerColorInfo colorInfo = ColorInfoManager.Instance.GetPlayerColorInfo(playerColor);
        if (colorInfo == null)
            return Color.white;

        return colorInfo.colorChallengeModeItemDesc;
    }

    public static ePlayerColorCode ToColorCode(int playerIndex)
    {
        var colorCode = ePlayerColorCode.None;
        switch (playerIndex)
        {
            case 0: colorCode = ePlayerColorCode.Red; break;
            case 1: colorCode = ePlayerColorCode.Green; break;
            case 2: colorCode = ePlayerColorCode.Navy; break;
            case 3: colorCode = ePlayerColorCode.Yellow; break;
        }

        return colorCode;
    }

    public static ePlayerColorCode ToColorCode(CPlayer player)
    {
        var colorCode = ePlayerColorCode.None;

        int orderIndex = 0;
        if (player is CNetPlayer)
            orderIndex = (player as CNetPlayer).Order - 1;
        else
            orderIndex = GameController.Instance.GetPlayerIndex(player);

        if (player == null) return ePlayerColorCode.None;
        if (player.TeamValue > 0)
        {
            if (player.TeamValue == 1 && orderIndex < 2) { colorCode = ePlayerColorCode.Navy; }
            else if (player.TeamValue == 2 && orderIndex < 2) { colorCode = ePlayerColorCode.Red; }
            else if (player.TeamValue == 1 && orderIndex >= 2) { colorCode = ePlayerColorCode.Blue; }
            else if (player.TeamValue == 2 && orderIndex >= 2) { colorCode = ePlayerColorCode.Orange; }

        }
        else
        {
            colorCode = ToColorCode(orderIndex);
        }

        return colorCode;
    }

    public static string ToTextKey(ePlayerColorCode colorCode)
    {
        var textKey = string.Empty;

        switch (colorCode)
        {
            case ePlayerColorCode.Red: textKey = "red"; break;
            case ePlayerColorCode.Blue: textKey = "blue"; break;
            case ePlayerColorCode.Green: textKey = "green"; break;
            case ePlayerColorCode.Yellow: textKey = "yellow"; break;

            case ePlayerColorCode.Orange: textKey = "orange"; break;
            case ePlayerColorCode.Mint: textKey = "mint"; break;
            case ePlayerColorCode.Navy: textKey = "navy"; break;

        }

        return textKey;
    }

    public static Color GetHeroNameColorByPlayer(CPlayer player)
    {
        var heroNameColor = Color.white;

        return heroNameColor;
    }

    /// <summary>
    /// 화폐 량에 따른 화폐 오브젝트 선택 및 활성화
    /// </summary>
    /// <param name="money"> 화폐의 양 </param>
    public static GameObject GetMoneyObjectByAmount2(long money, CPlayer player)
    {
        int idx = TableMGR.Instance.MoneyMoveCountInfoData.GetCount(money);
        List<Transform> goods = LandMGR.Instance.Goods.GetPositionTransform(player.Index);

        if (goods == null)
            return null;

        for (int i = 0; i < goods.Count; i++)
        {
            if (i > idx)
            {
                goods[i].gameObject.SetActive(false);
            }
            else
            {
                goods[i].gameObject.SetActive(true);
            }
        }

        return null;
    }
    public static GameObject GetMoneyObjectByAmount(long _money, CPlayer player)
    {
        return GetMoneyObjectByAmount2(_money, player);
    }

    public static string GetComma(int number)
    {
        return number.ToString("#,0");
    }

    public static string GetCreateDate(int second)
    {
        string localTime = string.Empty;
        TimeSpan ts = TimeSpan.FromSeconds(second);

        if (ts.Days > 0)
        {
            localTime = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), ts.Days);
        }
        else if (ts.Hours > 0)
        {
            localTime = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), ts.Hours);
        }
        else
        {
            localTime = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), ts.Minutes);
        }

        return localTime;
    }

    public static string GetWeekDay(DateTime dateTime)
    {
        string weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 215);

        switch (dateTime.DayOfWeek)
        {
            case DayOfWeek.Monday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 215); break;
            case DayOfWeek.Tuesday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 216); break;
            case DayOfWeek.Wednesday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 217); break;
            case DayOfWeek.Thursday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 218); break;
            case DayOfWeek.Friday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 219); break;
            case DayOfWeek.Saturday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 220); break;
            case DayOfWeek.Sunday: weekDay = StrMGR.Instance.GetString(Category.OUTGAMEUI, 221); break;
        }

        return weekDay;
    }

    public static DateTime GetLocalTime()
    {
        DateTime serverTime = SingletonGO<UserAccount>.Instance.m_ServerTime;
        double subSecond = (DateTime.Now - serverTime).TotalSeconds;
        DateTime midnight = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 0, 0, 0);
        DateTime syncTime = midnight.AddSeconds(subSecond);

        if (syncTime.Minute > 57)
            syncTime = syncTime.AddMinutes(60 - syncTime.Minute);
        return syncTime;
    }

    public static string GetFormatTime(int second)
    {
        int hour = second / 3600;
        int minute = (second % 3600) / 60;
        int sec = (second % 3600) % 60;

        if (hour > 0)
        { return string.Format("{0:d2}", hour) + ":" + string.Format("{0:d2}", minute) + ":" + string.Format("{0:d2}", sec); }

        return string.Format("{0:d2}", minute) + ":" + string.Format("{0:d2}", sec);
    }

    public static string GetFormatTimeLeft(int second)
    {
        int day = second / 86400;
        int hour = (second % 86400) / 3600;
        int minute = (second % 3600) / 60;

        if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
        {
            if (day > 0)
            {
                string strDay = string.Format("{0:d2}", day);
                string strHour = string.Format("{0:d2}", hour);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), strDay) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), strHour);
            }
            else if (1 <= hour)
            {
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), strHour) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
            else
            {
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
        }
        else
        {
            if (day > 0)
            {
                string strDay = string.Format("{0:d2}", day);
                string strHour = string.Format("{0:d2}", hour);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), strDay) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), strHour);
            }
            else if (1 <= hour)
            {
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format("{0}:{1}", strHour, string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute));
            }
            else
            {
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
        }
    }

    public static string GetFormatTimeLeftSecond(int Second)
    {
        int day = Second / 86400;
        int hour = (Second % 86400) / 3600;
        int minute = (Second % 3600) / 60;
        int second = (Second % 3600) % 60;
        
        if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
        {
            if (day > 0)
            {
                string strDay = string.Format("{0:d2}", day);
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), strDay) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), strHour) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
            else if (1 <= hour)
            {
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), strHour) +
                       " " +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
            else
            {
                string strMinute = string.Format("{0:d2}", minute);
                string strSecond = string.Format("{0:d2}", second);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute) +
                       " " +
                       strSecond + StrMGR.Instance.GetString(Category.OUTGAMEUI2, 45);
            }
        }
        else
        {
            if (day > 0)
            {
                string strDay = string.Format("{0:d2}", day);
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), strDay) +
                       " " +
                       strHour +
                       ":" +
                       string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute);
            }
            else if (1 <= hour)
            {
                string strHour = string.Format("{0:d2}", hour);
                string strMinute = string.Format("{0:d2}", minute);

                return string.Format("{0}:{1}", strHour, string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), strMinute));
            }
            else
            {
                string strMinute = string.Format("{0:d2}", minute);
                string strSecond = string.Format("{0:d2}", second);

                return string.Format("{0}:{1}s", strMinute ,strSecond);
            }
        }
    }

    /// <summary>
    /// 주사위 구입용 황금열쇠 조각 수급시간 포맷을 반환합니다.
    /// </summary>
    /// <param name="minute"></param>
    /// <returns></returns>
    public static string GetFormatTimeGoldBar(int minute)
    {
        int day = minute / 1440;
        int hour = (minute % 1440) / 60;
        int Minute = minute % 60;

        if (day > 0)
        {
            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
            {
                string strDay = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), string.Format("{0:d2}", day));
                if (hour > 0)
                {
                    strDay += string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), string.Format(" {0:d2}", hour));
                }

                if (Minute > 0)
                {
                    strDay += string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", Minute));
                }

                return strDay;
            }
            else
            {
                string strDay = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), string.Format("{0:d2}", day));

                if (hour > 0)
                {
                    strDay += string.Format(" {0:d2}", hour);
                }

                if (Minute > 0)
                {
                    strDay += string.Format(":{0:d2}m", Minute);
                }
                else if (hour > 0)
                {
                    strDay += "h";
                }

                return strDay;
            }
        }
        else if (1 <= hour)
        {
            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
            {
                string strHour = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), string.Format("{0:d2}", hour));

                if (Minute > 0)
                {
                    strHour += string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format(" {0:d2}", Minute));
                }
                return strHour;
            }
            else
            {
                string strHour = string.Format("{0:d2}", hour);

                if (Minute > 0)
                {
                    strHour += string.Format(":{0:d2}m", Minute);
                }
                else if (hour > 0)
                {
                    strHour += "h";
                }

                return strHour;
            }
        }
        else
        {
            if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
            {
                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", Minute));
            }
            else
            {
                return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", Minute));
            }
        }
    }

    public static string GetFormatTimeFriend(int second)
    {
        int day = second / 86400;
        int hour = (second % 86400) / 3600;
        int minute = (second % 3600) / 60;

        if (day > 0)
        {
            return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), string.Format("{0:d2}", day));
        }
        else if (1 <= hour)
        {
            return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), string.Format("{0:d2}", hour));
        }
        else
        {
            return string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", minute));
        }
    }

    public static string GetFormatTimeEventLimit(int second)
    {
        int day = second / 86400;
        int hour = (second % 86400) / 3600;
        int minute = (second % 3600) / 60;

        if (day > 0)
        {
            string strDay = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI2, 134), string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 39), string.Format("{0:d2}", day)));

            if ( day == 1 )
            {
                strDay = string.Format("[FF0000FF]{0}[-]",strDay);
            }

            return strDay;
        }
        else if (1 <= hour)
        {
            return string.Format("[FF0000FF]{0}[-]", string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI2, 134), string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 40), string.Format("{0:d2}", hour))));
        }
        else
        {
            return string.Format("[FF0000FF]{0}[-]", string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI2, 134), string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", minute))));
        }
    }

    public static Texture GetItemIcon(string type, int idx)
    {
        Texture icon = null;

        if (type == "item")
        {
            CResItemInfo itemInfo = TableMGR.Instance.GetResItemInfoByResIdx(idx);
            if (itemInfo != null)
            {
                icon = AssetBundles.GetItemIcon<Texture2D>(itemInfo.IconSpriteName);
            }
        }
        else if (type == "oparts")
        {
            CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(idx);
            if (charOopartsInfo != null)
            {
                CCharOopartsResourceInfo charOopartsResourceInfo = TableMGR.Instance.GetOopartsResourceInfoByResIdx(charOopartsInfo.ResIdx);
                if (charOopartsResourceInfo != null)
                {
                    icon = AssetBundles.GetOpartsIcon<Texture2D>(charOopartsResourceInfo.IconSpriteName);
                }
            }
        }
        else if (type == "char")
        {
            CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(idx);
            if (charCardInfo != null)
            {
                CostumeDataInfo costumeDataInfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
                if (costumeDataInfo != null)
                {
                    string iconName = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);
                    icon = AssetBundles.GetCharacterIcon(iconName);
                }
            }
        }
        return icon;
    }

    public static Texture GetItemIcon(int itemType, int itemIndex)
    {
        Texture icon = null;

        switch (itemType)
        {
            // 케릭터
            case 1071:
                {
                    CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(itemIndex);
                    if (charCardInfo != null)
                    {
                        CostumeDataInfo costumeDataInfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
                        if (costumeDataInfo != null)
                        {
                            string iconName = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);
                            icon = AssetBundles.GetCharacterIcon(iconName);
                        }
                    }
                }
                break;
            // 오파츠
            case 1081:
                {
                    CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(itemIndex);
                    if (charOopartsInfo != null)
                    {
                        CCharOopartsResourceInfo charOopartsResourceInfo = TableMGR.Instance.GetOopartsResourceInfoByResIdx(charOopartsInfo.ResIdx);
                        if (charOopartsResourceInfo != null)
                        {
                            icon = AssetBundles.GetOpartsIcon<Texture2D>(charOopartsResourceInfo.IconSpriteName);
                        }
                    }
                }
                break;
            // 모험테마/어드벤쳐 테마 아이템.
            case 101:
            case 201:
            case 301:
                {
                    CResAdventureItemInfo resAdvInfo = TableMGR.Instance.GetResAdventureItemInfoByResIdx(itemIndex);
                    if (resAdvInfo != null)
                    {
                        icon = AssetBundles.GetItemIcon<Texture>(resAdvInfo.IconSpriteName);
                    }
                }
                break;
            // 아이템
            default:
                {
                    CResItemInfo itemInfo = TableMGR.Instance.GetResItemInfoByResIdx(itemIndex);
                    if (itemInfo != null)
                    {
                        icon = AssetBundles.GetItemIcon<Texture2D>(itemInfo.IconSpriteName);
                    }
                }
                break;
        }

        return icon;
    }

    public static string GetItemName(int itemType, int itemIndex)
    {
        string name = string.Empty;

        switch (itemType)
        {
            // 케릭터
            case 1071:
                {
                    CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(itemIndex);
                    if (charCardInfo != null)
                    {
                        CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                        if (charInfo != null)
                        {
                            name = StrMGR.Instance.GetString(charInfo.CharNameStrIdx);
                        }
                    }
                }
                break;
            // 오파츠
            case 1081:
                {
                    CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(itemIndex);
                    if (charOopartsInfo != null)
                    {
                        name = StrMGR.Instance.GetString(charOopartsInfo.NameStrIdx);
                    }
                }
                break;
            // 모험테마/어드벤쳐 테마 아이템.
            case 101:
            case 201:
            case 301:
                {
                    CAdventureItemInfo adventureItemInfo = TableMGR.Instance.GetAdventureItemInfoByIdx(itemIndex);
                    if (adventureItemInfo != null)
                    {
                        name = StrMGR.Instance.GetString(adventureItemInfo.NameStrIdx);
                    }
                }
                break;
            case 117:
                CostumeDataInfo costumeDataInfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(itemIndex);
                if (costumeDataInfo != null)
                {
                    name = StrMGR.Instance.GetString(costumeDataInfo.NameStrIdx);
                }

                break;
            // 아이템
            default:
                {
                    CItemNewInfo itemInfo = TableMGR.Instance.GetItemNewInfoByIdx(itemIndex);
                    if (itemInfo != null)
                    {
                        name = StrMGR.Instance.GetString(itemInfo.NameStrIdx);
                    }
                }
                break;
        }

        return name;
    }

    public static string GetItemName(string type, int idx)
    {
        string name = string.Empty;

        if (type == "item")
        {
            CItemNewInfo itemInfo = TableMGR.Instance.GetItemNewInfoByIdx(idx);
            if (itemInfo != null)
            {
                name = StrMGR.Instance.GetString(itemInfo.NameStrIdx);
            }
        }
        else if (type == "oparts")
        {
            CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(idx);
            if (charOopartsInfo != null)
            {
                name = StrMGR.Instance.GetString(charOopartsInfo.NameStrIdx);
            }
        }
        else if (type == "char")
        {
            CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(idx);
            if (charCardInfo != null)
            {
                CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                if (charInfo != null)
                {
                    name = StrMGR.Instance.GetString(charInfo.CharNameStrIdx);
                }
            }
        }

        return name;
    }

    public static string GetItemGrade(int itemType, int itemIndex)
    {
        string grade = string.Empty;

        switch (itemType)
        {
            // 캐릭터
            case 1071:
                {
                    CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(itemIndex);
                    if (charCardInfo != null)
                    {
                        grade = "grade_" + TableMGR.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    }
                }
                break;
            // 오파츠
            case 1081:
                {
                    CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(itemIndex);
                    if (charOopartsInfo != null)
                    {
                        grade = "oopart_grade_" + TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower();
                    }
                }
                break;
            case 31:
            // 아이템
            default:
                break;
        }

        return grade;
    }

    public static string GetItemGrade(string type, int idx)
    {
        string grade = string.Empty;

        if (type == "item")
        {
        }
        else if (type == "oparts")
        {
            CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(idx);
            if (charOopartsInfo != null)
            {
                grade = "oopart_grade_" + TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower();
            }
        }
        else if (type == "char")
        {
            CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(idx);
            if (charCardInfo != null)
            {
                grade = "grade_" + TableMGR.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            }
        }

        return grade;
    }

    public static string GetItemGradeBG(string type, int idx)
    {
        string grade = string.Empty;

        if (type == "item")
        {
        }
        else if (type == "oparts")
        {
            CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(idx);
            if (charOopartsInfo != null)
            {
                grade = "img_ooparts_back_" + TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower();
                return grade;
            }
        }
        else if (type == "char")
        {
            CCharCardInfo charCardInfo = TableMGR.Instance.GetCharCardInfoByIdx(idx);
            if (charCardInfo != null)
            {
                grade = "img_character_bg_grade_" + TableMGR.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            }
        }

        return grade;
    }

    public static void PlayAnimationAdjustSpeed(GameObject obj, string aniName, float speed)
    {
        obj.GetComponent<Animation>()[aniName].speed = speed;
        obj.GetComponent<Animation>()[aniName].normalizedTime = 0f;
        obj.GetComponent<Animation>().Play(aniName);
    }

    public static string StringFormat(string text, int[] args)
    {
        List<int> argsTemp = new List<int>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] != -1)
            {
                argsTemp.Add(args[i]);
            }
        }

        string changeText = string.Empty;

        if (argsTemp.Count == 0)
        {
            return text;
        }
        else
        {
            switch (argsTemp.Count)
            {
                case 1: changeText = string.Format(text, argsTemp[0]); break;
                case 2: changeText = string.Format(text, argsTemp[0], argsTemp[1]); break;
                case 3: changeText = string.Format(text, argsTemp[0], argsTemp[1], argsTemp[2]); break;
                case 4: changeText = string.Format(text, argsTemp[0], argsTemp[1], argsTemp[2], argsTemp[3]); break;
                case 5: changeText = string.Format(text, argsTemp[0], argsTemp[1], argsTemp[2], argsTemp[3], argsTemp[4]); break;
            }
        }

        return changeText;
    }

    public static string GetGoldenKeyBG_Front(int value)
    {
        string prefabName = string.Empty;

        if (value < 0)
        {
            prefabName = "img_goldkey_front_silver";
        }
        else if (value > 1)
        {
            prefabName = "img_goldkey_front_gold2";
        }
        else
        {
            prefabName = "img_goldkey_front_gold1";
        }

        return prefabName;
    }

    public static string GetGoldenKeyBG_Back(int value)
    {
        string prefabName = string.Empty;

        if (value < 0)
        {
            prefabName = "img_goldkey_back_silver";
        }
        else if (value > 1)
        {
            prefabName = "img_goldkey_back_gold2";
        }
        else
        {
            prefabName = "img_goldkey_back_gold1";
        }

        return prefabName;
    }

    /// <summary>
    /// 상단 레이블 그라디언트 색상
    /// </summary>
    public static Color WearLabel_GradientColor_Top()
    {
        return new Color(248f / 255f, 209f / 255f, 28f / 255f);
    }

    /// <summary>
    /// 하단 레이블 그라디언트 색상
    /// </summary>
    public static Color WearLabel_GradientColor_Bottom()
    {
        return new Color(255f / 255f, 245f / 255f, 32f / 255f);
    }

    /// <summary>
    /// 상단 레이블 그라디언트 색상
    /// </summary>
    public static Color WearDeckLabel_GradientColor_Top()
    {
        return new Color(14f / 255f, 210f / 255f, 19f / 255f);
    }

    /// <summary>
    /// 하단 레이블 그라디언트 색상
    /// </summary>
    public static Color WearDeckLabel_GradientColor_Bottom()
    {
        return new Color(12f / 255f, 182f / 255f, 17f / 255f);
    }
    public static Color OopartsGradeColorConverter(int grade)
    {
        Color exitColor = Color.white;

        switch (grade)
        {
            // 1단계.
            case 1:
                exitColor = new Color(219f / 255f, 205f / 255f, 185f / 255f, 1f);
                break;
            // 2단계.
            case 2:
                exitColor = new Color(152f / 255f, 218f / 255f, 38f / 255f, 1f);
                break;
            // 3단계.
            case 3:
                exitColor = new Color(38f / 255f, 157f / 255f, 218f / 255f, 1f);
                break;
            // 4단계.
            case 4:
                exitColor = new Color(235f / 255f, 194f / 255f, 30f / 255f, 1f);
                break;
            // 5단계.
            case 5:
                exitColor = new Color(137f / 255f, 52f / 255f, 203f / 255f, 1f);
                break;
            // 6단계.
            case 6:
                exitColor = new Color(235f / 255f, 107f / 255f, 30f / 255f, 1f);
                break;
            // 7단계.
            case 7:
                exitColor = new Color(203f / 255f, 52f / 255f, 141f / 255f, 1f);
                break;
        }

        return exitColor;
    }
    /// <summary>
    /// 보유 중 오파츠, 보유 중 캐츠 정렬 바꾸기 색상
    /// </summary>
    public static Color SelectedSortType_LabelColor()
    {
        return new Color(0f, 155f / 255f, 1f);
    }
    /// <summary>
    /// 일괄 판매 정규, 일괄 판매 탈것 정렬 바꾸기 색상
    /// </summary>
    public static Color SelectedBatchSellType_LabelColor()
    {
        return new Color(0f, 155f / 255f, 1f);
    }

    public static Color ReceiveMailObject_LabelColor(int ItemType)
    {
        Color exitColor = Color.white;

        switch (ItemType)
        {
            // 열쇠
            case 501:
                exitColor = new Color(91f / 255f, 155f / 255f, 213f / 255f, 1f);
                break;
            // 캐쉬
            case 2:
                exitColor = new Color(152f / 255f, 218f / 255f, 38f / 255f, 1f);
                break;
            // 골드
            default:
                exitColor = new Color(91f / 255f, 155f / 255f, 213f / 255f, 1f);
                break;
        }

        return exitColor;
    }

    public static int CharacterListSortCallBack(UserCharCard userCharCard1, UserCharCard userCharCard2)
    {
        int grade1 = 0;
        int grade2 = 0;

        LobbySceneController.CharacterSortType sortType = LobbySceneController.Instance.m_CharacterSortType;

        CCharCardInfo charCardInfo1 = TableMGR.Instance.GetCharCardInfoByIdx(userCharCard1.CharIdx);
        if (charCardInfo1 != null)
        {
            grade1 = charCardInfo1.Grade;
        }

        CCharCardInfo charCardInfo2 = TableMGR.Instance.GetCharCardInfoByIdx(userCharCard2.CharIdx);
        if (charCardInfo2 != null)
        {
            grade2 = charCardInfo2.Grade;
        }

        int level1 = userCharCard1.Level;
        int level2 = userCharCard2.Level;

        int charIdx1 = userCharCard1.UserCharIdx;
        int charIdx2 = userCharCard2.UserCharIdx;

        int deckIdx1 = userCharCard1.Used;
        int deckIdx2 = userCharCard2.Used;

        if (sortType == LobbySceneController.CharacterSortType.GradeUp)
        {
            int deck = CompareIntValue(deckIdx1, deckIdx2);
            int grade = CompareIntValue(grade1, grade2);
            int level = CompareIntValue(level1, level2);
            int charIdx = CompareIntValue(charIdx1, charIdx2);

            return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : charIdx)));
        }

        if (sortType == LobbySceneController.CharacterSortType.GradeDown)
        {
            int deck = CompareIntValue(deckIdx1, deckIdx2);
            int grade = CompareIntValue(grade2, grade1);
            int level = CompareIntValue(level2, level1);
            int charIdx = CompareIntValue(charIdx1, charIdx2);

            return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : charIdx)));
        }


        if (sortType == LobbySceneController.CharacterSortType.LevelUp)
        {
            int deck = CompareIntValue(deckIdx1, deckIdx2);
            int grade = CompareIntValue(grade1, grade2);
            int level = CompareIntValue(level1, level2);
            int charIdx = CompareIntValue(charIdx1, charIdx2);

            return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : charIdx)));
        }

        if (sortType == LobbySceneController.CharacterSortType.LevelDown)
        {
            int deck = CompareIntValue(deckIdx1, deckIdx2);
            int grade = CompareIntValue(grade2, grade1);
            int level = CompareIntValue(level2, level1);
            int charIdx = CompareIntValue(charIdx1, charIdx2);

            return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : charIdx)));
        }

        int deckRevert = CompareIntValue(deckIdx1, deckIdx2);
        int gradeRevert = CompareIntValue(grade1, grade2);
        int levelRevert = CompareIntValue(level1, level2);
        int charIdxRevert = CompareIntValue(charIdx1, charIdx2);

        return (deckRevert != 0 ? deckRevert : (gradeRevert != 0 ? gradeRevert : (levelRevert != 0 ? levelRevert : charIdxRevert)));
    }

    public static int DataCharListSortCallBack(Data_Character data_char1, Data_Character data_char2)
    {
        LobbySceneController.CharacterSortType sortType = LobbySceneController.Instance.m_CharacterSortType;

        int grade1 = data_char1.m_grade;
        int grade2 = data_char2.m_grade;

        int level1 = data_char1.m_Level;
        int level2 = data_char2.m_Level;

        int charIdx1 = data_char1.m_UserCharIdx;
        int charIdx2 = data_char2.m_UserCharIdx;

        int deckIdx1 = data_char1.m_Used;
        int deckIdx2 = data_char2.m_Used;

        if (sortType == LobbySceneController.CharacterSortType.GradeUp)
        {
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade1, grade2);
			int level = CompareIntValue(level1, level2);
			int charIdx = CompareIntValue(charIdx1, charIdx2);

			return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : charIdx)));
        }

        if (sortType == LobbySceneController.CharacterSortType.GradeDown)
        {
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade2, grade1);
			int level = CompareIntValue(level2, level1);
			int charIdx = CompareIntValue(charIdx1, charIdx2);

			return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : charIdx)));
        }

        if (sortType == LobbySceneController.CharacterSortType.LevelUp)
        {
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade1, grade2);
			int level = CompareIntValue(level1, level2);
			int charIdx = CompareIntValue(charIdx1, charIdx2);

			return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : charIdx)));
        }

        if (sortType == LobbySceneController.CharacterSortType.LevelDown)
        {
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade2, grade1);
			int level = CompareIntValue(level2, level1);
			int charIdx = CompareIntValue(charIdx1, charIdx2);

			return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : charIdx)));
        }
        int deckRevert = CompareIntValue(deckIdx1, deckIdx2);
        int gradeRevert = CompareIntValue(grade1, grade2);
        int levelRevert = CompareIntValue(level1, level2);
        int charIdxRevert = CompareIntValue(charIdx1, charIdx2);

        return (deckRevert != 0 ? deckRevert : (gradeRevert != 0 ? gradeRevert : (levelRevert != 0 ? levelRevert : charIdxRevert)));
    }

    public static int OopartsSortCallBack(Oopart oopart1, Oopart oopart2)
    {
        int grade1 = 0;
        int grade2 = 0;

		CCharOopartsInfo charOopartsInfo1 = TableMGR.Instance.GetOopartsInfoByIdx(oopart1.OpartIdx);
        if (charOopartsInfo1 != null)
        {
            grade1 = charOopartsInfo1.grade;
        }

        CCharOopartsInfo charOopartsInfo2 = TableMGR.Instance.GetOopartsInfoByIdx(oopart2.OpartIdx);
        if (charOopartsInfo2 != null)
        {
            grade2 = charOopartsInfo2.grade;
        }

        int level1 = oopart1.Level;
        int level2 = oopart2.Level;

        int userOopartIdx1 = oopart1.UserOpartIdx;
        int userOopartIdx2 = oopart2.UserOpartIdx;

        int deckIdx1 = oopart1.Used;
        int deckIdx2 = oopart2.Used;

		LobbySceneController.OopartsSortType sortType = LobbySceneController.Instance.m_OopartsSortType;
		if (sortType == LobbySceneController.OopartsSortType.GradeUp)
		{
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade1, grade2);
			int level = CompareIntValue(level1, level2);
			int userOpartIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);
			
			return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : userOpartIdx)));
		}
		
		if (sortType == LobbySceneController.OopartsSortType.GradeDown)
		{
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade2, grade1);
			int level = CompareIntValue(level2, level1);
			int charIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);
			
			return (deck != 0 ? deck : (grade != 0 ? grade : (level != 0 ? level : charIdx)));
		}
		
		
		if (sortType == LobbySceneController.OopartsSortType.LevelUp)
		{
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade1, grade2);
			int level = CompareIntValue(level1, level2);
			int userOpartIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);
			
			return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : userOpartIdx)));
		}
		
		if (sortType == LobbySceneController.OopartsSortType.LevelDown)
		{
			int deck = CompareIntValue(deckIdx1, deckIdx2);
			int grade = CompareIntValue(grade2, grade1);
			int level = CompareIntValue(level2, level1);
			int charIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);
			
			return (deck != 0 ? deck : (level != 0 ? level : (grade != 0 ? grade : charIdx)));
		}
		
		int deckRevert = CompareIntValue(deckIdx1, deckIdx2);
		int gradeRevert = CompareIntValue(grade1, grade2);
		int levelRevert = CompareIntValue(level1, level2);
		int userCharIdxRevert = CompareIntValue(userOopartIdx1, userOopartIdx2);
		
		return (deckRevert != 0 ? deckRevert : (gradeRevert != 0 ? gradeRevert : (levelRevert != 0 ? levelRevert : userCharIdxRevert)));
    }

    public static int DataOopartsSortCallBack(DataUI_Ooparts oopart1, DataUI_Ooparts oopart2)
    {
        int grade1 = 0;
        int grade2 = 0;

        CCharOopartsInfo charOopartsInfo1 = TableMGR.Instance.GetOopartsInfoByIdx(oopart1.m_OpartIdx);
        if (charOopartsInfo1 != null)
        {
            grade1 = charOopartsInfo1.grade;
        }

        CCharOopartsInfo charOopartsInfo2 = TableMGR.Instance.GetOopartsInfoByIdx(oopart2.m_OpartIdx);
        if (charOopartsInfo2 != null)
        {
            grade2 = charOopartsInfo2.grade;
        }

        int level1 = oopart1.m_Level;
        int level2 = oopart2.m_Level;

        int userOopartIdx1 = oopart1.m_UserOpartIdx;
        int userOopartIdx2 = oopart2.m_UserOpartIdx;

        LobbySceneController.OopartsSortType sortType = LobbySceneController.Instance.m_OopartsSortType;
        if (sortType == LobbySceneController.OopartsSortType.GradeUp)
        {
            int grade = CompareIntValue(grade1, grade2);
            int level = CompareIntValue(level1, level2);
            int userOpartIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);

            return (grade != 0 ? grade : (level != 0 ? level : userOpartIdx));
        }

        if (sortType == LobbySceneController.OopartsSortType.GradeDown)
        {
            int grade = CompareIntValue(grade2, grade1);
            int level = CompareIntValue(level2, level1);
            int charIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);

            return (grade != 0 ? grade : (level != 0 ? level : charIdx));
        }


        if (sortType == LobbySceneController.OopartsSortType.LevelUp)
        {
            int grade = CompareIntValue(grade1, grade2);
            int level = CompareIntValue(level1, level2);
            int userOpartIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);

            return (level != 0 ? level : (grade != 0 ? grade : userOpartIdx));
        }

        if (sortType == LobbySceneController.OopartsSortType.LevelDown)
        {
            int grade = CompareIntValue(grade2, grade1);
            int level = CompareIntValue(level2, level1);
            int charIdx = CompareIntValue(userOopartIdx1, userOopartIdx2);

            return (level != 0 ? level : (grade != 0 ? grade : charIdx));
        }

        int gradeRevert = CompareIntValue(grade1, grade2);
        int levelRevert = CompareIntValue(level1, level2);
        int userCharIdxRevert = CompareIntValue(userOopartIdx1, userOopartIdx2);

        return (gradeRevert != 0 ? gradeRevert : (levelRevert != 0 ? levelRevert : userCharIdxRevert));
    }

    public static int UserDeckListSortCallBack(CUserDeck deck1, CUserDeck deck2)
    {
        int deckIdx1 = deck1.DeckIdx;
        int deckIdx2 = deck2.DeckIdx;

        return CompareIntValue(deckIdx2, deckIdx1);
    }

    static int CompareIntValue(int value1, int value2)
    {
        if (value1 > value2)
            return -1;
        if (value1 < value2)
            return 1;

        return 0;
    }

    /// <summary>
    /// 다이아 상점 리워드 타입을 Text Key Index로 변환
    /// </summary>
    /// <param name="itemType"> 다이아 상점 리워드 타입 </param>
    public static string ConvertAdItemTypeToStr(int itemType)
    {
        string adTxt = string.Empty;

        switch (itemType)
        {
            case 101:
                {
                    adTxt = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 120);
                }
                break;

            case 201:
                {
                    adTxt = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 171);
                }
                break;

            case 301:
                {
                    adTxt = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 248) + " " + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 262);
                }
                break;
        }

        return adTxt;
    }

    /// <summary>
    /// 보낸 사람, 받은 사람 에 따른 결제 규칙 타입 텍스트 키 인덱스 계산
    /// </summary>
    /// <param name="payType"> 결제 규칙 타입 </param>
    /// <param name="isSender">True : 보낸사람 // False : 받은사람</param>
    /// <returns></returns>
    public static int ConvertPayTypeToStrId(int payType, bool isSender)
    {
        int strId = 0;

        switch (payType)
        {
            case 301:
                strId = isSender ? 143 : 142;
                break;

            case 302:
                strId = 144;
                break;

            case 303:
                strId = isSender ? 145 : 146;
                break;

            case 304:
                strId = 147;
                break;

            case 305:
                strId = 148;
                break;

            case 306:
                strId = isSender ? 149 : 150;
                break;

            case 307:
                strId = 151;
                break;

            case 308:
                strId = 152;
                break;

            case 309:
                strId = 153;
                break;

            case 310:
                strId = 154;
                break;

            case 311:
                strId = isSender ? 156 : 155;
                break;

            case 312:
                strId = 157;
                break;

            case 313:
                strId = 158;
                break;

            case 314:
                strId = 159;
                break;

            case 315:
                strId = 160;
                break;

            case 316:
                strId = 161;
                break;

            case 317:
                strId = 162;
                break;

            case 318:
                strId = 163;
                break;

            case 319:
                strId = 164;
                break;

            case 320:
                strId = 196;
                break;
        }

        return strId;
    }

    /// <summary>
    /// PVP 결과 유저 정보 리스트의 소트 정책
    /// </summary>
    /// <param name="info1"> 비교 대상 1 </param>
    /// <param name="info2"> 비교 대상 2 </param>
    /// <returns> 비교 결과 </returns>
    public static int SortResultUserInfoList(ResultUserInfo info1, ResultUserInfo info2)
    {
        int rank1 = info1.Ranking;
        int rank2 = info2.Ranking;

        if (rank1 > rank2)
        {
            return 1;
        }
        else if (rank1 < rank2)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// ErrString을 반환합니다.
    /// </summary>
    /// <param name="errCode"></param>
    /// <returns></returns>
    public static string ConvertErrCodeToErrString(int errCode)
    {
        string msg = string.Empty;

        switch (errCode)
        {
            case 0: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 311); break;
            case 1: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 312); break;
            case 2: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 314); break;
            case 3: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 315); break;
            case 4: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 313); break;
            case 5: msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 744); break;
        }

        return msg;
    }

    public static string ConvertMsgCodeToString(int msgCode)
    {
        string reString = string.Empty;

        switch (msgCode)
        {
            case 901:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 43);
                break;
            case 902:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 44);
                break;
            case 903:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 58);
                break;
            case 904:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 85);
                break;
            case 905:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 86);
                break;
            case 906:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 87);
                break;
            case 907:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 88);
                break;
            case 908:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 105);
                break;
            case 909:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 104);
                break;
            case 910:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 123);
                break;
            case 911:
                reString = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 124);
                break;
            default:
                reString = SingletonGO<StrMGR>.Instance.GetString(msgCode);
                break;
        }

        return reString;
    }

    public static string GetCostumeSkillText(CostumePRSkillDataInfo costumeSkillInfo, int levelGab)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = costumeSkillInfo.Aparam[0];
        int param1 = costumeSkillInfo.Aparam[1];
        int param2 = costumeSkillInfo.Aparam[2];

        // 피라미터 성장률을 가져옴.
        int param0Step = costumeSkillInfo.aNumP[0];
        int param1Step = costumeSkillInfo.aNumP[1];
        int param2Step = costumeSkillInfo.aNumP[2];

        int addParam0 = param0;
        int addParam1 = param1;
        int addParam2 = param2;

        if (param0Step != -1)
        {
            addParam0 = param0 - (levelGab * param0Step);
        }

        if (param1Step != -1)
        {
            addParam1 = param1 - (levelGab * param1Step);
        }

        if (param2Step != -1)
        {
            addParam2 = param2 - (levelGab * param2Step);
        }

        skillText = "[9BC1FFFF]";
        if (param0 == -1)
        {
            skillText += SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1);
        }
        else if (param2 != -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
        }

        skillText += "[-]";

        if (costumeSkillInfo.SProbANum > 0)
        {
            int leftPercent = costumeSkillInfo.Sprob - (levelGab * costumeSkillInfo.SProbANum);
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), leftPercent) + "[-]";
        }
        else if (costumeSkillInfo.Sprob < 100)
        {
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), costumeSkillInfo.Sprob) + "[-]";
        }

        return skillText;
    }

    public static string GetCostumeSkillText(CostumePASkillDataInfo costumeSkillInfo, int levelGab)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = costumeSkillInfo.Aparam[0];
        int param1 = costumeSkillInfo.Aparam[1];
        int param2 = costumeSkillInfo.Aparam[2];

        // 피라미터 성장률을 가져옴.
        int param0Step = costumeSkillInfo.aNumP[0];
        int param1Step = costumeSkillInfo.aNumP[1];
        int param2Step = costumeSkillInfo.aNumP[2];

        int addParam0 = param0;
        int addParam1 = param1;
        int addParam2 = param2;

        if (param0Step != -1)
        {
            addParam0 = param0 - (levelGab * param0Step);
        }

        if (param1Step != -1)
        {
            addParam1 = param1 - (levelGab * param1Step);
        }

        if (param2Step != -1)
        {
            addParam2 = param2 - (levelGab * param2Step);
        }

        skillText = "[9BC1FFFF]";
        if (param0 == -1)
        {
            skillText += SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1);
        }
        else if (param2 != -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
        }
        skillText += "[-]";

        if (costumeSkillInfo.SProbANum > 0)
        {
            int leftPercent = costumeSkillInfo.Sprob - (levelGab * costumeSkillInfo.SProbANum);
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), leftPercent) + "[-]";
        }
        else if (costumeSkillInfo.Sprob < 100)
        {
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), costumeSkillInfo.Sprob) + "[-]";
        }
        return skillText;
    }

    public static string GetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = oopartsSkillInfo.Aparam[0];
        int param1 = oopartsSkillInfo.Aparam[1];
        int param2 = oopartsSkillInfo.Aparam[2];

        // 피라미터 성장률을 가져옴.
        int param0Step = oopartsSkillInfo.aNumP[0];
        int param1Step = oopartsSkillInfo.aNumP[1];
        int param2Step = oopartsSkillInfo.aNumP[2];

        int addParam0 = param0;
        int addParam1 = param1;
        int addParam2 = param2;

        if (param0Step != -1)
        {
            addParam0 = param0 - (levelGab * param0Step);
        }

        if (param1Step != -1)
        {
            addParam1 = param1 - (levelGab * param1Step);
        }

        if (param2Step != -1)
        {
            addParam2 = param2 - (levelGab * param2Step);
        }

        skillText = "[9BC1FFFF]";
        if (param0 == -1)
        {
            skillText += SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1);
        }
        else if (param2 != -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
        }

        skillText += "[-]";

        if (oopartsSkillInfo.SProbANum > 0)
        {
            int leftPercent = oopartsSkillInfo.Sprob - (levelGab * oopartsSkillInfo.SProbANum);
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), leftPercent) + "[-]";
        }
        else if (oopartsSkillInfo.Sprob < 100)
        {
            skillText += "[FF7900FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), oopartsSkillInfo.Sprob) + "[-]";
        }

        return skillText;
    }

    public static string GetCostumeSkillText_Active(CostumePRSkillDataInfo costumeSkillInfo, int levelGab)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = costumeSkillInfo.Aparam[0];
        int param1 = costumeSkillInfo.Aparam[1];
        int param2 = costumeSkillInfo.Aparam[2];

        // 피라미터 성장률을 가져옴.
        int param0Step = costumeSkillInfo.aNumP[0];
        int param1Step = costumeSkillInfo.aNumP[1];
        int param2Step = costumeSkillInfo.aNumP[2];

        int addParam0 = param0;
        int addParam1 = param1;
        int addParam2 = param2;

        if (param0Step != -1)
        {
            addParam0 = param0 - (levelGab * param0Step);
        }

        if (param1Step != -1)
        {
            addParam1 = param1 - (levelGab * param1Step);
        }

        if (param2Step != -1)
        {
            addParam2 = param2 - (levelGab * param2Step);
        }

        skillText = "[26c01f]";
        if (param0 == -1)
        {
            skillText += SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1);
        }
        else if (param2 != -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(costumeSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
        }

        skillText += "[-]";

        return skillText;
    }

    public static string GetOopartsSkillText_Active(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = oopartsSkillInfo.Aparam[0];
        int param1 = oopartsSkillInfo.Aparam[1];
        int param2 = oopartsSkillInfo.Aparam[2];

        // 피라미터 성장률을 가져옴.
        int param0Step = oopartsSkillInfo.aNumP[0];
        int param1Step = oopartsSkillInfo.aNumP[1];
        int param2Step = oopartsSkillInfo.aNumP[2];

        int addParam0 = param0;
        int addParam1 = param1;
        int addParam2 = param2;

        if (param0Step != -1)
        {
            addParam0 = param0 - (levelGab * param0Step);
        }

        if (param1Step != -1)
        {
            addParam1 = param1 - (levelGab * param1Step);
        }

        if (param2Step != -1)
        {
            addParam2 = param2 - (levelGab * param2Step);
        }

        skillText = "[FFDE00]";
        if (param0 == -1)
        {
            skillText += SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1);
        }
        else if (param2 != -1)
        {
            skillText += string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), addParam0, addParam1, addParam2);
        }

        skillText += "[-]";

        return skillText;
    }

    public static string GetHeroSkillText_Active(CCharHeroSkillInfo charHeroSkillInfo)
    {
        string skillText = string.Empty;

        // 0은 -1로 가지고 있다.
        int param0 = charHeroSkillInfo.Aparam[0];
        int param1 = charHeroSkillInfo.Aparam[1];
        int param2 = charHeroSkillInfo.Aparam[2];

        if (param0 == -1)
        {
            skillText = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx);
        }
        else if (param0 != -1 && param1 == -1)
        {
            skillText = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), param0);
        }
        else if (param1 != -1 && param2 == -1)
        {
            skillText = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), param0, param1);
        }
        else if (param2 != -1)
        {
            skillText = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), param0, param1, param2);
        }

        return skillText;
    }

    public static int GetHeroSkillSummonMoney(CCharHeroSkillInfo charHeroSkillInfo, int maxLv, int curLv)
    {
        return charHeroSkillInfo.Aparam[0] - ((maxLv - curLv) * charHeroSkillInfo.aNumP[0]);
    }

    public static string GetPrefName_AttachUI(List<int> buffInfo)
    {
        string prefabName = string.Empty;

        if (buffInfo == null || buffInfo.Count == 0)
        {
            return prefabName;
        }

        switch (buffInfo[0])
        {
            case 51:
                prefabName = "character_head_Debuff";
                break;
            case 52:
                prefabName = "character_head_Debuff";
                break;
            case 53:
                prefabName = "character_head_Debuff";
                break;
            case 61:
                prefabName = "Block_Buff";
                break;
            case 62:
                prefabName = "Block_Debuff";
                break;
        }

        return prefabName;
    }

    public static string GetPrefName_TollPercentIcon(int tollPercent)
    {
        string prefabName = string.Empty;
        if (tollPercent == 0)
        {
            return prefabName;
        }

        if (tollPercent > 0)
        {
            prefabName = "img_buff_block_bg";
        }
        else
        {
            prefabName = "img_debuff_block_bg";
        }

        return prefabName;
    }

    public static string GetPvpIconName(string chapterId)
    {
        string iconName = string.Empty;

        if (!string.IsNullOrEmpty(chapterId))
        {
            if (chapterId == "CHAPTER_WORLDHERO")
            {
                iconName = "icon_economy";
            }
            else if (chapterId == "CHAPTER_WORLDWAR")
            {
                iconName = "icon_worldwar";
            }
            else if (chapterId == "CHAPTER_GODWAR")
            {
                iconName = "icon_godwar";
            }
        }

        return iconName;
    }

    /// ========== 비트 연산 함수. ==========
    public static int GetABit(int n, int x)
    {
        return (n & (1 << x)) >> x;
    }

    /// ========== EventBlockRot 이벤트 처리. ==========
    public static List<int> GetFollowBlockRotEventList()
    {
        return new List<int>()
        {
            1004, 
            1006,
            1015, 
            2005, 
            2014, 
            3001
        };
    }

    /// ========== 디렉토리 설정 함수. ==========
    public static DirectoryInfo CreateDirectory(string path)
    {
        string dirpath = Path.GetDirectoryName(path);
        if (!Directory.Exists(dirpath))
        {
            return Directory.CreateDirectory(dirpath);
        }
        return null;
    }

    //팀전일경우 랭킹이 1 또는 2면 승리한 것이다.
    public static bool CheckIsWin(int rankInThisGame)
    {
		bool IsWin = false;
		if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
		{
			IsWin = rankInThisGame == 1 || rankInThisGame == 2;
		}
		else
		{
			IsWin = rankInThisGame == 1;
		}

		return IsWin;
    }

    public static string GetResourceDirectory()
    {
        StringBuilder localBuilder = new StringBuilder();
        localBuilder.AppendFormat("{0}/{1}", Application.persistentDataPath, @"Resource");
        return localBuilder.ToString();
    }

    public static bool ResourceExists(string path)
    {
        return System.IO.File.Exists(path);
    }

    public static bool ResourceExists(string path, int size)
    {
        if (System.IO.File.Exists(path))
        {
            FileInfo fileInfo = new FileInfo(path);
            return (fileInfo.Length == size);
        }

		return false;
    }

    public static ReplayPacket ParsingReplayPacketLZ4(byte[] bytes)
    {
        ReplayPacket replayPacket = null;
        try
        {
            string text = System.Text.Encoding.UTF8.GetString(bytes);
            byte[] resultBytes = AESDecrypt256Byte(TableMGR.ResourceKey, text);
            if (resultBytes != null)
            {
                byte[] outByteArray = LZ4.decompressBuffer(resultBytes, true, 0);
                string textJson = System.Text.Encoding.UTF8.GetString(outByteArray);
                replayPacket = JsonUtility.FromJson<ReplayPacket>(textJson);
            }    
        }
        catch(Exception exception)
        {
            Debug.LogError(exception.Message);
        }

        return replayPacket;
    }
	
    public static ReplayPacket ParsingReplayPacket(byte[] data)
    {   
        ReplayPacket replayPacket = null;
        try
        {
            string text = System.Text.Encoding.UTF8.GetString(data);
            byte[] resultBytes = AESDecrypt256Byte(TableMGR.ResourceKey, text);
            if (resultBytes != null)
            {
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(resultBytes))
                {
                    ICSharpCode.SharpZipLib.Zip.ZipFile file = new ICSharpCode.SharpZipLib.Zip.ZipFile(memoryStream);
                    for (int loopIndex = 0; loopIndex < file.Count; ++loopIndex)
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = file[loopIndex];
                        if (zipEntry.Name.Equals("replay.json"))
                        {
                            using(Stream stream = file.GetInputStream(zipEntry))
                            {
                                byte[] buffer = new byte[zipEntry.Size];
                                ICSharpCode.SharpZipLib.Core.StreamUtils.ReadFully(stream, buffer, 0, (int)zipEntry.Size);
                                string textJson = System.Text.Encoding.UTF8.GetString(buffer);
                                replayPacket = JsonUtility.FromJson<ReplayPacket>(textJson);
                            }
                            break;
                        }
                    }
                    file.Close();
                    memoryStream.Close();
                }
            }    
        }
        catch(Exception exception)
        {
            Debug.LogError(exception.Message);
        }

        return replayPacket;
    }

    public static ReplayPacket OpenReplayPacketLZ4(string fileName)
    {
        ReplayPacket replayPacket = null;
        try
        {
            if(System.IO.File.Exists(fileName))
            {
                using(FileStream fileStream = System.IO.File.OpenRead(fileName))
                {
                    byte[] buffer = new byte[fileStream.Length];
                    fileStream.Read(buffer, 0, (int)fileStream.Length);
                    fileStream.Close();
                    replayPacket = ParsingReplayPacketLZ4(buffer);
                }
            }    
        }
        catch(Exception exception)
        {
            Debug.LogError(exception.Message);
        }

        return replayPacket;
    }

    public static ReplayPacket OpenReplayPacket(string fileName)
    {
        ReplayPacket replayPacket = null;
        try
        {
            if(System.IO.File.Exists(fileName))
            {
                using(FileStream fileStream = System.IO.File.OpenRead(fileName))
                {
                    byte[] buffer = new byte[fileStream.Length];
                    fileStream.Read(buffer, 0, (int)fileStream.Length);
                    fileStream.Close();
                    replayPacket = ParsingReplayPacket(buffer);
                }
            }    
        }
        catch(Exception exception)
        {
            Debug.LogError(exception.Message);
        }

        return replayPacket;
    }

    public static byte[] AESCreateKey(string key)
    {
        byte[] resultKey = new byte[32];
        byte[] temp = System.Text.Encoding.UTF8.GetBytes(key);
        Buffer.BlockCopy(temp, 0, resultKey, 0, temp.Length);
        return resultKey;
    }

    public static byte[] AESEncrypt256(byte[] key, byte[] data)
    {
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.KeySize = 256;
        rijndaelManaged.BlockSize = 128;
        rijndaelManaged.Mode = CipherMode.CBC;
        rijndaelManaged.Padding = PaddingMode.PKCS7;
        rijndaelManaged.Key = key;
        rijndaelManaged.IV = new byte[16];
        ICryptoTransform iCryptoTransform = rijndaelManaged.CreateEncryptor();
        byte[] resultArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            CryptoStream cryptoStream = new CryptoStream(memoryStream, iCryptoTransform, CryptoStreamMode.Write);
            cryptoStream.Write(data, 0, data.Length);
            cryptoStream.FlushFinalBlock();
            resultArray = memoryStream.ToArray();
            cryptoStream.Close();
            memoryStream.Close();
        }
        return resultArray;
    }

    public static string AESEncrypt256(byte[] key, string data)
    {
        byte[] resultArray = AESEncrypt256(key, System.Text.Encoding.UTF8.GetBytes(data));
        return Convert.ToBase64String(resultArray);
    }

    public static string AESDecrypt256(byte[] key, string data)
    {
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.KeySize = 256;
        rijndaelManaged.BlockSize = 128;
        rijndaelManaged.Mode = CipherMode.CBC;
        rijndaelManaged.Padding = PaddingMode.PKCS7;
        rijndaelManaged.Key = key;
        rijndaelManaged.IV = new byte[16];
        ICryptoTransform iCryptoTransform = rijndaelManaged.CreateDecryptor();
        byte[] resultArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            CryptoStream cryptoStream = new CryptoStream(memoryStream, iCryptoTransform, CryptoStreamMode.Write);
            byte[] dataByteArray = Convert.FromBase64String(data);
            cryptoStream.Write(dataByteArray, 0, dataByteArray.Length);
            cryptoStream.FlushFinalBlock();
            resultArray = memoryStream.ToArray();
            cryptoStream.Close();
            memoryStream.Close();
        }   
        return System.Text.Encoding.UTF8.GetString(resultArray);
    }

    public static byte[] AESDecrypt256Byte(byte[] key, string data)
    {
        RijndaelManaged rijndaelManaged = new RijndaelManaged();
        rijndaelManaged.KeySize = 256;
        rijndaelManaged.BlockSize = 128;
        rijndaelManaged.Mode = CipherMode.CBC;
        rijndaelManaged.Padding = PaddingMode.PKCS7;
        rijndaelManaged.Key = key;
        rijndaelManaged.IV = new byte[16];
        ICryptoTransform iCryptoTransform = rijndaelManaged.CreateDecryptor();
        byte[] resultArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            CryptoStream cryptoStream = new CryptoStream(memoryStream, iCryptoTransform, CryptoStreamMode.Write);
            byte[] dataByteArray = Convert.FromBase64String(data);
            cryptoStream.Write(dataByteArray, 0, dataByteArray.Length);
            cryptoStream.FlushFinalBlock();
            resultArray = memoryStream.ToArray();
            cryptoStream.Close();
            memoryStream.Close();
        }   
        return resultArray;
    }

    public static T Load<T>(string encrypted)
    {
        string data = AESDecrypt256(TableMGR.ResourceKey, encrypted);
        return LitJson.JsonMapper.ToObject<T>(data);
    }

    public static string AESEncrypt256(object data)
    {
        return AESEncrypt256(TableMGR.ResourceKey, LitJson.JsonMapper.ToJson(data));
    }

    public static void SavePlayerPrefs(string key, object data, bool secret = false)
    {
        if (secret)
        {
            string encrypted = AESEncrypt256(data);
            PlayerPrefs.SetString(key, encrypted);
        }
        else
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                bf.Serialize(ms, data);
                PlayerPrefs.SetString(key, Convert.ToBase64String(ms.GetBuffer()));
                ms.Close();
            }
        }
    }

    public static T LoadPlayerPrefs<T>(string key, bool secret = false)
    {
        T data = default(T);

        string encrypted = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(encrypted))
        {
            if (secret)
            {
                string decrypted = AESDecrypt256(TableMGR.ResourceKey, encrypted);
                data = LitJson.JsonMapper.ToObject<T>(decrypted);
            }
            else
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(encrypted)))
                {
                    data = (T)bf.Deserialize(ms);
                    ms.Close();
                }
            }
        }

        return data;
    }

    public static T LoadInfoPrefs<T>(string key, bool secret = false)
    {
        T data = default(T);

        string encrypted = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(encrypted))
        {
            if (secret)
            {
                string decrypted = AESDecrypt256(TableMGR.ResourceKey, encrypted);
                data = JsonUtility.FromJson<T>(decrypted);
            }
            else
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(encrypted)))
                {
                    data = (T)bf.Deserialize(ms);
                    ms.Close();
                }
            }
        }

        return data;
    }

    public static int GetResBoxIdx(int rewardBoxIdx)
    {
        int resBoxIdx = -1;

        switch (rewardBoxIdx)
        {
            // 마법상자 슈퍼 프리미엄.
            case 300010:
            case 300011:
            case 300012:
            case 300013:
            case 300014:
            case 300015:
                resBoxIdx = 0;
                break;
            // 마법상자 프리미엄 낮음.
            case 300020:
            case 300021:
            case 300022:
            case 300023:
            case 300024:
            case 300025:
                resBoxIdx = 1;
                break;
            // 마법상자 프리미엄 높음.
            case 300030:
            case 300031:
            case 300032:
            case 300033:
            case 300034:
            case 300035:
                resBoxIdx = 2;
                break;
            // 마법주머니 보통.
            case 300110:
            case 300111:
            case 300112:
            case 300113:
            case 300114:
            case 300115:
                resBoxIdx = 3;
                break;
            // 마법주머니 프리미엄.
            case 300040:
            case 300041:
            case 300042:
            case 300043:
            case 300044:
            case 300045:
                resBoxIdx = 4;
                break;

        }

        return resBoxIdx;
    }

    public static CTaskMoveTo.TeleportInfo GetTeleportType(int holderId)
    {
        // 지정한 블럭에 가기 전에 돌아가는 방식.
        CTaskMoveTo.TELEPORTTYPE type = CTaskMoveTo.TELEPORTTYPE.NORMAL;
        // 백조를 때는 위치.
        float takeOffHeight = 0;
        // 착지하는 높.
        float landHeight = 0.2f;

        switch (holderId)
        {
            // 위로 떨어지는 처리.
            case 1000:
            case 2000:
            case 3000:
            case 4001:
            case 5001:
                type = CTaskMoveTo.TELEPORTTYPE.UPDOWN;
                takeOffHeight = 1;
                landHeight = 2.5f;
                break;
            case 2008:
                type = CTaskMoveTo.TELEPORTTYPE.ICARUS;
                takeOffHeight = 0.1f;
                landHeight = 0.1f;
                break;
            // 위로 떨어지는 처리.
            case 2011:
                type = CTaskMoveTo.TELEPORTTYPE.UPDOWN;
                takeOffHeight = 1;
                landHeight = 0;
                break;

            case 2006:
                type = CTaskMoveTo.TELEPORTTYPE.UPDOWN;
                takeOffHeight = 1.7f;
                landHeight = 0.1f;
                break;
        }

        var teleportInfo = new CTaskMoveTo.TeleportInfo(type, takeOffHeight, landHeight);
        return teleportInfo;
    }

    public static bool IsAndersenSkillEvent(int holderId, int eventType)
    {
        bool isAndersenEvent = false;

        if (eventType == 6)
        {
            switch (holderId)
            {
                case 101301:
                case 101302:
                case 101303:
                case 101304:
                case 101305:
                    isAndersenEvent = true;
                    break;
            }
        }
        return isAndersenEvent;
    }
    public static T AddComponent<T>(GameObject target) where T : Component
    {
        T component = target.GetComponent<T>();

        if (component == null)
            component = target.AddComponent<T>();

        return component;
    }
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        Type type = original.GetType();
        Component copy = destination.AddComponent(type);

        System.Reflection.FieldInfo[] fields = type.GetFields();
        for (int index = 0; index < fields.Length; ++index)
        {
            fields[index].SetValue(copy, fields[index].GetValue(original));
        }

        return copy as T;
    }

    public static IEnumerator CaptureScreenShot(string filePath, UnityEngine.Events.UnityAction callback)
    {
        yield return new WaitForEndOfFrame();

        var texture = new Texture2D((int)Screen.safeArea.width, (int)Screen.safeArea.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.safeArea.width, Screen.safeArea.height), 0, 0);
        yield return null;

        System.IO.File.WriteAllBytes(filePath, texture.EncodeToPNG());

        GameObject.DestroyObject(texture);

        if (callback != null)
            callback();
    }

    #region string parsing

    /// <summary>
    /// 서버 에서 전달 받은 미션 패킷 정보 파싱.
    /// </summary>
    /// <param name="packet"></param>
    /// <returns></returns>
    public static List<UI_MissionAlert.MissonAlertInfo> ParseMissionPacket(string packet)
    {
        if (string.IsNullOrEmpty(packet))
            return null;

        char[] splitWord1 = new char[] { ',' };
        char[] splitWord2 = new char[] { ':' };


        string[] pcInfo = packet.Split(splitWord1);

        if (pcInfo.Length == 0)
            return null;

        var parsingMissionList = new List<UI_MissionAlert.MissonAlertInfo>();
        int missionType = -1;
        int missionIdx = -1;
        int maxCnt = -1;
        int curCnt = -1;
        int state = -1;

        for (int i = 0; i < pcInfo.Length; i++)
        {
            if (string.IsNullOrEmpty(pcInfo[i]))
                continue;

            string[] d = pcInfo[i].Split(splitWord2);

            int.TryParse(d[0], out missionType);
            int.TryParse(d[1], out missionIdx);
            int.TryParse(d[2], out maxCnt);
            int.TryParse(d[3], out curCnt);
            int.TryParse(d[4], out state);

            var newMissionAlertInfo = new UI_MissionAlert.MissonAlertInfo();
            newMissionAlertInfo.MissionType = missionType;
            newMissionAlertInfo.MissionIdx = missionIdx;
            newMissionAlertInfo.CurrentCnt = curCnt;
            newMissionAlertInfo.State = state;

            parsingMissionList.Add(newMissionAlertInfo);
        }

        return parsingMissionList;
    }

    /// <summary>
    /// 문자열을 게임모드로 변환
    /// </summary>
    /// <param name="value"> 게임모드 문자열 </param>
    /// <returns> 해당 게임모드, 없으면 None </returns>
    public static GameController.GameMode ParseStringModeInfo(string value)
    {
        GameController.GameMode gameMode = GameController.GameMode.None;

        GameController.GameMode[] modes = (GameController.GameMode[])Enum.GetValues(typeof(GameController.GameMode));
        for (int i = 0; i < modes.Length; i++)
        {
            if(modes[i].ToString().Equals(value, StringComparison.OrdinalIgnoreCase))
            {
                gameMode = modes[i];
                break;
            }
        }

        return gameMode;
    }

    #endregion

    public static void GetItemDisplay<T>(int ItemType, int ItemIdx, T mainTexture, UISprite[] SpriteArray, UILabel NameLabel) where T : UIBasicSprite
    {
        switch (ItemType)
        {
            case 101:
            case 201:
            case 301:
                {
                    CAdventureItemInfo item = TableMGR.Instance.GetAdventureItemInfoByIdx(ItemIdx);
                    CResAdventureItemInfo resItem = TableMGR.Instance.GetResAdventureItemInfoByResIdx(ItemIdx);
                    if(resItem != null && mainTexture != null)
                    {
                        if(mainTexture as UITexture)
                        {
                            mainTexture.mainTexture = AssetBundles.GetItemIcon<Texture>(resItem.IconSpriteName);
                        }
                        else
                        {
                            UISprite sprite = mainTexture as UISprite;
                            sprite.spriteName = resItem.IconSpriteName;
                        }
                    }
                    if(item != null)
                    {
                        if(NameLabel != null)
                        {
                            NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(item.NameStrIdx);
                        }
                        if(SpriteArray == null || SpriteArray.Length == 0)
                        {
                            return;
                        }
                        SpriteArray[0].spriteName = string.Format("{0}{1}","img_ooparts_back_",TableMGR.Instance.CharacterGradeConverter(item.Grade).ToLower());
                        SpriteArray[1].spriteName = string.Format("{0}{1}", "img_ooparts_frame_grade_", TableMGR.Instance.CharacterGradeConverter(item.Grade).ToLower());
                    }
                }
                break;
            case 1071:
                {
                    CCharCardInfo CharCard = TableMGR.Instance.GetCharCardInfoByIdx(ItemIdx);
                    if (CharCard == null)
                    {
                        break;
                    }
                    CCharInfo Char = TableMGR.Instance.GetCharInfoByResIdx(CharCard.ResIdx);
                    CResCharCardInfo ResCharCard = TableMGR.Instance.GetResCharCardByIdx(CharCard.ResIdx);
                    CostumeDataInfo costumeDataInfo = TableMGR.Instance.CostumeData.FindFromCostumeIdx(CharCard.CostumeIdx);
                    if (ResCharCard != null && costumeDataInfo != null && mainTexture != null)
                    {
                        if (mainTexture as UITexture)
                        {
                            string iconName = TableMGR.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)CharCard.Grade);
                            mainTexture.mainTexture = AssetBundles.GetCharacterIcon(iconName);
                        }
                        else
                        {
                            UISprite sprite = mainTexture as UISprite;
                            string iconName = string.Format("chara_{0}_info", ResCharCard.ImagePrefab);
                            sprite.spriteName = iconName;
                        }
                    }
                    if(Char != null)
                    {
                        if(NameLabel != null)
                        {
                            NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Char.CharNameStrIdx);
                        }
                    }
                    if(CharCard != null)
                    {
                        if(SpriteArray == null || SpriteArray.Length == 0)
                        {
                            return;
                        }
                        SpriteArray[0].spriteName = string.Format("{0}{1}", "img_character_bg_grade_", TableMGR.Instance.CharacterGradeConverter(CharCard.Grade).ToLower());
                        SpriteArray[1].spriteName = string.Format("{0}{1}", "img_character_frame_grade_", TableMGR.Instance.CharacterGradeConverter(CharCard.Grade).ToLower());
                        SpriteArray[2].spriteName = string.Format("{0}{1}", "grade_", TableMGR.Instance.CharacterGradeConverter(CharCard.Grade).ToLower());
                        SpriteArray[3].spriteName = string.Format("{0}{1}2", "img_character_frame_grade_", TableMGR.Instance.CharacterGradeConverter(CharCard.Grade).ToLower());
                    }
                }
                break;
            case 1081:
                {
                    CCharOopartsInfo charOopartsInfo = TableMGR.Instance.GetOopartsInfoByIdx(ItemIdx);
                    if (charOopartsInfo == null)
                    {
                        break;
                    }
                    CCharOopartsResourceInfo charOopartsResourceInfo = TableMGR.Instance.GetOopartsResourceInfoByResIdx(charOopartsInfo.ResIdx);
                    if(charOopartsResourceInfo != null && mainTexture != null)
                    {
                        if(mainTexture as UITexture)
                        {
                            mainTexture.mainTexture = AssetBundles.GetOpartsIcon<Texture>(charOopartsResourceInfo.IconSpriteName);
                        }
                        else
                        {
                            UISprite sprite = mainTexture as UISprite;
                            sprite.spriteName = charOopartsResourceInfo.IconSpriteName;
                        }
                    }
                    if(charOopartsInfo != null)
                    {
                        if(NameLabel != null)
                        {
                            NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charOopartsInfo.NameStrIdx);
                        }
                        if(SpriteArray == null || SpriteArray.Length == 0)
                        {
                            return;
                        }
                        SpriteArray[0].spriteName = string.Format("{0}{1}", "img_ooparts_back_", TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower());
                        SpriteArray[1].spriteName = string.Format("{0}{1}", "img_ooparts_frame_grade_", TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower());
                        SpriteArray[2].spriteName = string.Format("{0}{1}", "oopart_grade_", TableMGR.Instance.CharacterGradeConverter(charOopartsInfo.grade).ToLower());
                    }
                }
                break;
            default:
                {
                    CItemNewInfo itemInfo = TableMGR.Instance.GetItemNewInfoByIdx(ItemIdx);
                    CResItemInfo resItem = TableMGR.Instance.GetResItemInfoByResIdx(ItemIdx);
                    if(resItem != null && mainTexture != null)
                    {
                        if(mainTexture as UITexture)
                        {
                            mainTexture.mainTexture = AssetBundles.GetItemIcon<Texture>(resItem.IconSpriteName);
                        }
                        else
                        {
                            UISprite sprite = mainTexture as UISprite;
                            sprite.spriteName = resItem.IconSpriteName;
                        }
                    }
                    if(itemInfo != null && NameLabel != null)
                    {
                        NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
                    }
                    if(SpriteArray == null || SpriteArray.Length == 0)
                    {
                        return;
                    }
                    SpriteArray[0].spriteName = "img_item_bg";
                    SpriteArray[1].spriteName = "img_item_frame";
                }
                break;
        }
    }



    public static bool InventoryCheck(int itemType, int itemCount)
    {        
        bool resultVal = false;


        switch(itemType)
        {
            case 81:
            case 82:
            case 83:
            case 1081:
            {
                if (UserAccount.Instance.OopartsInven.IsFullAddGacha(itemCount))
                {
                    resultVal = true;

                    CreateOopartInvenPopup(itemType);
                }
            }
            break;

            case 71:
            case 91:
            case 1071:
            {
                if (UserAccount.Instance.m_OwnCharacterInventory.IsFullAddGacha(itemCount))
                {
                    resultVal = true;

                    CreateCharInvenPopup(itemType);
                }   
            }
            break;
        }
            


        return resultVal;
    }


    private static void CreateCharInvenPopup(int ItemType)
    {
        UI_CommonPopup.DelOk ok = null;
        UI_CommonPopup.DelCancel cancelm = null;

        string msg = string.Empty;
        string ok_sign = string.Empty;
        string cencel_sign = string.Empty;


        if (IsPossiblePlusInven(ItemType) == true)
        {
            msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1008);

            ok_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 998);


            ok = delegate ()
            {
                ViewController lTopDialog = SingletonGO<ViewControllerMGR>.Instance.FindViewController (typeof(LobbyUI_CharacterMenu));
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
                {
                    if ( lTopDialog != SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i])
                    {

                        if(i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                    }
                }

                if ( lTopDialog != null )
                    SingletonGO<ViewControllerMGR>.Instance.GetControllerinList(lTopDialog);
                else
                    LobbySceneController.Instance.OnCharacterMenuClick();


            };
            
            cancelm = delegate ()
            {

            };
        }
        else
        {
            msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 321);

            cencel_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 998);

            ok_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 999);

            ok = delegate ()
            {

                UIPopupInventoryPlus panel = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(AssetBundlePathes.Ui_Prefab_Popup, "UI_Illustrated_book_plus_popup", GameCommon.m_UiCenter) as UIPopupInventoryPlus;
                panel.SetPopUpInfoDisplay(1);
            };

            cancelm = delegate ()
            {
                ViewController lTopDialog = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_CharacterMenu));
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
                {
                    if (lTopDialog != SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i])
                    {

                        if (i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;

                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);

                    }
                }

                if (lTopDialog != null)
                    SingletonGO<ViewControllerMGR>.Instance.GetControllerinList(lTopDialog);
                else
                    LobbySceneController.Instance.OnCharacterMenuClick();

            };
        }

        

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, msg, ok, cancelm, null, null, null, ok_sign, cencel_sign);

    }




    private static void CreateOopartInvenPopup(int ItemType)
    {
        UI_CommonPopup.DelOk ok = null;
        UI_CommonPopup.DelCancel cancelm = null;

        string msg = string.Empty;
        string ok_sign = string.Empty;
        string cencel_sign = string.Empty;


        if (IsPossiblePlusInven(ItemType) == true)
        {
            msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1009);

            ok_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 998);

            ok = delegate ()
            {
                ViewController lTopDialog = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_CharacterMenu));
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
                {
                    if (lTopDialog != SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i])
                    {

                        if (i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;

                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);

                    }
                }

                if (lTopDialog != null)
                {
                    SingletonGO<ViewControllerMGR>.Instance.GetControllerinList(lTopDialog);
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[0].value = false;
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[1].value = true;
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[2].value = false;
                    (lTopDialog as LobbyUI_CharacterMenu).OnClickOoparts();

                }
                else
                {
                    LobbySceneController.Instance.m_DeckToggleState = 1;
                    LobbySceneController.Instance.OnCharacterMenuClick();
                }

            };

            cancelm = delegate ()
            {

            };
        }
        else
        {
            msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 322);

            cencel_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 998);

            ok_sign = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 999);

            ok = delegate ()
            {

                UIPopupInventoryPlus panel = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(AssetBundlePathes.Ui_Prefab_Popup, "UI_Illustrated_book_plus_popup", GameCommon.m_UiCenter) as UIPopupInventoryPlus;
                panel.SetPopUpInfoDisplay(2);


            };

            cancelm = delegate ()
            {
                ViewController lTopDialog = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_CharacterMenu));
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
                {
                    if (lTopDialog != SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i])
                    {

                        if (i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;

                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);

                    }
                }

                if (lTopDialog != null)
                {
                    SingletonGO<ViewControllerMGR>.Instance.GetControllerinList(lTopDialog);
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[0].value = false;
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[1].value = true;
                    (lTopDialog as LobbyUI_CharacterMenu).m_RootToggleEquipList[2].value = false;
                    (lTopDialog as LobbyUI_CharacterMenu).OnClickOoparts();

                }
                else
                {
                    LobbySceneController.Instance.m_DeckToggleState = 1;
                    LobbySceneController.Instance.OnCharacterMenuClick();
                }
            };
        }



        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, msg, ok, cancelm, null, null, null, ok_sign, cencel_sign);

    }

    private static bool IsPossiblePlusInven(int ItemType)
    {
        int userInvenLv = 0;
        int userLastInvenLv = 0;
        
        List<InventoryInfo> listInfo = null;

        switch (ItemType)
        { 
            case 81:
            case 82:
            case 83:
            case 1081:
            {
                listInfo = TableMGR.Instance.OopartsInventoryInfoData.GetInfoList();
                userInvenLv = UserAccount.Instance.UserInfo.OpartInvenLv;
            }
            break;

            default:
            {
                listInfo = TableMGR.Instance.CharCardInventoryInfoData.GetInfoList();
                userInvenLv = UserAccount.Instance.UserInfo.CharInvenLv;
            }
            break;
        }

        for (int i = 0; i < listInfo.Count; i++)
        {
            InventoryInfo info = listInfo[i];

            if (info == null) continue;

            if (info.GetOnOff(AppSettings.Instance.ServiceTarget) == false && i > 0)
            {
                InventoryInfo lastInfo = listInfo[i - 1];

                userLastInvenLv = lastInfo.Step;

                break;
            }
        }



        if (userInvenLv < userLastInvenLv)
        {
            return false;
        }

        return true;
    }

    public static int SaleCashPrice(int nPrice)
	{
        return nPrice;
	}


    /// ########################################## AndroidUtil ##########################################
    public abstract class AndroidUtil
    {
        static int SDKVersion = -1;

        private static Locale currentLocale;

        public static Locale CurrentLocale
        {
            get
            {
                if (currentLocale == null)
                {
                    using (AndroidJavaObject resources = ApplicationContext.Call<AndroidJavaObject>("getResources"))
                    {
                        using (AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration"))
                        {
                            currentLocale = new Locale(configuration.Get<AndroidJavaObject>("locale"));
                        }
                    }
                }
                return currentLocale;
            }
        }

        static AndroidJavaObject currentActivity;

        public static AndroidJavaObject CurrentActivity
        {
            get
            {
                if (currentActivity == null)
                {
                    using (AndroidJavaClass activityClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
                    }

                }
                return currentActivity;
            }
        }

        private static AndroidJavaObject applicationContext;
        public static AndroidJavaObject ApplicationContext
        {
            get
            {
                if (applicationContext == null)
                    applicationContext = CurrentActivity.Call<AndroidJavaObject>("getApplicationContext");

                return applicationContext;
            }
        }

        public static void ReStartApplication(int milliSecond = 2000)
        {
            AndroidJavaClass java_alarm = new AndroidJavaClass("android.app.AlarmManager");
            AndroidJavaClass java_system = new AndroidJavaClass("java.lang.System");
            AndroidJavaObject java_object = CurrentActivity.Call<AndroidJavaObject>("getSystemService", "alarm");
            Context baseContext = new Context(CurrentActivity.Call<AndroidJavaObject>("getBaseContext"));
            PackageManager2 packageManager = new PackageManager2(baseContext.GetPackageManager());
            ComUtils.AndroidUtil.Intent intent = packageManager.GetLaunchIntentForPackage(baseContext.GetPackageName());
            using (Context context = new Context(CurrentActivity.Call<AndroidJavaObject>("getApplicationContext")))
            {
                using (PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntent.FLAG_CANCEL_CURRENT))
                {
                    long currerntTime = java_system.CallStatic<long>("currentTimeMillis") + milliSecond;
                    java_object.Call("set", java_alarm.GetStatic<int>("RTC"), currerntTime, pendingIntent.JavaObject);
                    java_system.CallStatic("exit", 0);
                }
            }
        }

        public static int GetSDKVersion()
        {
            if (SDKVersion == -1)
            {
                using (AndroidJavaClass activityClass = new AndroidJavaClass("android.os.Build$VERSION"))
                {
                    SDKVersion = activityClass.GetStatic<int>("SDK_INT");
                }
            }
            return SDKVersion;
        }

        public static void StartActivity(ComUtils.AndroidUtil.Intent intent)
        {
            CurrentActivity.Call("startActivity", intent.JavaObject);
        }
        public static string GetPackageName()
        {
            return ApplicationContext.Call<string>("getPackageName");
        }

        public static void RunOnUiThread(UnityEngine.Events.UnityAction callback)
        {
            CurrentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                callback();
            }));
        }

        public static AndroidJavaObject GetWindow()
        {
            return CurrentActivity.Call<AndroidJavaObject>("getWindow");
        }

        public static AndroidJavaObject GetAttributes()
        {
            return GetWindow().Call<AndroidJavaObject>("getAttributes");
        }

        public static void ApplicationSettings()
        {
            var pkg = CurrentActivity.Call<string>("getPackageName");
            using (AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri"))
            {
                using (AndroidJavaObject uriObj = uri.CallStatic<AndroidJavaObject>("fromParts", "package", pkg, null))
                {
                    using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ComUtils.AndroidUtil.Settings.ACTION_APPLICATION_DETAILS_SETTINGS, uriObj))
                    {
                        using (AndroidJavaClass inte = new AndroidJavaClass("android.content.Intent"))
                        {
                            intent.Call<AndroidJavaObject>("addCategory", inte.GetStatic<string>("CATEGORY_DEFAULT"));
                            intent.Call<AndroidJavaObject>("addFlags", inte.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK"));
                            CurrentActivity.Call("startActivity", intent);
                        }
                    }
                }
            }
        }

        public class PendingIntent : System.IDisposable
        {
            static AndroidJavaClass pendingIntentClass = null;

            public static AndroidJavaClass PendingIntentClass
            {
                get
                {
                    if(pendingIntentClass == null)
                    {
                        pendingIntentClass = new AndroidJavaClass("android.app.PendingIntent");
                    }
                    return pendingIntentClass;
                }
            }
            public AndroidJavaObject JavaObject
            {
                get;
                private set;
            }

            public PendingIntent(AndroidJavaObject javaObject)
            {
                this.JavaObject = javaObject;
            }

            public void Dispose()
            {
                if (JavaObject != null)
                {
                    JavaObject.Dispose();
                }
            }

            public static PendingIntent GetActivity(Context context, int requestCode, ComUtils.AndroidUtil.Intent intent, int flags)
            {
                AndroidJavaObject javaObject = PendingIntentClass.CallStatic<AndroidJavaObject>("getActivity", context.JavaObject, requestCode, intent.JavaObject, flags);
                return new PendingIntent(javaObject);
            }

            public static int FLAG_CANCEL_CURRENT
            {
                get
                {
                    return PendingIntentClass.GetStatic<int>("FLAG_CANCEL_CURRENT");
                }
            }
        }

        public class PackageManager2 : System.IDisposable
        {
            public AndroidJavaObject JavaObject
            {
                get;
                private set;
            }

            public PackageManager2(AndroidJavaObject javaObject)
            {
                JavaObject = javaObject;
            }

            public ComUtils.AndroidUtil.Intent GetLaunchIntentForPackage(string packageName)
            {
                return new ComUtils.AndroidUtil.Intent(JavaObject.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName));
            }

            public void Dispose()
            {
                if (JavaObject != null)
                {
                    JavaObject.Dispose();
                }
            }
        }
        public class Context : System.IDisposable
        {
            public AndroidJavaObject JavaObject
            {
                get;
                private set;
            }

            public Context(AndroidJavaObject javaObject)
            {
                JavaObject = javaObject;
            }

            public AndroidJavaObject GetPackageManager()
            {
                return JavaObject.Call<AndroidJavaObject>("getPackageManager");
            }

            public string GetPackageName()
            {
                return JavaObject.Call<string>("getPackageName");
            }

            public void Dispose()
            {
                if (JavaObject != null)
                {
                    JavaObject.Dispose();
                }
            }
        }

        public class Locale : System.IDisposable
        {
            private AndroidJavaObject javaObject;
            public Locale(AndroidJavaObject javaObject)
            {
                this.javaObject = javaObject;
            }

            public string GetCountry()
            {
                return javaObject.Call<string>("getCountry");
            }

            public string GetLanguage()
            {
                return javaObject.Call<string>("getLanguage");
            }

            public string GetDisplayLanguage()
            {
                return javaObject.Call<string>("getDisplayLanguage");
            }

            public string GetDisplayCountry()
            {
                return javaObject.Call<string>("getDisplayCountry");
            }

            public string GetISO3Language()
            {
                return javaObject.Call<string>("getISO3Language");
            }

            public string GetISO3Country()
            {
                return javaObject.Call<string>("getISO3Country");
            }

            public void Dispose()
            {
                if (javaObject != null)
                {
                    javaObject.Dispose();
                }
            }
        }

        public class StatFs
        {
            private AndroidJavaObject javaObject;
            public StatFs(string path)
            {
                javaObject = new AndroidJavaObject("android.os.StatFs", path);
            }

            public long GetAvailableBlocksLong()
            {
                long value = 0;
                if (GetSDKVersion() < 18)
                {
                    value = javaObject.Call<long>("getAvailableBlocks");
                }
                else
                {
                    value = javaObject.Call<long>("getAvailableBlocksLong");
                }
                return value;
            }

            public long GetBlockSizeLong()
            {
                long value = 0;
                if (GetSDKVersion() < 18)
                {
                    value = javaObject.Call<int>("getBlockSize");
                }
                else
                {
                    value = javaObject.Call<long>("getBlockSizeLong");
                }
                return value;
            }

            public long GetBlockCountLong()
            {
                long value = 0;
                if (GetSDKVersion() < 18)
                {
                    value = javaObject.Call<int>("getBlockCount");
                }
                else
                {
                    value = javaObject.Call<long>("getBlockCountLong");
                }
                return value;
            }

            public void Dispose()
            {
                if (javaObject != null)
                {
                    javaObject.Dispose();
                }
                javaObject = null;
            }
        }


        public abstract class Settings
        {
            static AndroidJavaClass settingsClass = null;

            public static AndroidJavaClass SettingsClass
            {
                get
                {
                    if(settingsClass == null)
                    {
                        settingsClass = new AndroidJavaClass("android.provider.Settings");
                    }
                    return settingsClass;
                }
            }

            public static string ACTION_APPLICATION_DETAILS_SETTINGS
            {
                get
                {
                    return SettingsClass.GetStatic<string>("ACTION_APPLICATION_DETAILS_SETTINGS");
                }
            }
        }

        public class Intent : System.IDisposable
        {
            static AndroidJavaClass intentClass = null;

            public static AndroidJavaClass IntentClass
            {
                get
                {
                    if(intentClass == null)
                    {
                        intentClass = new AndroidJavaClass("android.content.Intent");
                    }
                    return intentClass;
                }
            }
            public AndroidJavaObject JavaObject
            {
                get;
                private set;
            }

            public Intent()
            {
                JavaObject = new UnityEngine.AndroidJavaObject("android.content.Intent");
            }

            public Intent(AndroidJavaObject javaObject)
            {
                JavaObject = javaObject;
            }

            public Intent(string action)
            {
                JavaObject = new UnityEngine.AndroidJavaObject("android.content.Intent", action);
            }

            public AndroidJavaObject SetData(string uriString)
            {
                return this.JavaObject.Call<AndroidJavaObject>("setData", ComUtils.AndroidUtil.Uri.Parse(uriString));
            }

            public void Dispose()
            {
                if (JavaObject != null)
                {
                    this.JavaObject.Dispose();
                }
            }
        }

        public abstract class Uri
        {
            static AndroidJavaClass uriClass = null;

            public static AndroidJavaClass UriClass
            {
                get
                {
                    if(uriClass == null)
                    {
                        uriClass = new AndroidJavaClass("android.net.Uri");
                    }
                    return uriClass;
                }
            }

            public static AndroidJavaObject Parse(string uriString)
            {
                return UriClass.CallStatic<AndroidJavaObject>("parse", uriString);
            }
        }

        public abstract class Environment
        {
            static AndroidJavaClass environmentClass = null;

            public static AndroidJavaClass EnvironmentClass
            {
                get
                {
                    if (environmentClass == null)
                    {
                        environmentClass = new AndroidJavaClass("android.os.Environment");
                    }

                    return environmentClass;
                }
            }

            public static bool IsExternalStorageWritable()
            {
                var state = EnvironmentClass.CallStatic<string>("getExternalStorageState");
                if (EnvironmentClass.GetStatic<string>("MEDIA_MOUNTED").Equals(state))
                {
                    return true;
                }

                return false;
            }

            public static bool IsExternalStorageReadable()
            {
                var state = EnvironmentClass.CallStatic<string>("getExternalStorageState");
                if (EnvironmentClass.GetStatic<string>("MEDIA_MOUNTED").Equals(state) || 
                    EnvironmentClass.GetStatic<string>("MEDIA_MOUNTED_READ_ONLY").Equals(state))
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// 스크린샷을 저장할 수 있는 사진 공유 폴더
            /// </summary>
            /// <returns></returns>
            public static string GetExternalStoragePublicPicturePath()
            {
                var picturePath = string.Empty;

                var dir = EnvironmentClass.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", EnvironmentClass.GetStatic<string>("DIRECTORY_PICTURES"));
                if (dir != null)
                {
                    picturePath = dir.Call<string>("getPath");
                    dir.Dispose();
                }

                return picturePath;
            }

            /// <summary>
            /// 기본 루트 경로 획득
            /// </summary>
            /// <returns></returns>
            public static AndroidJavaObject GetExternalStorageDirectory()
            {
                return EnvironmentClass.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
            }

            /// <summary>
            /// 기본 루트 경로에 사용 가능한 공간을 리턴한다.
            /// </summary>
            /// <returns></returns>
            public static long GetExternalStorageSizeAvailable()
            {
                if (!IsExternalStorageWritable())
                {
                    return 0L;
                }

                var dir = GetExternalStorageDirectory();
                var statsPath = dir.Call<string>("getPath");

                var sdRoot = new StatFs(statsPath);
                var blockSize = sdRoot.GetBlockSizeLong();
                var availBlocks = sdRoot.GetAvailableBlocksLong();
                sdRoot.Dispose();

                return blockSize * availBlocks;
            }
        }

        public abstract class Toast
        {
            public enum DurationType
            {
                SHORT,
                LONG
            }

            static AndroidJavaClass toastClass = null;

            public static AndroidJavaClass ToastClass
            {
                get
                {
                    if(toastClass == null)
                    {
                        toastClass = new AndroidJavaClass("android.widget.Toast");
                    }
                    return toastClass;
                }
            }

            public static int LENGTH_SHORT
            {
                get
                {
                    return ToastClass.GetStatic<int>("LENGTH_SHORT");
                }
            }

            public static int LENGTH_LONG
            {
                get
                {
                    return ToastClass.GetStatic<int>("LENGTH_LONG");
                }
            }

            static int GetDuration(DurationType durationType)
            {
                int duration = 0;
                switch(durationType)
                {
                    case DurationType.SHORT: duration = LENGTH_SHORT; break;
                    case DurationType.LONG: duration = LENGTH_LONG; break;
                }

                return duration;
            }

            public static void ShowToast(string message, DurationType durationType = DurationType.SHORT)
            {
                RunOnUiThread(() =>
                    {
                        AndroidJavaObject toast = ToastClass.CallStatic<AndroidJavaObject>("makeText", CurrentActivity, message, GetDuration(durationType));
                        toast.Call("show");
                    }
                );
            }
        }

        public abstract class ContextCompat
        {
            static AndroidJavaClass contextCompatClass = null;

            public static AndroidJavaClass ContextCompatClass
            {
                get
                {
                    if(contextCompatClass == null)
                    {
                        contextCompatClass = new AndroidJavaClass("android.support.v4.content.ContextCompat");
                    }
                    return contextCompatClass;
                }
            }

            public static bool CheckSelfPermission(string permission)
            {
                if (GetSDKVersion() >= 23)
                {
                    int checkValue = ContextCompatClass.CallStatic<int>("checkSelfPermission", ApplicationContext, permission);

                    if (checkValue == PackageManager.PERMISSION_GRANTED)
                    {
                        return true;
                    }

                    return false;
                }
                
                return true;
            }

            /// <summary>
            /// 체크 하려고 하는 권한들이 모두 권한이 있는지 체크. ( 하나라도 없으면 false 반환 )
            /// </summary>
            /// <param name="permissions">체크하려고 하는 권한 리스트</param>
            public static bool IsPermissions(string[] permissions)
            {
                //접근 권한이 있는지 체크
                if (GetSDKVersion() >= 23)
                {
                    for (int i = 0; i < permissions.Length; ++i)
                    {
                        if (ContextCompatClass.CallStatic<int>("checkSelfPermission", ApplicationContext, permissions[i]) == PackageManager.PERMISSION_DENIED)
                        {
                            return false;
                        }
                    }
                }
                //접근 권한 있음            
                return true;
            }

            /// <summary>
            /// 체크 하려고 하는 권한들중 권한이 없는 리스트를 반환 한다.
            /// </summary>
            /// <param name="permissions">체크하려고 하는 권한 리스트</param>
            /// <returns>권한이 없는 리스트를 반환</returns>
            public static System.Collections.Generic.List<string> CheckPermissions(string[] permissions)
            {
                UnityEngine.Debug.LogWarningFormat("CheckPermissions");
                //접근 권한이 없는 리스트 생성
                System.Collections.Generic.List<string> deniedPermissions = new System.Collections.Generic.List<string>(permissions.Length);
                for (int i = 0; i < permissions.Length; ++i)
                {
                    bool isPermissionCheck = CheckSelfPermission(permissions[i]);
                    if(isPermissionCheck == false)
                    {
                        deniedPermissions.Add(permissions[i]);
                    }
                    UnityEngine.Debug.LogWarningFormat("{0}  ==> {1}", permissions[i], isPermissionCheck);
                }
                return deniedPermissions;
            }

            /// <summary>
            /// 설정되지 않은 접근 권한을 체크하여 있을 경우 Rationale(보여주기) 리스트를 반환
            /// </summary>
            /// <param name="permissions">체크하려고 하는 권한 리스트</param>
            /// <returns>Rationale(보여주기) 리스트를 반환</returns>
            public static System.Collections.Generic.List<string> ShouldShowRequestPermissionRationale(string[] permissions)
            {
                UnityEngine.Debug.LogWarningFormat("ShouldShowRequestPermissionRationale");
                System.Collections.Generic.List<string> showRationalePermissions = new System.Collections.Generic.List<string>(permissions.Length);

                for(int i = 0; i < permissions.Length; ++i)
                {
                    bool isPermissionCheck = ActivityCompat.ShouldShowRequestPermissionRationale(permissions[i]);
                    UnityEngine.Debug.LogWarningFormat("{0}  ==> {1}", permissions[i], isPermissionCheck);
                    if (isPermissionCheck == true)
                    {
                        showRationalePermissions.Add(permissions[i]);
                    }
                }

                return showRationalePermissions;
            }
        }

        public abstract class ActivityCompat
        {
            static AndroidJavaClass activityCompatClass = null;

            public static AndroidJavaClass ActivityCompatClass
            {
                get
                {
                    if(activityCompatClass == null)
                    {
                        activityCompatClass = new AndroidJavaClass("android.support.v4.app.ActivityCompat");
                    }
                    return activityCompatClass;
                }
            }

            public static void RequestPermissions(string[] permissions, int requestCode)
            {
                ActivityCompatClass.CallStatic("requestPermissions", CurrentActivity, permissions, requestCode);
            }

            public static bool ShouldShowRequestPermissionRationale(string permission)
            {
                return ActivityCompatClass.CallStatic<bool>("shouldShowRequestPermissionRationale", ComUtils.AndroidUtil.CurrentActivity, permission);
            }

        }

        public abstract class PackageManager
        {
            static AndroidJavaClass packageManagerClass = null;

            public static AndroidJavaClass PackageManagerClass
            {
                get
                {
                    if(packageManagerClass == null)
                    {
                        packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
                    }
                    return packageManagerClass;
                }
            }

            public static int PERMISSION_GRANTED
            {
                get
                {
                    return PackageManagerClass.GetStatic<int>("PERMISSION_GRANTED");
                }
            }

            public static int PERMISSION_DENIED
            {
                get
                {
                    return PackageManagerClass.GetStatic<int>("PERMISSION_DENIED");
                }
            }
        }

        public abstract class ManifestPermission
        {
            static AndroidJavaClass manifestPermissionClass = null;

            public static AndroidJavaClass ManifestPermissionClass
            {
                get
                {
                    if(manifestPermissionClass == null)
                    {
                        manifestPermissionClass = new AndroidJavaClass("android.Manifest$permission");
                    }
                    return manifestPermissionClass;
                }
            }

            public static string WRITE_EXTERNAL_STORAGE
            {
                get
                {
                    return ManifestPermissionClass.GetStatic<string>("WRITE_EXTERNAL_STORAGE");
                }
            }

            public static string GET_ACCOUNTS
            {
                get
                {
                    return ManifestPermissionClass.GetStatic<string>("GET_ACCOUNTS");
                }
            }

            public static string READ_PHONE_STATE
            {
                get
                {
                    return ManifestPermissionClass.GetStatic<string>("READ_PHONE_STATE");
                }
            }
        }

        public class OnClickListener : AndroidJavaProxy
        {
            private UnityEngine.Events.UnityAction<AndroidJavaObject, int> onClickCallback;

            public OnClickListener() : base("android.content.DialogInterface$OnClickListener")
            {

            }


            public OnClickListener(UnityEngine.Events.UnityAction<AndroidJavaObject, int> onClickCallback) : base("android.content.DialogInterface$OnClickListener")
            {
                this.onClickCallback = onClickCallback;
            }

            public void onClick(AndroidJavaObject dialog, int which)
            {
                if (onClickCallback != null)
                    onClickCallback(dialog, which);

                onClickCallback = null;
            }
        }

        public abstract class AlertDialog
        {
            static AndroidJavaClass alertDialogClass = null;

            public static AndroidJavaClass AlertDialogClass
            {
                get
                {
                    if(alertDialogClass == null)
                    {
                        alertDialogClass = new AndroidJavaClass("android.app.AlertDialog");
                    }
                    return alertDialogClass;
                }
            }

            public class Builder : System.IDisposable
            {
                private AndroidJavaObject javaObject;

                public Builder()
                {
                    javaObject = new AndroidJavaObject("android.app.AlertDialog$Builder", ComUtils.AndroidUtil.CurrentActivity);
                }

                public Builder(AndroidJavaObject javaObject)
                {
                    this.javaObject = javaObject;
                }

                static Builder Create(AndroidJavaObject javaObject)
                {
                    return new Builder(javaObject);
                }

                public void Dispose()
                {
                    if (javaObject != null)
                    {
                        javaObject.Dispose();
                    }
                    javaObject = null;
                }

                public Builder SetTitle(string title)
                {
                    return Create(javaObject.Call<AndroidJavaObject>("setTitle", title));
                }

                public Builder SetMessage(string message)
                {
                    return Create(javaObject.Call<AndroidJavaObject>("setMessage", message));
                }

                public Builder SetPositiveButton(string text, ComUtils.AndroidUtil.OnClickListener listener)
                {
                    return Create(javaObject.Call<AndroidJavaObject>("setPositiveButton", text, listener));
                }

                public Builder SetNegativeButton(string text, ComUtils.AndroidUtil.OnClickListener listener)
                {
                    return Create(javaObject.Call<AndroidJavaObject>("setNegativeButton", text, listener));
                }

                public AndroidJavaObject Show()
                {
                    return javaObject.Call<AndroidJavaObject>("show");
                }
            }
        }
    }


    /// ########################################## AssetBundles ##########################################
    public abstract class AssetBundles
    {
        static UnityEngine.Texture GetTexture(string assetBundleName, string assetName, bool group = false)
        {
            var texture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.GetTexture(assetName);
            if (texture == null)
            {
                if (group == true)
                    texture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<Texture>(assetBundleName, assetName);
                else
                {
                    var category = UnityHelper.Utility.CombinePath(assetBundleName, assetName);

                    texture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<Texture>(category, assetName);
                }

                if (texture != null)
                    UnityHelper.AssetBundles.AssetBundleManagerExtensions.AddTexture(assetName, texture);
            }
            return texture;
        }

        public static UnityEngine.Texture GetBannerImage(string assetName)
        {
            return GetTexture(AssetBundlePathes.Ui_Texture_Common, assetName);
        }

        public static UnityEngine.Texture GetCharacterIcon(string assetName)
        {
            return GetTexture(AssetBundlePathes.Ui_IconCharacter, assetName, true);
        }

        public static T GetOpartsIcon<T>(string assetName) where T : UnityEngine.Object
        {
            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_Icon_Ooparts, assetName);
        }

        public static T GetEventIcon<T>(string assetName) where T : UnityEngine.Object
        {
            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_IconEvent, assetName);
        }

        public static T GetHeroIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconHero, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }

        public static T GetLandmarkIcon<T>(string assetName) where T : UnityEngine.Object
        {
            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_IconLandmark, assetName);
        }

        public static T GetSkillIcon<T>(string assetName) where T : UnityEngine.Object
        {
            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_IconSkill, assetName);
        }

        public static T GetDiceIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconDice, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }

        public static T GetGoldKeyIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconGoldkey, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }

        public static T GetBookCoverIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconBookCover, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }

        public static T GetCollaboIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconCollabo, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }

        public static T GetVersusMapIcon<T>(string assetName) where T : UnityEngine.Object
        {
            var category = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconPvpMap, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(category, assetName);
        }    
        public static T GetCostumeIcon<T>(string assetName) where T : UnityEngine.Object
        {
            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_IconCostume, assetName);
        }

        public static T GetItemIcon<T>(string assetName) where T : UnityEngine.Object
        {
            if (assetName == "shop_ooparts_c" ||
                assetName == "shop_ooparts_b" ||
                assetName == "shop_ooparts_a" ||
                assetName == "shop_ooparts_s" ||
                assetName == "shop_ooparts_ss")
            {
                string assetExt = string.Empty;
                switch(AppSettings.Instance.CurrentLanguage)
                {
                    case AppSettings.eSupportLanguage.kr: assetExt = string.Empty; break;
                    default: assetExt = "_en";  break;
                }

                assetName += assetExt;
            }

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<T>(AssetBundlePathes.Ui_IconItem, assetName);
        }

        public static T GetItemIcon<T>(CResItemInfo item) where T : UnityEngine.Object
        {
            return GetItemIcon<T>(item.IconSpriteName);
        }
        public static GameObject InstantiatePrefabUI(string assetName, Transform parent = null)
        {
            var path = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_Prefab, assetName);

            return UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(path, assetName, parent);
        }

        public static GameObject InstantiateGameUI(string assetName, Transform parent = null)
        {
            return InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, assetName, assetName, parent, true);
        }

        public static void LoadAssetAsyncCharacterIcon<T>(string assetName, UnityEngine.Events.UnityAction<T> callback) where T : UnityEngine.Object
        {
            LoadAssetAsync(AssetBundlePathes.Ui_IconCharacter, assetName, callback);
        }

        static void LoadAssetAsync<T>(string assetBundleName, string assetName, UnityEngine.Events.UnityAction<T> callback) where T : UnityEngine.Object
        {
            UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAssetAsync<T>(assetBundleName, assetName, (T asset) =>
            {
                callback(asset);
            });
        }

        public static void LoadAssetAsyncTexture(string assetBundleName, string assetName, UITexture target, UnityEngine.Events.UnityAction callback = null)
        {
            UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAssetAsync(assetBundleName, assetName, (Texture asset) =>
            {
                if (target != null)
                    target.mainTexture = asset;

                if (callback != null)
                    callback();
            });

        }
    }


    // ########################################## Material ##########################################
    public static class Material
    {
        public static string MainTextureProperty = "_MainTex";
    }


    /// ########################################## FileUtil ##########################################
    public abstract class FileUtil
    {
        public static void Delete(string path)
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }

        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
    }


    /// ########################################## GameObjectUtil ##########################################
    public abstract class GameObjectUtil
    {
        public static void SetActive(GameObject target, bool value)
        {
            if(target != null) target.SetActive(value);
        }

    }

    /// ########################################## ShortCut ##########################################
    public abstract class ShortCut
    {
        public static bool IsShortCut = false;

        // 숏 컷 처리.
        public static void MoveShortCut(int tShortCut)
        {
            // 터치를 막는다.
            UICamera.ignoreAllEvents = true;

            //로비 메인으로 바로가기.
            IsShortCut = true;

            List<ViewController> list = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList;
            for (int i = list.Count - 1; i > 0; i--)
            {
                if (i != 1) SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(list[i], true);
            }

            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(true);
            UnityHelper.CoroutineManager.Instance.StartCoroutine(WaitMenu(tShortCut));

            IsShortCut = false;
        }
	
        static System.Collections.IEnumerator WaitMenu(int tShortCut)
        {
            yield return new WaitUntil(() => LobbySceneController.Instance.GetState() == LobbySceneController.LobbySceneStates.MainMenu);

            switch (tShortCut)
            {
                case -1: break;

                case 1:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_CharacterMenu))
                        {
                            LobbySceneController.Instance.m_DeckToggleState = 2;
                            LobbySceneController.Instance.OnCharacterMenuClick();
                        }
                    }
                    break;

                case 2:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_CharacterMenu))
                        {
                            LobbySceneController.Instance.m_DeckToggleState = 1;
                            LobbySceneController.Instance.OnCharacterMenuClick();
                        }
                    }
                    break;

                case 3:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_CharacterMenu))
                        {
                            LobbySceneController.Instance.m_DeckToggleState = 3;
                            LobbySceneController.Instance.OnCharacterMenuClick();
                        }
                    }
                    break;

                case 4:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_DiceMenu))
                        {
                            LobbySceneController.Instance.OnDiceMenuClick();
                        }
                    }
                    break;

                case 5:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_Hero_Manage))
                        {
                            LobbySceneController.Instance.OnClickHeroManagement();
                        }
                    }
                    break;

                case 6:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_PvpMenu))
                        {
                            LobbySceneController.Instance.OnPvpMenuClick();
                        }
                    }
                    break;

                case 7:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_Challege))
                        {
                            LobbySceneController.Instance.OnClickChallenge();
                        }
                    }
                    break;

                case 8:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_AdventureMenu))
                        {
                            LobbySceneController.Instance.OnAdventureArrowClick();
                        }
                    }
                    break;

                case 9:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GoldItem))
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.OnCashClick();
                        }
                    }
                    break;

                case 10:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GoldItem))
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.OnGoldClick();
                        }
                    }
                    break;

                case 11:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GoldItem))
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.OnBalloonClick();
                        }
                    }
                    break;

                case 12:
                    {
                        LobbySceneController.Instance.OnClickShop();
                    }
                    break;

                case 13:               
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
                        {
                            Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
                            dic.Add("category", "character");
                            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, dic);
                        }
                    }
                    break;

                case 14:           
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
                        {
                            Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
                            dic.Add("category", "ooparts");
                            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, dic);
                        }
                    }
                    break;

                case 15:
                    {
                        int value = SingletonGO<UserAccount>.Instance.GetTutorial(6);

                        if(value == 1)
                            LobbySceneController.Instance.OnClickFriendlyMatch();
                    }
                    break;

                case 16:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                        }
                    }
                    break;

                case 17:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo1 = TableMGR.Instance.StoryChapterInfoData.Value[0];
                            LobbySceneController.Instance.SetOpen(chapterInfo1.ChapterIDX);
                        }
                    }
                    break;

                case 18:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo2 = TableMGR.Instance.StoryChapterInfoData.Value[1];
                            LobbySceneController.Instance.SetOpen(chapterInfo2.ChapterIDX);
                        }
                    }
                    break;

                case 19:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo3 = TableMGR.Instance.StoryChapterInfoData.Value[2];
                            LobbySceneController.Instance.SetOpen(chapterInfo3.ChapterIDX);
                        }
                    }
                    break;

                case 20:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo4 = TableMGR.Instance.StoryChapterInfoData.Value[3];
                            LobbySceneController.Instance.SetOpen(chapterInfo4.ChapterIDX);
                        }
                    }
                    break;

                case 21:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo5 = TableMGR.Instance.StoryChapterInfoData.Value[4];
                            LobbySceneController.Instance.SetOpen(chapterInfo5.ChapterIDX);
                        }
                    }
                    break;

                case 22:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
                        {
                            LobbySceneController.Instance.OnStageMenuClick();
                            CStoryChapterInfo chapterInfo6 = TableMGR.Instance.StoryChapterInfoData.Value[5];
                            LobbySceneController.Instance.SetOpen(chapterInfo6.ChapterIDX);
                        }
                    }
                    break;

                case 23:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
                        {
                            Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
                            dic.Add("category", "collabo");
                            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, dic);
                        }
                    }
                    break;

                case 24:
                    {
                        LobbySceneController.Instance.OnClickCollabo();
                    }
                    break;

                case 25:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickMissionButtonClick(0);
                    }
                    break;

                case 26:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickMissionButtonClick(1);
                    }
                    break;

                case 27:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickMissionButtonClick(2);
                    }
                    break;

                case 28:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickAcheievmentButtonClick();
                    }
                    break;

                case 29:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_AdventureMenu))
                        {
                            LobbySceneController.Instance.OnAdventureArrowClick();
                            UnityHelper.CoroutineManager.Instance.StartCoroutine(LobbySceneController.Instance.WaitViewcontroller(0));
                        }
                    }
                    break;

                case 30:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_AdventureMenu))
                        {
                            LobbySceneController.Instance.OnAdventureArrowClick();
                            UnityHelper.CoroutineManager.Instance.StartCoroutine(LobbySceneController.Instance.WaitViewcontroller(1));
                        }
                    }
                    break;

                case 31:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_AdventureMenu))
                        {
                            LobbySceneController.Instance.OnAdventureArrowClick();
                            UnityHelper.CoroutineManager.Instance.StartCoroutine(LobbySceneController.Instance.WaitViewcontroller(2));
                        }
                    }
                    break;

                case 32:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickMail();
                    }
                    break;

                case 33:
                    {
                        int value = UserAccount.Instance.GetTutorial(6);

                        if (value == 1)
                        {
                            LobbySceneController.Instance.m_LobbyUITopMenu.m_IsShortCut = true;
                            LobbySceneController.Instance.OnClickFriendlyMatch();
                        }
                        else
                        {
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 808), 0, Global.ToastType.toast_default, 1f);
                        }
                    }
                    break;

                case 99:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.m_IsShortCut = true;
                        LobbySceneController.Instance.m_LobbyUITopMenu.RequestAlert();
                    }
                    break;

                case 34:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnDailyClick();
                    }
                    break;

                case 35:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickTutorialQuest();
                    }
                    break;

                case 36:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickQuestButtonClick(0);
                    }
                    break;

                case 37:
                    {
                        LobbySceneController.Instance.m_LobbyUITopMenu.OnClickEventList();
                    }
                    break;

                case 38:
                    {
                        LobbySceneController.Instance.OnClickCostumeList();
                    }
                    break;

                case 39:
                    {
                        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
                        {
                            Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
                            dic.Add("category", "hero");
                            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, dic);
                        }
                    }
                    break;


            }

            UICamera.ignoreAllEvents = false;
        }
    }


    /// ########################################## ZipHelper ##########################################
    public abstract class ZipHelper
    {

        /// <summary> 빠른 옵션의 Unzip 처리. Progress까지 체크 할 수는 없음. </summary>
        public static void ExtractFastZip(string fileName, string targetDirectory)
        {
            ICSharpCode.SharpZipLib.Zip.FastZipEvents events = new ICSharpCode.SharpZipLib.Zip.FastZipEvents();
            events.ProcessFile += delegate(object sender, ICSharpCode.SharpZipLib.Core.ScanEventArgs args)
            {
                Debug.Log(args.Name);
            };

            ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip(events);

            fastZip.ExtractZip(fileName, targetDirectory, null);
        }

        /// <summary> 메모리 정리를 해주는 자체 Unzip. CoroutineTask 처리를 체크해 줄 것. </summary>
        public static IEnumerator ExtractZipFile(byte[] buffer, string targetDirectory, int bufferSize = 262144)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer))
            {
                ICSharpCode.SharpZipLib.Zip.ZipFile file = new ICSharpCode.SharpZipLib.Zip.ZipFile(stream);

                for (int index = 0; index < file.Count; ++index)
                {
                    ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = file[index];
                    string filePath = System.IO.Path.Combine(targetDirectory, zipEntry.Name);
                    if (!IsInsideDirectory(targetDirectory, filePath))
                        continue;

                    string targetDir = System.IO.Path.GetDirectoryName(filePath);

                    if (targetDir.Length > 0 && !System.IO.Directory.Exists(targetDir))
                        System.IO.Directory.CreateDirectory(targetDir);

                    if (zipEntry.IsDirectory)
                        continue;

                    System.IO.Stream inStream = file.GetInputStream(zipEntry);

                    byte[] outBuffer = new byte[bufferSize];

                    using (System.IO.FileStream outStream = System.IO.File.Create(filePath))
                    {
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(inStream, outStream, outBuffer, null, new System.TimeSpan(100 * System.TimeSpan.TicksPerMillisecond), null, string.Empty, zipEntry.Size);

                        yield return null;
                    }
                }
            }
        }


        public static ICSharpCode.SharpZipLib.Zip.ZipFile Open(string path)
        {
            ICSharpCode.SharpZipLib.Zip.ZipStrings.CodePage = 0;

            ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = null;
            if (FileUtil.Exists(path))
            {
                zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(System.IO.File.OpenRead(path));
            }

            return zipFile;
        }

        public static void Close(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile)
        {
            if (zipFile != null)
            {
                zipFile.IsStreamOwner = true;
                zipFile.Close();
            }

            zipFile = null;
        }
        
        public static bool UnZip(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile, ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry, string outFolder, ICSharpCode.SharpZipLib.Core.ProgressHandler handler, int bufferSize = 4096)
        {
            if (zipFile == null || zipEntry == null)
            {
                return false;
            }

            string filePath = System.IO.Path.Combine(outFolder, zipEntry.Name);
            if (!IsInsideDirectory(outFolder, filePath))
            {
                return false;
            }

            //지정된 파일명에서 디렉토리 명만 추출
            string fileDir = System.IO.Path.GetDirectoryName(filePath);
            
            if (fileDir.Length > 0 && !System.IO.Directory.Exists(fileDir))
            {
                System.IO.Directory.CreateDirectory(fileDir);
            }

            if (!zipEntry.IsDirectory)
            {
                System.IO.Stream stream = zipFile.GetInputStream(zipEntry);

                byte[] buffer = new byte[bufferSize];

                using (System.IO.FileStream fileStream = System.IO.File.Create(filePath))
                {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(stream, fileStream, buffer, handler, new System.TimeSpan(100 * System.TimeSpan.TicksPerMillisecond), null, zipEntry.Name, zipEntry.Size);
                }

                return true;
            }

            return false;
        }

        public static void UnZip(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile, int index, string outFolder, ICSharpCode.SharpZipLib.Core.ProgressHandler handler, int bufferSize = 4096)
        {
            if (zipFile == null || index >= zipFile.Count)
            {
                return;
            }

            UnZip(zipFile, zipFile[index], outFolder, handler, bufferSize);
        }

        private static bool IsInsideDirectory(string baseDirectory, string filePath)
        {
            string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;

            string fullPath = System.IO.Path.GetFullPath(filePath);
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }
    }
}
