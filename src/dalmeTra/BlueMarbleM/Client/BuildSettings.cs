using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace dalmeTra.BlueMarbleM.Client
{
    [UnityEngine.CreateAssetMenu(fileName = "BuildSettings-Common", menuName = "dalmeTra/Settings/Create Build Settings", order = 2)]
    public sealed class BuildSettings : UnityEngine.ScriptableObject
    {
        [UnityEngine.Space]
        public string buildName;

        [UnityEngine.Space] public AppSettings.eServiceTarget serviceTarget;

        public AppSettings.eMarketKind market;

        public AppSettings.ePlatformTarget targetPlatform;

        public AppSettings.eSupportLanguage defaultLanguage = AppSettings.eSupportLanguage.en;

        [UnityEngine.Space]
        public string companyName;

        public string productName;

        public UnityEngine.Texture2D applicationIcon;

        public string version;

        [UnityEngine.Space]
        public string addressToDevelopment;

        public string addressToLocalTest;

        public string addressToRelease;
        public string addressToLive;

        [UnityEngine.Space]
        public bool allowedAutorotateToPortrait;

        public bool allowedAutorotateToPortraitUpsideDown;

        public bool allowedAutorotateToLandscapeLeft = true;
        public bool allowedAutorotateToLandscapeRight = true;

        [UnityEngine.Space, UnityEngine.Header("[ PC / MacOS / Linux Standalone ]")]
        public ConfigurationStandalone standalone;

        [Serializable]
        public sealed class ConfigurationStandalone
        {
            public bool fullScreen = true;
            public bool runInBackground = true;

            public int defaultScreenWidth = 1024;
            public int defaultScreenHeight = 768;
        }

        [UnityEngine.Space, UnityEngine.Header("[ iOS ]")]
        public ConfigurationiOS ios;

        [Serializable]
        public sealed class ConfigurationiOS
        {
            public string bundleIdentifier;
            public string buildNumber;

            public string targetOsVersion = "8.1";
        }

        [UnityEngine.Space, UnityEngine.Header("[ Android ]")]
        public ConfigurationAndroid android;

        [Serializable]
        public sealed class ConfigurationAndroid
        {
            public string packageName;
            public int bundleVersionCode;

            public string keystoreName;
            public string keystorePassword;
            public string keystoreAliasName;

            public string keystoreAliasPassword;

            public string oneStoreAppId;
            public string oneStorePublicKey;
        }

        #region 3th-Party SDkS
        [UnityEngine.Space, UnityEngine.Header("[ Google Play Game Services ]")]
        public bool useGooglePlayGameServices;
        
        [UnityEngine.Space, UnityEngine.Header("[ Facebook ]")]
        public bool useFacebook;

        [ConditionalHideInInspector("useFacebook", false)]
        public ConfigurationFacebook facebook;

        [Serializable]
        public sealed class ConfigurationFacebook
        {
            public string appId;
            public string uploadAsccessToken;
        }

        [UnityEngine.Space, UnityEngine.Header("[ Firebase ]")]
        public bool useFirebase;
        
        [ConditionalHideInInspector("useFirebase", false)]
        public ConfigurationFirebase firebase;

        [Serializable]
        public sealed class ConfigurationFirebase
        {
            public string appId;
        }

        [UnityEngine.Space, UnityEngine.Header("[ Fabric ]")]
        public bool useFabric;

        [ConditionalHideInInspector("useFabric", false)]
        public ConfigurationFabric fabric;

        [Serializable]
        public sealed class ConfigurationFabric
        {

        }

        [UnityEngine.Space, UnityEngine.Header("[ IGAWorks AdBrix ]")]
        public bool useAdBrix;
        
        [ConditionalHideInInspector("useAdBrix", false)]
        public ConfigurationAdBrix adBrix;

        [Serializable]
        public sealed class ConfigurationAdBrix
        {
            public string appKey;
            public string hashKey;
        }

        [UnityEngine.Space, UnityEngine.Header("[ Naver Cafe PLUG ]")]
        public bool useNaverCafePlug;

        [ConditionalHideInInspector("useNaverCafePlug", false)]
        public ConfigurationNaverCafePlug naverCafePlug;

        [Serializable]
        public sealed class ConfigurationNaverCafePlug
        {
            public bool loginAtStarted;
        }

        [UnityEngine.Space, UnityEngine.Header("[ Vivox Chat SDK ]")]
        public bool useVivoxChatSDK;
        #endregion
        
        public string GetConnectionAddress(AppSettings.eServiceMode serviceMode)
        {
            switch (serviceMode)
            {
                default:
                    return string.Empty;

                case AppSettings.eServiceMode.Development:
                    return this.addressToDevelopment;

                case AppSettings.eServiceMode.LocalTest:
                    return this.addressToLocalTest;

                case AppSettings.eServiceMode.Release:
                    return this.addressToRelease;

                case AppSettings.eServiceMode.Live:
                    return this.addressToLive;
            }
        }

        /// <summary>
        /// key=serviceMode 타입, value=connection 주소
        /// </summary>
        public Dictionary<AppSettings.eServiceMode, string> Addresses
        {
            get{
                return new Dictionary<AppSettings.eServiceMode, string>()
                {
                    { AppSettings.eServiceMode.Development, this.addressToDevelopment },
                    { AppSettings.eServiceMode.LocalTest, this.addressToLocalTest },
                    { AppSettings.eServiceMode.Release, this.addressToRelease },
                    { AppSettings.eServiceMode.Live, this.addressToLive }
                };
            }
        }

        public string MarketCodeName
        {
            get
            {
                switch (this.market)
                {
                    case AppSettings.eMarketKind.Appstore:
                        return "A";

                    case AppSettings.eMarketKind.GooglePlayStore:
                        return "G";

                    case AppSettings.eMarketKind.FacebookGameRoom:
                        return "F";

                    case AppSettings.eMarketKind.OneStore:
                        return "O";

                    case AppSettings.eMarketKind.ReplayClient:
                        return "F";

                    case AppSettings.eMarketKind.ChinaMarket_MJ:
                        return "G";

                    default:
                        return "N";
                }
            }
        }

        /// <summary>
        /// TrueTyfe 폰트 PATH 출력
        /// </summary>
        public static List<string> TrueTypeFontsChinease
        {
            get
            {
                string TrueTypeFontsPaths = UnityEngine.Application.dataPath + "/data/fonts-truetype/cn";
                List<string> a_tTemp = new List<string>();
                string a_tPath1 = TrueTypeFontsPaths + "/msyh.ttf.backup";
                a_tTemp.Add(a_tPath1);
                string a_tPath2 = TrueTypeFontsPaths + "/msyh.ttf.backup";
                a_tTemp.Add(a_tPath2);
                return a_tTemp;
            }
        }

        private void ApplyAdBrixManifest()
        {
            string pathToManifest = "Assets/Plugins/Android/AndroidManifest.xml".Replace("/", Path.DirectorySeparatorChar.ToString());
            if (!System.IO.File.Exists(pathToManifest))
            {
                return;
            }

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pathToManifest);

            System.Xml.XmlNode manifest = doc.DocumentElement;

            System.Xml.XmlNode applicationNode = null;
            System.Xml.XmlNode activityUnityPlayerNode = null;
            System.Xml.XmlNode activityIgawDefaultDeeplinkNode = null;
            foreach (System.Xml.XmlNode node in manifest.ChildNodes)
            {
                if (node.Name.Equals("application"))
                {
                    applicationNode = node;
                    break;
                }
            }

            bool modified = false;

            if (applicationNode != null)
            {
                foreach (System.Xml.XmlNode applicationChildNode in applicationNode.ChildNodes)
                {
                    if (applicationChildNode.Name.Equals("meta-data"))
                    {
                        // Ad Brix App key
                        System.Xml.XmlNode appKeyAttribute = null;
                        if (applicationChildNode.Attributes["android:name"] != null && applicationChildNode.Attributes["android:name"].Value.Equals("igaworks_app_key"))
                        {
                            appKeyAttribute = applicationChildNode.Attributes["android:value"];
                            if (!appKeyAttribute.Value.Equals(this.adBrix.appKey))
                            {
                                appKeyAttribute.Value = this.adBrix.appKey;
                                modified = true;
                            }
                        }

                        // Ad Brix Hash key
                        System.Xml.XmlNode hashKeyAttribute = null;
                        if (applicationChildNode.Attributes["android:name"] != null && applicationChildNode.Attributes["android:name"].Value.Equals("igaworks_hash_key"))
                        {
                            hashKeyAttribute = applicationChildNode.Attributes["android:value"];
                            if (!hashKeyAttribute.Value.Equals(this.adBrix.hashKey))
                            {
                                hashKeyAttribute.Value = this.adBrix.hashKey;
                                modified = true;
                            }
                        }
                    }
                    else
                    {
                        // Application Scheme
                        // - UnityPlayerActivity, IgawDefaultDeeplinkActivity
                        if (activityUnityPlayerNode == null && applicationChildNode.Name.Equals("activity") &&
                            applicationChildNode.Attributes["android:name"] != null &&
                            applicationChildNode.Attributes["android:name"].Value.Equals("com.unity3d.player.UnityPlayerActivity"))
                        {
                            activityUnityPlayerNode = applicationChildNode;
                            foreach (System.Xml.XmlNode node in activityUnityPlayerNode.ChildNodes)
                            {
                                if (node.Name.Equals("intent-filter"))
                                {
                                    foreach (System.Xml.XmlNode schemeNode in node.ChildNodes)
                                    {
                                        // Scheme 노드 체크
                                        if (schemeNode.Name.Equals("data") &&
                                            schemeNode.Attributes["android:scheme"] != null &&
                                            schemeNode.Attributes["android:scheme"].Value.Contains("adbrix"))
                                        {
                                            System.Xml.XmlNode schemeAttr = schemeNode.Attributes["android:scheme"];
                                            schemeAttr.Value = string.Format("adbrix{0}", this.adBrix.appKey);
                                            modified = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (activityIgawDefaultDeeplinkNode == null && applicationChildNode.Name.Equals("activity") &&
                            applicationChildNode.Attributes["android:name"] != null &&
                            applicationChildNode.Attributes["android:name"].Value.Equals("com.igaworks.IgawDefaultDeeplinkActivity"))
                        {
                            activityIgawDefaultDeeplinkNode = applicationChildNode;
                            foreach (System.Xml.XmlNode node in activityIgawDefaultDeeplinkNode.ChildNodes)
                            {
                                if (node.Name.Equals("intent-filter"))
                                {
                                    foreach (System.Xml.XmlNode schemeNode in node.ChildNodes)
                                    {
                                        if (schemeNode.Name.Equals("data") &&
                                            schemeNode.Attributes["android:scheme"] != null &&
                                            schemeNode.Attributes["android:scheme"].Value.Contains("adbrix"))
                                        {
                                            System.Xml.XmlNode schemeAttr = schemeNode.Attributes["android:scheme"];
                                            schemeAttr.Value = string.Format("adbrix{0}", this.adBrix.appKey);
                                            modified = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (modified)
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = new System.Text.UTF8Encoding(false);
                    settings.Indent = true;
                    settings.IndentChars = "    ";
                    settings.NewLineChars = "\n";
                    settings.NewLineHandling = NewLineHandling.Replace;
                    settings.NewLineOnAttributes = true;
                    settings.OmitXmlDeclaration = true;

                    using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(pathToManifest, settings))
                    {
                        doc.Save(xw);
                    }
                }
            }
        }
        private void ApplyFacebookSDKSettings(string appId)
        {
            if (!AppSettings.Instance.currentBuildSettings.useFacebook)
                return;

        }

        private void ApplyFaceBookProvider(string appId)
        {
            string pathToManifest = "Assets/Plugins/Android/AndroidManifest.xml".Replace("/", Path.DirectorySeparatorChar.ToString());
            if (!System.IO.File.Exists(pathToManifest))
            {
                return;
            }

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pathToManifest);

            System.Xml.XmlNode manifest = doc.DocumentElement;

            System.Xml.XmlNode applicationNode = null;
            bool modified = false;
            foreach (System.Xml.XmlNode node in manifest.ChildNodes)
            {
                if (node.Name.Equals("application"))
                {
                    applicationNode = node;
                    break;
                }
            }

            if (applicationNode != null)
            {
                foreach (System.Xml.XmlNode applicationChildNode in applicationNode.ChildNodes)
                {
                    if (applicationChildNode.Name.Equals("meta-data"))
                    {
                        // app id value modify
                        System.Xml.XmlAttribute nameAttribute = applicationChildNode.Attributes["android:name"];

                        if (nameAttribute != null && nameAttribute.Value.Equals("com.facebook.sdk.ApplicationId"))
                        {
                            modified = true;
                            System.Xml.XmlAttribute valueAttribute = applicationChildNode.Attributes["android:value"];
                            if (market == AppSettings.eMarketKind.OneStore)
                                appId = "9999999999999999"; // One Store는 facebook App ID 값이 없어서 제거된 상태이므로 Manifest에서 placeholder 값대신 임의의 값을 넣도록 함.
                            valueAttribute.Value = string.Format("fb{0}", appId);
                        }
                    }
                    else if (applicationChildNode.Name.Equals("provider") &&
                        applicationChildNode.Attributes["android:name"] != null &&
                        applicationChildNode.Attributes["android:name"].Value.Equals("com.facebook.FacebookContentProvider"))
                    {                        
                        modified = true;
                        System.Xml.XmlNode authoritiesAttr = applicationChildNode.Attributes["android:authorities"];
                        if (market == AppSettings.eMarketKind.OneStore)
                            appId = "9999999999999999"; // One Store는 facebook App ID 값이 없어서 제거된 상태이므로 Manifest에서 placeholder 값대신 임의의 값을 넣도록 함.
                        authoritiesAttr.Value = string.Format("com.facebook.app.FacebookContentProvider{0}", appId);
                    }
                }
            }

            if (modified)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new System.Text.UTF8Encoding(false);
                settings.Indent = true;
                settings.IndentChars = "    ";
                settings.NewLineChars = "\n";
                settings.NewLineHandling = NewLineHandling.Replace;
                settings.NewLineOnAttributes = true;
                settings.OmitXmlDeclaration = true;

                using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(pathToManifest, settings))
                {
                    doc.Save(xw);
                }
            }
        }

        private void ApplyFirebaseAppId()
        {
            string pathToManifest = "Assets/Plugins/Android/Firebase/res/values/google-services.xml".Replace("/", Path.DirectorySeparatorChar.ToString());
            if (!System.IO.File.Exists(pathToManifest))
            {
                return;
            }

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(pathToManifest);

            System.Xml.XmlNode resources = doc.DocumentElement;
            bool modified = false;
            foreach (System.Xml.XmlNode resourcesChildNode in resources.ChildNodes)
            {
                if (resourcesChildNode.Name.Equals("string") &&
                    resourcesChildNode.Attributes["name"] != null &&
                    resourcesChildNode.Attributes["name"].Value.Equals("google_app_id"))
                {
                    if (!resourcesChildNode.InnerText.Equals(this.firebase.appId))
                    {
                        resourcesChildNode.InnerText = this.firebase.appId;
                        modified = true;
                    }
                }
            }

            if (modified)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new System.Text.UTF8Encoding(false);
                settings.Indent = true;
                settings.IndentChars = "    ";
                settings.NewLineChars = "\n";
                settings.NewLineHandling = NewLineHandling.Replace;
                settings.NewLineOnAttributes = true;
                settings.OmitXmlDeclaration = true;

                using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(pathToManifest, settings))
                {
                    doc.Save(xw);
                }
            }
        }

    } // end - class
}
