/*
 * Loads the logo sequence prefab that matches the service target from Resources, then instantiates
 * it under this object.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class SceneLogo : MonoBehaviour
    {
        public LogoEventManager logoEventManager;

        private void Start()
        {
            LoadLogoEvent();
        }

        private void LoadLogoEvent()
        {            
            string logoTitle = "";
            // Global, Korea and any unlisted target all use "Global". Only Thailand has its own
            // prefab, loaded from "Logos/LogoEventManager(Thailand)".
            switch (AppSettings.Instance.serviceTarget)
            {
                case AppSettings.eServiceTarget.Global:
                case AppSettings.eServiceTarget.Korea:
                    logoTitle = "Global";
                    break;
                case AppSettings.eServiceTarget.Thailand:
                    logoTitle = "Thailand";
                    break;
                default:
                    logoTitle = "Global";
                    break;
            }

            string path = string.Format("Logos/LogoEventManager({0})", logoTitle);
            LogoEventManager obj = Resources.Load<LogoEventManager>(path);
            logoEventManager = (LogoEventManager)Instantiate(obj);
            logoEventManager.transform.parent = this.transform;
        }
    }
}
