/*
 * Exposes user-property, screen, event-logging and topic-subscription calls on a persistent
 * singleton that acts only on Android or iOS players. Every public action first checks
 * IsValidPlatform and then Initialized, and returns silently if either fails, so calls made in the
 * editor or before Initialized is set do nothing. The day and night helpers build topic names from
 * AppSettings (live or dev build, store market, application version) and pass them to Subscribe or
 * Unsubscribe. Subscribe and Unsubscribe log each topic once both checks pass. The callbacks are
 * public fields that Clear, run on destroy, sets back to null.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

[Persistent(true)]
public sealed class FirebaseManager : MonoSingleton<FirebaseManager>
{
    public static bool IsValidPlatform
    {
        get
        {
            // The editor is excluded first, so even an editor whose build target is Android or iOS
            // reports false; only real Android and iOS players report true.
            if (Application.isEditor)
            {
                return false;
            }
            bool hasAndroid = Application.platform == RuntimePlatform.Android;
            bool hasIOS = Application.platform == RuntimePlatform.IPhonePlayer;

            return hasAndroid || hasIOS;
        }
    }
    public UnityAction OnInitialized = null;
    public UnityAction<string> OnTokenReceived = null;

    protected override void OnDestroy()
    {
        // Nulling the callbacks before base.OnDestroy stops this singleton from keeping other
        // objects referenced through their delegates.
        Clear();
        base.OnDestroy();
    }

    public void Clear()
    {
        OnInitialized = null;
        OnTokenReceived = null;
    }

    public bool Initialized
    {
        get; private set;
    }
    private void Start()
    {
        // Initialized is reset before the platform check, so it reads false on every platform
        // right after Start.
        Initialized = false;
        if (!IsValidPlatform)
        {
            return;
        }
    }

    public void SetUserId(string userId)
    {
        // Like every call below, the platform check comes before the Initialized check, so nothing
        // here runs in the editor whatever the Initialized state.
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void SetUserProperty(string name, string property)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void SetUserPropertySignUp(string property)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void SetCurrentScreen(string screenName, string screenClass)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void LogEvent(string name)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    /// <summary>
    /// The LogEvent overloads differ only in the value type of their single parameter: int, long,
    /// double or string. Each passes through the same two checks.
    /// </summary>
    public void LogEvent(string name, string parameterName, int parameterValue)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void LogEvent(string name, string parameterName, long parameterValue)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void LogEvent(string name, string parameterName, double parameterValue)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void LogEvent(string name, string parameterName, string parameterValue)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }
    }

    public void Subscribe(string topic)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }

        // The topic is logged as a warning only after both checks pass, so the editor and other
        // platforms print nothing.
        Debug.LogWarning("Subscribe ==> " + topic);
    }

    public void Unsubscribe(string topic)
    {
        if (!IsValidPlatform)
        {
            return;
        }
        if (!Initialized)
        {
            return;
        }

        Debug.LogWarning("Unsubscribe ==> " + topic);
    }

    /// <summary>
    /// Subscribes three topics: a general one, one for the store market and one for the app
    /// version. For a live App Store build with version 1.2.3 this gives ALL, APPLE and v1.2.3
    /// under /topics/. A dev build prefixes each with Dev, so the version topic becomes Devv1.2.3.
    /// Markets other than the four named get no market topic.
    /// </summary>
    public void DaySubscribe()
    {
        if (AppSettings.Instance.IsLive)
        {
            Subscribe("/topics/ALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                // ChinaMarket_MJ falls through into the Google Play case and shares its topic.
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Subscribe("/topics/GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Subscribe("/topics/APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Subscribe("/topics/ONESTORE");
                    break;
            }

            Subscribe(string.Format("/topics/v{0}", AppSettings.Instance.ApplicationVersion));
        }
        else
        {
            Subscribe("/topics/DevALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Subscribe("/topics/DevGOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Subscribe("/topics/DevAPPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Subscribe("/topics/DevONESTORE");
                    break;
            }

            Subscribe(string.Format("/topics/Devv{0}", AppSettings.Instance.ApplicationVersion));
        }
    }

    /// <summary>
    /// Mirrors DaySubscribe topic for topic. It must run under the same IsLive, market and
    /// ApplicationVersion values, or it computes different names from the ones subscribed; a
    /// changed version, for example, targets a new v-topic instead of the old one.
    /// </summary>
    public void DayUnsubscribe()
    {
        if (AppSettings.Instance.IsLive)
        {
            Unsubscribe("/topics/ALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Unsubscribe("/topics/GOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Unsubscribe("/topics/APPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Unsubscribe("/topics/ONESTORE");
                    break;
            }

            Unsubscribe(string.Format("/topics/v{0}", AppSettings.Instance.ApplicationVersion));
        }
        else
        {
            Unsubscribe("/topics/DevALL");

            switch (AppSettings.Instance.currentBuildSettings.market)
            {
                case AppSettings.eMarketKind.GooglePlayStore:
                case AppSettings.eMarketKind.ChinaMarket_MJ:
                    Unsubscribe("/topics/DevGOOGLE");
                    break;
                case AppSettings.eMarketKind.Appstore:
                    Unsubscribe("/topics/DevAPPLE");
                    break;
                case AppSettings.eMarketKind.OneStore:
                    Unsubscribe("/topics/DevONESTORE");
                    break;
            }

            Unsubscribe(string.Format("/topics/Devv{0}", AppSettings.Instance.ApplicationVersion));
        }
    }

    /// <summary>
    /// Picks one night topic by IsLive: NIGHTALL for live builds, DevNIGHTALL otherwise.
    /// </summary>
    public void NightSubscribe()
    {
        string strTopic = string.Empty;

        if (AppSettings.Instance.IsLive)
        {
            strTopic = "/topics/NIGHTALL";
        }
        else
        {
            strTopic = "/topics/DevNIGHTALL";
        }

        if (!string.IsNullOrEmpty(strTopic))
        {
            Subscribe(strTopic);
        }
    }

    /// <summary>
    /// Uses the same IsLive choice as NightSubscribe, so a matching call targets the topic that was
    /// subscribed.
    /// </summary>
    public void NightUnsubscribe()
    {
        string strTopic = string.Empty;

        if (AppSettings.Instance.IsLive)
        {
            strTopic = "/topics/NIGHTALL";
        }
        else
        {
            strTopic = "/topics/DevNIGHTALL";
        }

        if (!string.IsNullOrEmpty(strTopic))
        {
            Unsubscribe(strTopic);
        }
    }
}
