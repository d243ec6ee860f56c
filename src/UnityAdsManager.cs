/*
 * Wraps the Unity Ads API as a singleton. On wake it picks a game id by service region,
 * initializes the ads service and logs the plugin version. Readiness and placement state are read
 * straight from Advertisement and translated into this class's own enums, so callers need not
 * reference the library types. Show stores one result callback and starts the ad; HandleShowResult
 * then maps the library result, calls that callback once and clears it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Text;
using UnityHelper;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Unity내 광고 서비스 담당 Class
/// @note https://unity3d.com/kr/services/ads
/// </summary>
public sealed class UnityAdsManager : MonoSingleton<UnityAdsManager>
{
	private const string AndroidGameId_Global = "YOUR_ANDROID_GAME_ID_GLOBAL";
	private const string iOSGameId_Global = "YOUR_IOS_GAME_ID_GLOBAL";
	private const string AndroidGameId_TH = "YOUR_ANDROID_GAME_ID_TH";
	private const string iOSGameId_TH = "YOUR_IOS_GAME_ID_TH";

	private string AndroidGameId;
	private string iOSGameId;

	protected override void OnAwake()
	{
		// Thailand gets its own id pair and every other service target uses the global pair. The
		// ids must be set before Initialize below, which reads AndroidGameId.
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
		{
			AndroidGameId = AndroidGameId_TH;
			iOSGameId = iOSGameId_TH;
		}
		else
		{
			AndroidGameId = AndroidGameId_Global;
			iOSGameId = iOSGameId_Global;
		}
		Initialize();

		// 버전을보여준다!
		ShowVersion();
	}

	public bool IsInitialized
	{
		get
		{
			// Reports false on platforms the ads service does not support, so there Initialize
			// calls Advertisement.Initialize again on every invocation.
			return Advertisement.isSupported && Advertisement.isInitialized;
		}
}
	/// <summary>
	/// 초기화
	/// </summary>
	public void Initialize()
	{
		if (IsInitialized == false)
		{
			// The Android id is the one passed here, and GameId returns the same value.
			Advertisement.Initialize (AndroidGameId);
		}
	}

	/// <summary>
	/// 광고가 보여지고 있는 중인가!?
	/// </summary>
	public bool IsShowing
	{
		get
		{
			return Advertisement.isShowing;
		}
	}

	#region Is Ready
	/// <summary>
	/// 준비 됐어!?
	/// </summary>
	/// <returns>준비 됐어!? 흠</returns>
	public bool IsReady()
	{
		return Advertisement.IsReady();
	}

	public bool IsReady(string placementId)
	{
		return Advertisement.IsReady(placementId);
	}

	public PlacementState GetPlacementState(string placementId)
	{
		// Starts at NotAvailable, so any library state not listed in the switch is reported as
		// NotAvailable.
		PlacementState retValue = PlacementState.NotAvailable;

		switch(Advertisement.GetPlacementState (placementId))
		{
		case UnityEngine.Advertisements.PlacementState.Ready:
			retValue = PlacementState.Ready;
			break;

		case UnityEngine.Advertisements.PlacementState.NotAvailable:
			retValue = PlacementState.NotAvailable;
			break;

		case UnityEngine.Advertisements.PlacementState.Disabled:
			retValue = PlacementState.Disabled;
			break;

		case UnityEngine.Advertisements.PlacementState.Waiting:
			retValue = PlacementState.Waiting;
			break;

		case UnityEngine.Advertisements.PlacementState.NoFill:
			retValue = PlacementState.NoFill;
			break;
		}

		return retValue;
	}

	/// <summary>
	/// Same mapping as the overload above, applied to the default placement.
	/// </summary>
	public PlacementState GetPlacementState()
	{
		PlacementState retValue = PlacementState.NotAvailable;

		switch(Advertisement.GetPlacementState ())
		{
		case UnityEngine.Advertisements.PlacementState.Ready:
			retValue = PlacementState.Ready;
			break;

		case UnityEngine.Advertisements.PlacementState.NotAvailable:
			retValue = PlacementState.NotAvailable;
			break;

		case UnityEngine.Advertisements.PlacementState.Disabled:
			retValue = PlacementState.Disabled;
			break;

		case UnityEngine.Advertisements.PlacementState.Waiting:
			retValue = PlacementState.Waiting;
			break;

		case UnityEngine.Advertisements.PlacementState.NoFill:
			retValue = PlacementState.NoFill;
			break;
		}

		return retValue;
	}

	public enum PlacementState
	{
		/// <summary> Placement is ready to be shown. </summary>
		Ready,
		/// <summary> Placement is not available. </summary>
		NotAvailable,
		/// <summary> Placement has been disabled. </summary>
		Disabled,
		/// <summary> Placement is being loaded from cache. </summary>
		Waiting,
		/// <summary> No fill was received for the placement. </summary>
		NoFill
	}
	#endregion														// Is Ready

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		// Produces three lines for logging, for example "Initialized : True", "Supported : True",
		// "Showing : False".
		sb = sb.AppendFormat("Initialized : {0}", Advertisement.isInitialized);
		sb = sb.AppendLine();
		sb = sb.AppendFormat("Supported : {0}", Advertisement.isSupported);
		sb = sb.AppendLine();
		sb = sb.AppendFormat("Showing : {0}", Advertisement.isShowing);

		return sb.ToString();
	}
	#region Show
	public enum ShowResult
	{
		/// <summary> The ad failed to be shown. </summary>
		Failed,
		/// <summary> The player skipped the ad.</summary>
		Skipped,
		/// <summary> The ad was successfully shown.</summary>
		Finished
	}

	/// <summary>
	/// Holds only the latest callback. A second Show before the first result arrives replaces it,
	/// so the earlier caller is never called back.
	/// </summary>
	UnityAction<ShowResult> showResultCallback;
	public string GameId { get { return AndroidGameId; } }

	/// Callback(ShowResult a)
	public void Show(UnityAction<ShowResult> showResultCallback = null)
	{
		// When no ad is ready the method returns without calling the callback, so callers cannot
		// rely on getting a result for every Show.
		if (false == IsReady())
			return;

		this.showResultCallback = showResultCallback;
		
		Advertisement.Show (new ShowOptions { resultCallback = HandleShowResult });
	}

	public void Show(string placementId, UnityAction<ShowResult> showResultCallback)
	{
		if (IsReady(placementId) == false)
		{
			return;
		}

		this.showResultCallback = showResultCallback;
		
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = this.HandleShowResult;
		Advertisement.Show (placementId, showOptions);
	}

	private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
	{
		if(showResultCallback == null)	// callback 없으면 바로 넘어간다.
			return;
		// Failed is the default, so a library result not listed below is reported as a failure.
		ShowResult showResult = ShowResult.Failed;
		switch (result)
		{
		case UnityEngine.Advertisements.ShowResult.Failed:
			showResult = ShowResult.Failed;
			break;

		case UnityEngine.Advertisements.ShowResult.Skipped:
			showResult = ShowResult.Skipped;
			break;

		case UnityEngine.Advertisements.ShowResult.Finished:
			showResult = ShowResult.Finished;
			break;
		}
		showResultCallback(showResult);
		// Cleared after the call so that a later result without a new Show reaches no one.
		showResultCallback = null;
	}
	#endregion

	private void ShowVersion()
	{
		Debug.Log("Unity Ads Version : " + Advertisement.version);
	}
}
