/*
 * Static access point for game settings. Device-local options such as theme, volume, vibration,
 * resolution and frame rate live in PlayerPrefs under the names in Key. Account options such as
 * zoom, push and friend permissions are read from and written to the user account's game settings.
 * Boolean options are stored as 1 or 0 and read as true when greater than 0. BackUp and Restore
 * save and write back a fixed set of PlayerPrefs values, and DefaultSettings applies safe-area
 * camera rects, resolution and frame rate.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Config
{
    /// <summary>
    /// Null until BackUp runs; holds the values BackUp read, keyed by PlayerPrefs name.
    /// </summary>
    private static Dictionary<string, int> BackUpList;

    /// <summary>
    /// Safe-area size in pixels, captured by DefaultSettings before the resolution is changed.
    /// </summary>
    public static int ScreenWidth;
    public static int ScreenHeight;
    
    /// <summary>
    /// PlayerPrefs key names; renaming one leaves values stored under the old name unreachable.
    /// </summary>
    public static class Key
    {
        public const string LastResourceVersion = "LastResourceVersion"; // save VersionList - blueMarbleM :: 2023. 6. 21.
        public const string LastResourceVersionOld = "LastResVersion"; // save VersionList - standard

        public const string GameTheme = "GameTheme"; 
        public const string GameThemeData = "GameThemeData";

        public const string ArenaPlayCount = "ArenaPlayCount"; 

        public const string BackgroundVolume = "BackgroundVolume"; 
        public const string FXVolume = "FXVolume";

        public const string GuestAllow = "GuestAllow"; 
        public const string IngameEffect = "IngameEffect";
        public const string Provision = "Provision";
        public const string Ratio = "Ratio";

        public const string Resolution = "Resolution";
        public const string TargetFrameRate = "TargetFrameRate";

        public const string Vibrate = "Vibrate";
    }

    /// <summary>
    /// Resolution, TargetFrameRate, Ratio, BackgroundVolume and Vibrate are read with the same
    /// defaults their getters use, so a missing key is backed up as the value the game already
    /// sees; for example, Resolution falls back to option 2. Each call replaces the previous
    /// backup.
    /// </summary>
    public static void BackUp()
    {
        BackUpList = new Dictionary<string, int>();

        // backup values
        BackUpList.Add(Key.ArenaPlayCount, PlayerPrefs.GetInt(Key.ArenaPlayCount, 0));
        BackUpList.Add(Key.BackgroundVolume, PlayerPrefs.GetInt(Key.BackgroundVolume, 1));
        BackUpList.Add(Key.Vibrate, PlayerPrefs.GetInt(Key.Vibrate, 0));
        BackUpList.Add(Key.IngameEffect, PlayerPrefs.GetInt(Key.IngameEffect, 1));
        BackUpList.Add(Key.Provision, PlayerPrefs.GetInt(Key.Provision, 0));
        BackUpList.Add(Key.Resolution, PlayerPrefs.GetInt(Key.Resolution, 2));
        BackUpList.Add(Key.TargetFrameRate, PlayerPrefs.GetInt(Key.TargetFrameRate, 2));
        BackUpList.Add(Key.Ratio, PlayerPrefs.GetInt(Key.Ratio, 1));
    }

    /// <summary>
    /// Applies the safe-area viewport to every camera FindObjectsOfType returns, skipping null
    /// entries.
    /// </summary>
    public static void AdjustAllCameraRenderSpaceToSafeArea()
    {
        Camera[] list = (Camera[])GameObject.FindObjectsOfType(typeof(Camera));
        if (list == null || list.Length <= 0) return;

        foreach (Camera camera in list)
        {
            if (camera == null) continue;
            AdjustCameraRenderSpaceToSafeArea(camera);
        }
    }

    public static void AdjustCameraRenderSpaceToSafeArea(Camera camera)
    {
        if (camera == null) return;

        // Viewport rects are normalized to 0..1, so the safe area is divided by the screen size.
        // For example, a 2400x1080 screen with a safe area starting at x 100 and 2200 wide gives x
        // 0.042 and width 0.917, at full height.
        float sx = Screen.safeArea.xMin / Screen.width;
        float sy = Screen.safeArea.yMin / Screen.height;
        float sw = Screen.safeArea.width / Screen.width;
        float sh = Screen.safeArea.height / Screen.height;
        camera.rect = new Rect(sx, sy, sw, sh);
    }

    public static int GameTheme
    {
        get
        {
            int value = PlayerPrefs.GetInt(Key.GameTheme, 0);

            return value;
        }

        set
        {
            PlayerPrefs.SetInt(Key.GameTheme, value);
        }
    }

    public static bool GuestAllow
    {
        get
        {
            int value = PlayerPrefs.GetInt(Key.GuestAllow, 0);
            // Any stored value above 0 counts as allowed; the setter writes only 1 or 0.
            return value > 0 ? true : false;
        }

        set
        {
            PlayerPrefs.SetInt(Key.GuestAllow, value == true ? 1 : 0);
        }
    }
    
    public static int Sleeptime = 120;

    /// <summary>
    /// Requires BackUp to have run, because BackUpList is created only there; writes every
    /// backed-up value back to PlayerPrefs.
    /// </summary>
    public static void Restore()
    {
        // restore values
        foreach (var key in BackUpList.Keys)
        {
            PlayerPrefs.SetInt(key, BackUpList[key]);
        }
    }

    public static int ratio
    {
        get
        {
            return PlayerPrefs.GetInt(Key.Ratio, 1);
        }
        set
        {
            PlayerPrefs.SetInt(Key.Ratio, value);
        }
    }

    public static int Resolution
    {
        get
        {
            return PlayerPrefs.GetInt(Key.Resolution, 2);
        }
        set
        {
            PlayerPrefs.SetInt(Key.Resolution, value);
        }
    }

    public static int TargetFrameRate
    {
        get
        {
            return PlayerPrefs.GetInt(Key.TargetFrameRate, 2);
        }
        set
        {
            PlayerPrefs.SetInt(Key.TargetFrameRate, value);
        }
    }

    /// <summary>
    /// Stores 1 or 0, then passes that value to the sound manager so the change is heard at once.
    /// </summary>
    public static void SetBackgroundVolume(bool state)
    {
        BackgroundVolume = state ? 1 : 0;
        UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.SetBackgroundVolume(BackgroundVolume);
    }

    public static void SetFXVoiceVolume(bool state)
    {
        FXVoiceVolume = state ? 1 : 0;
    }
    /// <summary>
    /// After storing the option, GetVibrate vibrates the device once when the new value is 1.
    /// </summary>
    public static void SetVibrate(bool state)
    {
        Vibrate = state ? 1 : 0;
        GetVibrate();
    }
    public static void SetIngameEffect(bool state)
    {
        IngameEffect = state ? 1 : 0;
    }
    public static void SetDiceCriticalTip(bool state)
    {
        ShowDiceCri = state ? 1 : 0;
    }
    public static void SetPush(bool state)
    {
        Push = state ? 1 : 0;
    }
    public static void SetNightPush(bool state)
    {
        NightPush = state ? 1 : 0;
    }
    public static void SetZoom(bool state)
    {
        Zoom = state ? 1 : 0;
    }
    public static void SetFriendInvate(bool state)
    {
        friendInvate = state ? 1 : 0;
    }
    public static void SetFriendProfile(bool state)
    {
        friendProfile = state ? 1 : 0;
    }
    public static void SetFriendBalloon(bool state)
    {
        friendBalloon = state ? 1 : 0;
    }
    public static void SetFriendPvp(bool state)
    {
        friendPvp = state ? 1 : 0;
    }
    public static void SetFriendRematch(bool state)
    {
        RematchInvite = state ? 1 : 0;
    }
    public static void SetFriendTeam(bool state)
    {
        TeamInvite = state ? 1 : 0;
    }
    public static void SetsleepOn(bool state)
    {
        sleepOn = state ? 1 : 0;
    }
    /// <summary>
    /// Sets the Android window brightness to 0.2 when sleep mode is on and to -1 otherwise, which
    /// on Android means no override of the system brightness. The change is posted through
    /// runOnUiThread so the window attributes are updated on the activity's UI thread. This goes
    /// through Android Java interop.
    /// </summary>
    public static void ApplySleepMode(bool state)
    {
        float AttributesValue = 0;
        AttributesValue = state ? 0.2f : -1.0f;
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {

            AndroidJavaObject window = currentActivity.Call<AndroidJavaObject>("getWindow");
            AndroidJavaObject attributes = window.Call<AndroidJavaObject>("getAttributes");
            attributes.Set("screenBrightness", AttributesValue);
            window.Call("setAttributes", attributes);
        }));
    }

    /// <summary>
    /// 0 maps to FitAspectRatio and 1 to Fill; both the app UI scale mode and the NGUI camera
    /// scaling are updated, so the two stay in the same mode.
    /// </summary>
    public static void Setratio(bool state)
    {
        ratio = state ? 1 : 0;
        switch (ratio)
        {
            case 0:
                SingletonGO<AppMGR>.Instance.SetUIScaleMode(AppMGR.UIScaleMode.FitAspectRatio);
                CameraScaleByNGUI.Refresh(AppMGR.UIScaleMode.FitAspectRatio);
                break;
            case 1:
                SingletonGO<AppMGR>.Instance.SetUIScaleMode(AppMGR.UIScaleMode.Fill);
                CameraScaleByNGUI.Refresh(AppMGR.UIScaleMode.Fill);
                break;
        }
    }
    public static void ToggleBackgroundVolume()
    {
        SetBackgroundVolume(BackgroundVolume > 0 ? true : false);
    }

    public static void ToggleFXVoiceVolume()
    {
        SetFXVoiceVolume(FXVoiceVolume > 0 ? true : false);
    }

    public static void ToggleVibrate()
    {
        SetVibrate(Vibrate > 0 ? true : false);
    }

    public static void ToggleIngameEffect()
    {
        SetIngameEffect(IngameEffect > 0 ? true : false);
    }

    public static void ToggleDiceCriticalTip()
    {
        SetDiceCriticalTip(ShowDiceCri > 0 ? true : false);
    }

    public static void TogglePush()
    {
        SetPush(Push > 0 ? true : false);
    }

    public static void ToggleNightPush()
    {
        SetNightPush(NightPush > 0 ? true : false);
    }

    public static void ToggleZoom()
    {
        SetZoom(Zoom > 0 ? true : false);
    }
    public static void ToggleFriendInvate()
    {
        SetFriendInvate(friendInvate > 0 ? true : false);
    }
    public static void ToggleFriendProfile()
    {
        SetFriendProfile(friendProfile > 0 ? true : false);
    }
    public static void ToggleFriendBalloon()
    {
        SetFriendBalloon(friendBalloon > 0 ? true : false);
    }
    public static void ToggleFriendPvp()
    {
        SetFriendPvp(friendPvp > 0 ? true : false);
    }
    public static void ToggleFriendRematch()
    {
        SetFriendRematch(RematchInvite > 0 ? true : false);
    }

    public static void ToggleFriendTeam()
    {
        SetFriendTeam(TeamInvite > 0 ? true : false);
    }
    public static void TogglesleepOn()
    {
        SetsleepOn(sleepOn > 0 ? true : false);
    }
    public static void Toggleratio()
    {
        Setratio(ratio > 0 ? true : false);
    }



    /// <summary>
    /// Camera rects are fitted to the safe area first, then the stored resolution option is turned
    /// into a size and applied full screen.
    /// </summary>
    public static void ApplyResolution()
    {
        AdjustAllCameraRenderSpaceToSafeArea();

        int width = 0;
        int height = 0;
        GetResolution(Resolution, out width, out height);
        Screen.SetResolution(width, height, true, TargetFrameRate);

        Debug.Log(string.Format("Config.ApplyResolution() : width = {0}, height = {1}", width, height));
    }

    /// <summary>
    /// Option 1 gives 30 fps, 2 gives 45, 3 gives 60, and any other value gives 30.
    /// </summary>
    public static void ApplyTargetFrameRate()
    {
        int frameRate = GetFrameRate(TargetFrameRate);
        Application.targetFrameRate = frameRate;
      
        Debug.Log(string.Format("Config.ApplyTargetFrameRate() : frameRate = {0}", frameRate));
    }

    /// <summary>
    /// targetFrameRate is first set to 30 and then replaced by ApplyTargetFrameRate from the stored
    /// option; a sleepTimeout of -1 stops the screen from dimming.
    /// </summary>
    public static void DefaultSettings()
    {
        ScreenWidth = (int)Screen.safeArea.width;
        ScreenHeight = (int) Screen.safeArea.height;

        Application.targetFrameRate = 30;
        Screen.sleepTimeout = -1;

        ApplyResolution();
        ApplyTargetFrameRate();
    }

    /// <summary>
    /// Zoom, IngameEffect, ShowDiceCri, Push, NightPush and the friend, invite and sleep options
    /// live on the account's game settings; reading any of them through
    /// SingletonGO&lt;UserAccount&gt; finds or creates that component.
    /// </summary>
    public static int Zoom
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.zoom;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.zoom = value;
        }
    }

    public static int BackgroundVolume
    {
        get
        {
            return PlayerPrefs.GetInt(Key.BackgroundVolume, 1);
        }

        set
        {
            PlayerPrefs.SetInt(Key.BackgroundVolume, value);
        }
    }

    /// <summary>
    /// In the editor the value comes from PlayerPrefs as a whole number; on devices it comes from
    /// the account's game settings. The setter always updates the account setting and, in the
    /// editor, also writes PlayerPrefs with the value truncated to an int.
    /// </summary>
    public static float FXVoiceVolume
    {
        get
        {
            if (Application.isEditor)
                return PlayerPrefs.GetInt(Key.FXVolume, 1);
            else
                return SingletonGO<UserAccount>.Instance.UserGameSetting.FXVoice;
        }
        set
        {
            if (Application.isEditor)
                PlayerPrefs.SetInt(Key.FXVolume, (int)value);

            SingletonGO<UserAccount>.Instance.UserGameSetting.FXVoice = value;
        }
    }

    public static int Vibrate
    {
        get
        {
            return PlayerPrefs.GetInt(Key.Vibrate, 0);
        }

        set
        {
            PlayerPrefs.SetInt(Key.Vibrate, value);
        }
    }

    /// <summary>
    /// Vibrates the device once when Vibrate is 1; 0 or any other value does nothing.
    /// </summary>
    public static void GetVibrate()
    {
        switch(Vibrate)
        {
            case 0:
                break;
            case 1:
                Handheld.Vibrate();
                break;
        }  
    }
    public static int IngameEffect
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.ingameeffect;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.ingameeffect = value;
        }
    }

    public static int ShowDiceCri
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.showDiceCri;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.showDiceCri = value;
        }
    }

    public static int Push
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.push;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.push = value;
        }
    }
    public static int NightPush
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.nightPush;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.nightPush = value;
        }
    }

    public static int friendInvate
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.friendInvate;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.friendInvate = value;
        }
    }

    public static int friendProfile
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.friendProfile;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.friendProfile = value;
        }
    }

    public static int friendBalloon
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.friendBalloon;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.friendBalloon = value;
        }
    }

    public static int friendPvp
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.friendPvp;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.friendPvp = value;
        }
    }

    public static int RematchInvite
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.rematchInvite;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.rematchInvite = value;
        }
    }

    public static int TeamInvite
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.teamInvite;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.teamInvite = value;
        }
    }

    public static int sleepOn
    {
        get
        {
            return SingletonGO<UserAccount>.Instance.UserGameSetting.sleepOn;
        }

        set
        {
            SingletonGO<UserAccount>.Instance.UserGameSetting.sleepOn = value;
        }
    }

    /// <summary>
    /// These helpers turn stored ints into bools, treating any value above 0 as on.
    /// </summary>
    public static bool GetIsZoom()
    {
        return Zoom > 0 ? true : false;
    }
    public static bool GetSleepOn()
    {
        return sleepOn > 0 ? true : false;
    }
    public static bool GetIsPush()
    {
        return Push > 0 ? true : false;
    }
    public static bool GetIsFriendInvate()
    {
        return friendInvate > 0 ? true : false;
    }

    public static bool GetIsFriendProfile()
    {
        return friendProfile > 0 ? true : false;
    }
    public static bool GetIsFriendBalloon()
    {
        return friendBalloon > 0 ? true : false;
    }
    public static bool GetIsFriendPvp()
    {
        return friendPvp > 0 ? true : false;
    }

    /// <summary>
    /// Starts from the safe-area size, which is kept when the option is not 1 to 3; options 1, 2
    /// and 3 give 960x540, 1280x720 and 1920x1080, so the default option 2 yields 1280x720.
    /// </summary>
    private static void GetResolution(int optionNumber, out int width, out int height)
    {
        width = (int)Screen.safeArea.width;
        height = (int)Screen.safeArea.height;
        switch (optionNumber)
        {
            case 1:
                width = 960;
                height = 540;
                break;
            case 2:
                width = 1280;
                height = 720;
                break;
            case 3:
                width = 1920;
                height = 1080;
                break;
        }
    }
    private static int GetFrameRate(int optionNumber)
    {
        int frameRate = 30;
        switch (optionNumber)
        {
            case 1:
                frameRate = 30;
                break;
            case 2:
                frameRate = 45;
                break;
            case 3:
                frameRate = 60;
                break;
        }

        return frameRate;
    }
}
