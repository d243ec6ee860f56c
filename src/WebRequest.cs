/*
 * Wraps each game-server call as a static method: a method with a body builds a fresh string-keyed
 * form from its arguments and hands it to the shared NetworkMGR singleton, along with a callback
 * taking WebResponse.ResponseData. The endpoint is named either by a NetworkCommon.NetEvent code
 * cast to int or by a literal path string. Plain wrappers pass the caller's callback straight
 * through. The others wrap it in a lambda that, on response.Success, reports to AnalyticsManager
 * or IGAWorksManager, plays sounds or sets TutorialManager state, and then calls the caller.
 * Several arguments never enter the form and exist only for that reporting, and index lists go out
 * as LitJson-encoded JSON array strings.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using dalmeTra.BlueMarbleM.Client;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 서버와 통신할 함수들 정의
/// </summary>
public abstract class WebRequest
{
    //Common Server API===============================
    public static void GuideWebLink(UnityAction<WebResponse.ResponseData> callback)
    {
        // The form stays empty; the GuideWebLink event code alone identifies the request, and the
        // caller's callback gets the raw reply.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.GuideWebLink, form, callback);
    }


    /// <summary>
    /// Empty form under the LobbyEvent code; nothing is done with the reply here before the caller
    /// sees it.
    /// </summary>
    public static void LobbyEvent(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.LobbyEvent, form, callback);
    }
    /// <summary>
    /// Only productIdx goes into the form, as an int under the PaymentStart code, and the reply is
    /// handed to the caller unchanged.
    /// </summary>
    public static void PaymentStart(int productIdx, int saleType, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("productIdx", productIdx);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.PaymentStart, form, callback);
    }

    /// <summary>
    /// Sends the payment index with the store receipt and its signature. The Product argument is
    /// not sent; it is used only for the analytics and IGAWorks reports made after a successful
    /// reply.
    /// </summary>
    public static void PaymentComplete(int paymentIdx, string receipt, string signature, Product product,
        UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("paymentIdx", paymentIdx);
        form.Add("receipt", receipt);
        form.Add("signature", signature);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.PaymentComplete, form,
            (response) =>
            {
                // Reporting happens only when the server accepts the payment; a failed reply skips
                // it but still reaches the caller below.
                if (response.Success)
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ShopBuyProduct(product);
					// The payment index and the product index are both turned into decimal strings
					// for IGAWorks, so product 1205 is reported with id "1205".
					string paymentId = paymentIdx.ToString();
					string currencyId = product.ProductIdx.ToString();
					// The display name comes from the item InAppPurchaseManager holds as
					// CurrentShopItem, not from the product argument, so that item must be set by
					// the time this reply arrives.
					string currencyStr = SingletonGO<StrMGR>.Instance.GetString(UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.CurrentShopItem.Product_Stridx);

					// The IGAWorks purchase report runs only on iPhone and Android players. The
					// editor and other platforms skip it, though ShopBuyProduct above is still
					// logged for them.
					if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
					{
						// Starts at 0.0 and is overwritten by whichever of the two mobile branches
						// below applies.
						double currencyPrice = 0.0d;
						if(Application.platform == RuntimePlatform.IPhonePlayer)
						{
							// On iOS the price is looked up from the store, using the product code
							// that TableMGR maps to this ProductIdx.
							string productId = SingletonGO<TableMGR>.Instance.GetShopProductCode(product.ProductIdx);
							currencyPrice = UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.GetPrice(productId);
						}
						else if (Application.platform == RuntimePlatform.Android)
						{
							// On Android the product's FinalItemCnt is put in the price slot,
							// widened to double.
							currencyPrice = product.FinalItemCnt;
						}
						
						// Each completed payment is reported as exactly one unit.
						int currencyCount = 1;

						UnityHelper.MonoSingleton<IGAWorksManager>.Instance.Purchase(paymentId, currencyId, currencyStr, currencyPrice, currencyCount);
					}
                }
                
                // Runs on success and failure alike, after any reporting above has finished.
                callback(response);
            });
    }

    /// <summary>
    /// Sends menuId as an int under the NaverPostedArticle code and forwards the reply untouched.
    /// </summary>
    public static void NaverPostedArticle(int menuId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("menuId", menuId);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.NaverPostedArticle, form, callback);
    }
    
    /// <summary>
    /// Sends the given token string as the 'token' field under the SetFirebaseToken code; an empty
    /// or null token is passed along as is.
    /// </summary>
    public static void SetFirebaseToken(string token, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("token", token);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.SetFirebaseToken, form, callback);
    }

    /// <summary>
    /// 리소스 다운로드 정보 요청
    /// </summary>
    /// <param name="callback"></param>
    public static void GetResourceLast(UnityAction<WebResponse.ResponseData> callback)
    {
        // ResVer is read from AppSettings when the call is made, so updating LastResourceVersion
        // beforehand changes what this request sends.
        var form = new Dictionary<string, object>();
        form.Add("ResVer", AppSettings.Instance.LastResourceVersion);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.Resource, form, callback);
    }

    /// <summary>
    /// 네이버 카페 첫 가입 이벤트
    /// </summary>
    /// <param name="callback"></param>
    public static void NaverCafeJoined(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form under the NaverCafeJoined code; the reply goes straight to the caller.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.NaverCafeJoined, form, callback);
    }

    /// <summary>
    /// 튜토리얼 시작
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    public static void TutorialStart(int tutorial, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sends the tutorial number under the key 'Tutorial' and passes the reply through without
        // touching TutorialManager, unlike TutorialEnd.
        Dictionary<string, object> form = new Dictionary<string, object>();
        form.Add("Tutorial", tutorial);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.TutorialStart, form, callback);
    }

    /// <summary>
    /// 튜토리얼 종료
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    public static void TutorialEnd(int tutorial, UnityAction<WebResponse.ResponseData> callback)
    {
        // Same 'Tutorial' field as TutorialStart. This one also handles the reply before the
        // caller sees it.
        Dictionary<string, object> form = new Dictionary<string, object>();
        form.Add("Tutorial", tutorial);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.TutorialEnd, form, (response) => {
            if(response.Success)
            {
                // The finished tutorial is reported to analytics before the next tutorial is read
                // from the reply.
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.TutorialComplete(tutorial);
                
                // nextTutorial is optional; without the key, NextTutorial keeps whatever value it
                // had. When present, its int is cast straight to TutorialType with no range check,
                // so 3 becomes the member whose value is 3.
                if(response.ContainsKey("nextTutorial"))
                {
                    UnityHelper.MonoSingleton<TutorialManager>.Instance.NextTutorial = (TutorialManager.TutorialType)response.GetValue<int>("nextTutorial");
                }
            }

			// Called whether or not the tutorial end was accepted.
			callback(response);
        });
    }

    /// <summary>
    /// 공지 정보 요청
    /// </summary>
    /// <param name="callback"></param>
    public static void Notice(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form under the Notice code; the notice data is read by the caller from the reply.
        Dictionary<string, object> form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.Notice, form, callback);
    }

    /// <summary>
    /// ResourceJson 버전 확인
    /// </summary>
    /// <param name="callback"></param>
    public static void ResourceJson(UnityAction<WebResponse.ResponseData> callback)
    {
        Dictionary<string, object> form = new Dictionary<string, object>();

        // Empty form under the ResourceJson code; the version comparison, if any, happens in the
        // caller with the reply.
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.ResourceJson, form, callback);
    }

    /// <summary>
    /// Local Push 설정을 위한 시간정보 설정용
    /// </summary>
    public static void Pooling(UnityAction<WebResponse.ResponseData> callback)
    {
    }

    /// <summary>
    /// 로그인
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    public static void Login(NetworkCommon.AccountType loginType, string loginId, string password, UnityAction<WebResponse.ResponseData> callback)
    {
        // LoginTry is logged before the request is handed to NetworkMGR, so each attempt counts
        // even when the login is later rejected.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.LoginTry();
        var form = new Dictionary<string, object>();
        // The account type enum is cast so the form carries its numeric value rather than its
        // name.
        form.Add("loginType", (int)loginType);
        form.Add("loginId", loginId);
        form.Add("passwd", password);
        // The country code is taken from ComUtils at call time and sent with every login.
        form.Add("nation", ComUtils.GetCountryCode());
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.Login, form, (response) =>
        {
            // LoginResult gets the success flag on both outcomes, and then the caller receives the
            // response.
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.LoginResult(response.Success);
            callback(response);
        });
    }

    public static void ServerList(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form under the ServerList code; the reply is forwarded unchanged.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.ServerList, form, callback);
    }

    /// <summary>
    /// 회원가입
    /// </summary>
    /// <param name="loginType">회원가입 방식 - 구글/페북/그냥</param>
    /// <param name="loginId"></param>
    /// <param name="password"></param>
    /// <param name="nickName"></param>
    /// <param name="callback"></param>
    public static void Register(NetworkCommon.AccountType loginType, string loginId, string password, string nickName, string nightPushTime, UnityAction<WebResponse.ResponseData> callback)
    {
        // Builds the same loginType, loginId, passwd and nation fields as Login, plus nickname and
        // nightPushTime.
        var form = new Dictionary<string, object>();
        form.Add("loginType", (int)loginType);
        form.Add("loginId", loginId);
        form.Add("passwd", password);
        form.Add("nickname", nickName);
        form.Add("nightPushTime", nightPushTime);
        form.Add("nation", ComUtils.GetCountryCode());
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.Register, form, (response) =>
        {
            // The registration outcome is reported through LoginResult, the same call Login uses,
            // but no LoginTry is logged first.
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.LoginResult(response.Success);
            callback(response);
        });
    }

    /// <summary>
    /// 탈퇴
    /// </summary>
    /// <param name="loginType"></param>
    /// <param name="loginId"></param>
    /// <param name="callback"></param>
    public static void MemberLeave(NetworkCommon.AccountType loginType, string loginId, UnityAction<WebResponse.ResponseData> callback)
    {
        // Addressed by the '/user/exit' path rather than a NetEvent code; loginType is sent as its
        // int value together with loginId.
        var form = new Dictionary<string, object>();
        form.Add("loginType", (int)loginType);
        form.Add("loginId", loginId);
        SingletonGO<NetworkMGR>.Instance.Request("/user/exit", form, callback);
    }

    /// <summary>
    /// 사용자 정보 가져오기
    /// </summary>
    /// <param name="callback"></param>
    public static void UserInfo(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form under the UserInfo code; the user data comes back in the reply for the caller
        // to read.
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.UserInfo, form, callback);
    }

    /// <summary>
    /// 보유 아이템 정보
    /// </summary>
    /// <param name="callback"></param>
    public static void InventoryList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/inventory/list'; the item list is taken from the reply by the caller.
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/list", form, callback);
    }

    /// <summary>
    /// 유저 오파츠함 확장
    /// </summary>
    /// <param name="callback"></param>
    public static void OopartInventoryPlus(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/inventory/expandopart'; the client sends nothing about the size of the
        // expansion.
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/expandopart", form, callback);
    }

    /// <summary>
    /// 유저 캐릭터함 확장
    /// </summary>
    /// <param name="callback"></param>
    public static void CharInventoryPlus(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Same pattern as the oopart expansion, but posts to '/inventory/expandchar'.
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/expandchar", form, callback);
    }

	/// <summary>
	/// The selected character id is converted with ToString and sent under 'selIdx', so 12 goes out
	/// as "12".
	/// </summary>
	public static void DeckInitialize(int SelCharId, UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		form.Add("selIdx", SelCharId.ToString());
		SingletonGO<NetworkMGR>.Instance.Request("/deck/Initialize", form, callback);
	}
	/// <summary>
	/// 보유 캐릭터 리스트
	/// </summary>
	/// <param name="callback"></param>
	public static void UserCharacterList(int deckIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Unlike the other owned-item lists, this one is tied to a deck: DeckIdx is sent as a
        // string, so deck 2 goes out as "2".
        form.Add("DeckIdx", deckIdx.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/char/list", form, callback);
    }

	/// <summary>
	/// 보유 오파츠 리스트
	/// </summary>
	/// <param name="callback"></param>
	public static void UserOpartsList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/opart/list'; the reply goes to the caller untouched.
        SingletonGO<NetworkMGR>.Instance.Request("/opart/list", form, callback);
    }

    /// <summary>
    /// 보유 히어로 리스트
    /// </summary>
    /// <param name="callback"></param>
    public static void UserHeroList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/hero/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/hero/list", form, callback);
    }

    /// <summary>
    /// 보유 주사위 정보
    /// </summary>
    /// <param name="callback"></param>
    public static void UserDiceList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/dice/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/dice/list", form, callback);
    }

    /// <summary>
    /// PVP 테스트용 정보
    /// </summary>
    /// <param name="callback"></param>
    public static void PVPInfoList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/battle/pvpstartinfo'.
        SingletonGO<NetworkMGR>.Instance.Request("/battle/pvpstartinfo", form, callback);
    }
    /// <summary>
    /// PVP 테스트용 정보
    /// </summary>
    /// <param name="callback"></param>
    public static void PVPCurrentMap(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // It shares its summary with PVPInfoList but requests '/battle/currentMap' instead.
        SingletonGO<NetworkMGR>.Instance.Request("/battle/currentMap", form, callback);
    }

    /// <summary>
    /// 보유 스테이지 리스트
    /// </summary>
    /// <param name="callback"></param>
    public static void UserStageList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/stage/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/stage/list", form, callback);
    }

    /// <summary>
    /// 스테이지 시작
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    public static void StoryStageStart(int chapter, int stage, int starCount, UnityAction<WebResponse.ResponseData> callback)
    {
        // Only the stage index is sent, as a string. chapter and starCount never reach the server;
        // they feed only the analytics calls below.
        var form = new Dictionary<string, object>();
        form.Add("stageIdx", stage.ToString());
        // This uses the StageStart event code, while the matching StoryStageEnd posts to the
        // '/stage/end' path.
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.StageStart, form, (response)=> {

            // Here the caller's callback runs first, before the analytics, and it runs on both
            // success and failure.
            callback(response);

            if(response.Success)
            {
                // Chapter and stage are cut to their last two decimal digits, so chapter 203 and
                // stage 2015 are reported as 3 and 15.
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryPlayBegin(chapter % 100, stage % 100, starCount);
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryPlay();
            }
        });
    }

    /// <summary>
    /// 스테이지 종료
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stageId"></param>
    /// <param name="clear"></param>
    /// <param name="turn"></param>
    /// <param name="callback"></param>
    public static void StoryStageEnd(bool isGiveUp, int chapter, int stage, int clear, int turn, int starCount, int clearCondition, UnityAction<WebResponse.ResponseData> callback)
    {
        // stageIdx, clear and turn are sent as strings. isGiveUp, chapter, starCount and
        // clearCondition stay on the client and only decide what analytics records.
        var form = new Dictionary<string, object>();
        form.Add("stageIdx", stage.ToString());
        form.Add("clear", clear.ToString());
        form.Add("turn", turn.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/stage/end", form, (response) =>
        {
            if(response.Success)
            {
                // A given-up stage is not reported to analytics, even when the server accepted the
                // end request.
                if(isGiveUp == false)
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryResult();

                    // clear is read as a flag: 1 reports a clear, and any other value, such as 0
                    // or 2, reports a failure. Chapter and stage are cut to two digits, as in
                    // StoryStageStart.
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryPlayResult(chapter % 100, stage % 100, clear == 1 ? true : false, clearCondition, turn, starCount);
                }
            }

            // Called last, after any reporting, whatever the reply's outcome.
            callback(response);
        });
    }

    /// <summary>
    /// Sends the deck index as a string to '/deck/use'; the reply is forwarded untouched.
    /// </summary>
    public static void UserDeckUse(int deckIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("DeckIdx", deckIdx.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/deck/use", form, callback);
    }



    public static void UserAdventureList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/adventure/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/adventure/list", form, callback);
    }

    public static void ResetAdventureGoldBar(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/adventure/resetgoldbar'; the form names no step, unlike ReceiveGoldBar.
        SingletonGO<NetworkMGR>.Instance.Request("/adventure/resetgoldbar", form, callback);
    }

    /// <summary>
    /// The step number is converted to a string and sent as 'step' to '/adventure/receivegoldbar'.
    /// </summary>
    public static void ReceiveGoldBar(int step, UnityAction<WebResponse.ResponseData> callback)
    {
        Dictionary<string, object> form = new Dictionary<string, object>();
        form.Add("step", step.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/adventure/receivegoldbar", form, callback);
    }



    public static void UserAdventureDetail(int adventureType, UnityAction<WebResponse.ResponseData> callback)
    {
        // AdventureType is sent as a string. The same int is logged as EnterAdventureType only
        // after a successful reply, and then the caller is invoked.
        var form = new Dictionary<string, object>();
        form.Add("AdventureType", adventureType.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/adventure/detail", form, (response) => 
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterAdventureType(adventureType);
            }

            callback(response); 
        });
    }

    /// <summary>
    /// DiceResIdx and BuyItemIdx (taken from GoodsIdx) go to the server as strings. diceIndex is
    /// passed, together with GoodsIdx, only to the BuyDice analytics call after a successful reply.
    /// </summary>
    public static void UserDiceBuy(int diceResIdx, int GoodsIdx, int diceIndex, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("DiceResIdx", diceResIdx.ToString());
        form.Add("BuyItemIdx", GoodsIdx.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/dice/buy", form, (response) =>
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.BuyDice(diceIndex, GoodsIdx);
            }

            callback(response);
        });
    }

    public static void UserDeckList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/deck/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/deck/list", form, callback);
    }

    /// <summary>
    /// Sends the owned dice index as a string to '/dice/use'.
    /// </summary>
    public static void UserDiceUse(int userDiceIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserDiceIdx", userDiceIdx.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/dice/use", form, callback);
    }

    /// <summary>
    /// Posts to the same '/stage/end' path as StoryStageEnd but with its own field set, all
    /// converted to strings, and it does no analytics. capital is a long, so values above the int
    /// range still format in full.
    /// </summary>
    public static void StageEnd(int chapter, int stageId, int clear, int clearType, long capital, int turn, int landCnt, int landmarkCnt, int rank, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("chapter", chapter.ToString());
        form.Add("stageId", stageId.ToString());
        form.Add("clear", clear.ToString());
        form.Add("clearType", clearType.ToString());
        form.Add("capital", capital.ToString());
        form.Add("turn", turn.ToString());
        form.Add("landCnt", landCnt.ToString());
        form.Add("landmarkCnt", landmarkCnt.ToString());
        form.Add("rank", rank.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/stage/end", form, callback);
    }

    /// <summary>
    /// 스테이지 시작시, 게임상에서 사용될 아이템등록
    /// </summary>
    /// <param name="startItems"></param>
    /// <param name="callback"></param>
    public static void UseStartItem(List<int> startItems, bool isReconnect, UnityAction<WebResponse.ResponseData> callback)
    {
        // The item id list becomes a JSON array string through LitJson, so {3, 7} is sent as
        // "[3,7]" and an empty list as "[]". A null list throws at ToArray before any request is
        // made.
        string str = JsonMapper.ToJson(startItems.ToArray());
        var form = new Dictionary<string, object>();

        form.Add("startItems", str);
        // The reconnect flag is sent as the string "1" or "0", not as a bool.
        form.Add("Reconnect", isReconnect ? "1" : "0");
        SingletonGO<NetworkMGR>.Instance.Request("/battle/useitem", form, callback);
    }

    public static void AbleStartItem(List<int> startItems, UnityAction<WebResponse.ResponseData> callback)
    {
        // Uses the same JSON array encoding as UseStartItem, but sends no Reconnect field and
        // posts to '/battle/ableitem'.
        string str = JsonMapper.ToJson(startItems.ToArray());
        var form = new Dictionary<string, object>();

        form.Add("startItems", str);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/ableitem", form, callback);
    }

    /// <summary>
    /// 게임 시작시, 이미 수락해둔 아이템의 효과 적용
    /// </summary>
    /// <param name="battleIdx"></param>
    /// <param name="callback"></param>
    public static void UseStageItem(int chapter, int stageId, int itemId, UnityAction<WebResponse.ResponseData> callback)
    {
        // All three values are converted to strings, and itemId is sent under the key 'shopEtcId'.
        var form = new Dictionary<string, object>();

        form.Add("chapter", chapter.ToString());
        form.Add("stageId", stageId.ToString());
        form.Add("shopEtcId", itemId.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/stage/usestageitem", form, callback);
    }



    /// <summary>
    /// UserCharIdx and DeckIdx go out as strings. After a successful reply, the user character
    /// index is logged with DeckEquipCharacter before the caller runs.
    /// </summary>
    public static void CharacterEquip(int userCharIndex, int deckIndex, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserCharIdx", userCharIndex.ToString());
        form.Add("DeckIdx", deckIndex.ToString());
        SingletonGO<NetworkMGR>.Instance.Request("/deck/useChar", form, (response) =>
        {
            if (response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DeckEquipCharacter(userCharIndex);
            }

            callback(response);
        });
    }

    public static void UserCharacterEnchant(int targetUserCharIdx, int grade, List<int> userCharIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // The material indices are sent as a JSON array string and the target as a plain string.
        // grade is not sent; it feeds only the IGAWorks HeroBuildUp report.
        string str = JsonMapper.ToJson(userCharIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("TargetUserCharIdx", targetUserCharIdx.ToString());
        form.Add("UserCharIdxs", str);
        SingletonGO<NetworkMGR>.Instance.Request("/char/buildup", form, (response) =>
        {
            if (response.Success)
            {
                // This report takes grade first and the target user character index second.
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.HeroBuildUp(grade, targetUserCharIdx);
            }

            callback(response);
        });
    }

    public static void UserCharacterCompose(List<int> userCharIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // Only the material list is sent; the card the compose produces is read back from the
        // reply so it can be reported.
        string str = JsonMapper.ToJson(userCharIdxs.ToArray());
        Dictionary<string, object> form = new Dictionary<string, object>();
        form.Add("UserCharIdxs", str);

        SingletonGO<NetworkMGR>.Instance.Request("/char/compose", form, (response) =>
        {
            // Needs both success and a 'chars' key. A successful reply without that key skips the
            // reporting but still reaches the caller.
            if(response.Success && response.ContainsKey("chars"))
            {
                // The cast holds only when 'chars' is a JSON object keyed by event name, which is
                // what the IsCreate check next inspects.
                IDictionary<string, JToken> chars = (IDictionary<string, JToken>)response.Value["chars"];

				// Reporting goes ahead only when IsCreate finds a create entry among those keys.
				if(WebResponse.IsCreate(chars))
				{
					// The create entry is re-parsed with LitJson, so its elements can be indexed
					// and mapped to UserCharCard.
					JsonData jsonData = JsonMapper.ToObject(chars[WebResponse.EventCreate].ToString());

					// An empty create array logs nothing. When it holds several cards, only the
					// first one, at index 0, is reported.
					if(jsonData.Count > 0)
					{
						var card = JsonMapper.ToObject<UserCharCard>(jsonData[0].ToJson()); // create 쪽만 의미가 있음.
						UnityHelper.MonoSingleton<IGAWorksManager>.Instance.HeroCompose(card.CharIdx); // card.CharIdx : 합성으로 만들어진 카드의 캐릭터번호, ex) 2011
                        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ChatacterComposeResult(userCharIdxs, card); // userCharIdxs : 합성에 사용된 유저캐릭터의 리스트.
					}
				}
            }

            callback(response);
        });
    }

    public static void UserCharacterSell(List<int> userCharIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sells all the listed user characters in one request; the indices go out as a JSON array
        // string under 'UserCharIdxs'.
        string str = JsonMapper.ToJson(userCharIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("UserCharIdxs", str);

        SingletonGO<NetworkMGR>.Instance.Request("/char/sell", form, callback);
    }

    /// <summary>
    /// These three values are added as ints, not converted to strings as the character deck calls
    /// do. On success, DeckEquipOparts logs the oopart index.
    /// </summary>
    public static void UserOpartsEquip(int userOpartIdx, int deckIdx, int OpartSlot, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserOpartIdx", userOpartIdx);
        form.Add("DeckIdx", deckIdx);
        form.Add("SlotIdx", OpartSlot);
        SingletonGO<NetworkMGR>.Instance.Request("/deck/useOpart", form, (response) =>
        {
            if (response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DeckEquipOparts(userOpartIdx);
            }

            callback(response);
        });
    }

    /// <summary>
    /// Only the deck and slot say what is removed. userOpartIdx is not sent; it is logged through
    /// DeckEquipOparts, the same call the equip path makes.
    /// </summary>
    public static void UserOpartsUnUse(int userOpartIdx, int deckIdx, int OpartSlot, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("DeckIdx", deckIdx);
        form.Add("SlotIdx", OpartSlot);
        SingletonGO<NetworkMGR>.Instance.Request("/deck/unuseOpart", form, (response) =>
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DeckEquipOparts(userOpartIdx);
            }

            callback(response);
        });
    }

    /// <summary>
    /// Uses the UserOpartsEnchant event code rather than a path. Both indices are sent as ints, and
    /// grade stays on the client for reporting.
    /// </summary>
    public static void UserOpartsEnchant(int TargetUserOpartIdx, int UserOpartIdx, int grade, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("TargetUserOpartIdx", TargetUserOpartIdx);
        form.Add("UserOpartIdx", UserOpartIdx);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.UserOpartsEnchant, form, (response) => {

            if(response.Success)
            {
                // OpartsBuildUp takes the target index first and grade second, the reverse of the
                // argument order HeroBuildUp gets.
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.OpartsBuildUp(TargetUserOpartIdx, grade);
            }

            callback(response);
        });
    }

    /// <summary>
    /// 오파츠 합성
    /// </summary>
    /// <param name="userOopartsIdxs"></param>
    /// <param name="callback"></param>
    public static void UserOpartsCompose(List<int> userOopartsIdxs, List<int> materialOpartsIndexs, UnityAction<WebResponse.ResponseData> callback)
    {
        // userOopartsIdxs is what the server receives. materialOpartsIndexs never leaves the
        // client; it is only passed to OpartsComposeResult.
        string str = JsonMapper.ToJson(userOopartsIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("UserOpartIdxs", str);
        SingletonGO<NetworkMGR>.Instance.Request("/opart/compose", form, (response) =>
        {
			// Needs both success and an 'oparts' key; otherwise the caller is simply invoked
			// below.
			if(response.Success && response.ContainsKey("oparts"))
			{
				IDictionary<string, JToken> oparts = (IDictionary<string, JToken>)response.Value["oparts"];
				// The create entry is looked up by the WebResponse.EventCreate key and re-parsed
				// with LitJson, so its elements can be mapped to Oopart.
				JsonData jsonData = JsonMapper.ToObject(oparts[WebResponse.EventCreate].ToString());

				// Only the first created oopart is reported, and only when the create array is not
				// empty.
				if(jsonData.Count > 0)
				{
					var card = JsonMapper.ToObject<Oopart>(jsonData[0].ToJson()); // create 쪽만 의미가 있음.
					UnityHelper.MonoSingleton<IGAWorksManager>.Instance.OpartsCompose(card.OpartIdx); // card.OpartIdx : 합성으로 만들어진 카드의 캐릭터번호, ex) 2011
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.OpartsComposeResult(materialOpartsIndexs, card);
				}
			}

			// Called after any reporting, on every outcome.
			callback(response);
        });
    }

    /// <summary>
    /// 오파츠 판매
    /// </summary>
    /// <param name="userOopartsIdxs"></param>
    /// <param name="callback"></param>
    public static void UserOpartsSell(List<int> userOopartsIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sells all the listed ooparts in one request, sent as a JSON array string under
        // 'UserOpartIdxs'.
        string str = JsonMapper.ToJson(userOopartsIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("UserOpartIdxs", str);

        SingletonGO<NetworkMGR>.Instance.Request("/opart/sell", form, callback);
    }

	/// <summary>
	/// Empty form to '/hero/listall', distinct from the owned-hero list at '/hero/list'.
	/// </summary>
	public static void AllHeroList(UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		SingletonGO<NetworkMGR>.Instance.Request("/hero/listall", form, callback);
	}

	/// <summary>
	/// Sends only the deck and slot. On success, userHeroIdx is logged with DeckEquipHero, the same
	/// call used when a hero is equipped.
	/// </summary>
	public static void UserHeroUnUse(int userHeroIdx, int deckIdx, int heroSlotIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("DeckIdx", deckIdx);
        form.Add("SlotIdx", heroSlotIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/deck/unuseHero", form, (response) =>
        {
			if(response.Success)
			{
				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DeckEquipHero(userHeroIdx);
			}

			callback(response);
		});
    }

    /// <summary>
    /// UserHeroIdx, DeckIdx and SlotIdx are added as ints; the hero index is logged with
    /// DeckEquipHero only after a successful reply.
    /// </summary>
    public static void UserHeroUse(int userHeroIdx, int deckIdx, int heroSlotIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserHeroIdx", userHeroIdx);
        form.Add("DeckIdx", deckIdx);
        form.Add("SlotIdx", heroSlotIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/deck/useHero", form, (response) =>
        {
            if (response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DeckEquipHero(userHeroIdx);
            }

            callback(response);
        });
    }

    /// <summary>
    /// 주사위 강화
    /// </summary>
    /// <param name="userDiceIdx"></param>
    /// <param name="callback"></param>
    public static void UserDiceBuildUp(int userDiceIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sends the owned dice index as an int under the DiceBuildUp event code.
        var form = new Dictionary<string, object>();
        form.Add("UserDiceIdx", userDiceIdx);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.DiceBuildUp, form, callback);
    }

    /// <summary>
    /// 상점 리스트
    /// </summary>
    /// <param name="category"></param>
    /// <param name="callback"></param>
    public static void ShopList(int category, UnityAction<WebResponse.ResponseData> callback)
    {
        // In the editor, the requested category is logged as a warning before anything else
        // happens.
        if (Application.isEditor)
            Debug.LogWarningFormat("ShopList ==> {0}", category);

        // Categories 2 and 1 report a shop visit to IGAWorks before the request is sent. Any other
        // category is still requested but records no visit. Visits are counted even if the request
        // later fails.
        switch(category)
        {
            case 2: // 일반상점
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.VisitShopNormal();
            break;
            case 1: // 상품상점
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.VisitShopGoods();
            break;
        }
        
        var form = new Dictionary<string, object>();
        form.Add("Category", category);

        // Category is sent as an int to '/shop/list', and the reply is forwarded untouched.
        SingletonGO<NetworkMGR>.Instance.Request("/shop/list", form, callback);
    }

    /// <summary>
    /// Same editor log, visit reporting and Category field as ShopList, but it requests
    /// '/shop/userlist'; the log text still says ShopList.
    /// </summary>
    public static void ShopUserList(int category, UnityAction<WebResponse.ResponseData> callback)
    {
        if (Application.isEditor)
            Debug.LogWarningFormat("ShopList ==> {0}", category);

        switch(category)
        {
            case 2: // 일반상점
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.VisitShopNormal();
            break;
            case 1: // 상품상점
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.VisitShopGoods();
            break;
        }
        
        var form = new Dictionary<string, object>();
        form.Add("Category", category);

        SingletonGO<NetworkMGR>.Instance.Request("/shop/userlist", form, callback); //userlist로 변경. 서버 cafe외에도 ota 동일 처리.
    }

    /// <summary>
    /// 상점구매
    /// </summary>
    /// <param name="product"></param>
    /// <param name="callback"></param>
    public static void ShopBuy(Product product, UnityAction<WebResponse.ResponseData> callback)
    {
        // Only ProductIdx is sent. The whole Product is kept for ShopBuyProduct on success, the
        // same analytics call PaymentComplete makes.
        var form = new Dictionary<string, object>();
        form.Add("ProductIdx", product.ProductIdx);

        SingletonGO<NetworkMGR>.Instance.Request("/shop/buy", form, (response) =>
        {
            if (response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ShopBuyProduct(product);
            }

            callback(response);
        });
    }

    /// <summary>
    /// The black shop product supplies both shopIdx and bProductIdx, and the product object itself
    /// goes to BlackMarketBuy after a successful reply.
    /// </summary>
    public static void ShopBlackBuy(BlackShopProduct product, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("shopIdx", product.ShopIdx);
        form.Add("bProductIdx", product.bProductIdx);

        SingletonGO<NetworkMGR>.Instance.Request("/shop/buyBlackShop", form, (response) =>
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.BlackMarketBuy(product);
            }

            callback(response);
        });
    }

    /// <summary>
    /// Sends the shop index as an int to '/shop/reloadBlackShop'.
    /// </summary>
    public static void ShopBlackRefreash(int shopIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("shopIdx", shopIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/shop/reloadBlackShop", form, callback);
    }

    /// <summary>
    /// Empty form to '/shop/Zemopenblockshop'.
    /// </summary>
    public static void ShopBlackOpenGold(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/shop/Zemopenblockshop", form, callback);
    }

    /// <summary>
    ///  기간제 아이템 구매
    /// </summary>
    /// <param name="RentalIdx"></param>
    /// <param name="RentalType"></param>
    /// <param name="product"></param>
    /// <param name="callback"></param>
    public static void ShopBuyRental(int RentalIdx, int RentalType, WebResponseShopList.RentalProducts product, UnityAction<WebResponse.ResponseData> callback)
    {
        // RentalIdx and RentalType are sent as ints. The rental product is not sent; it is used
        // only for PeriodItemBuy on success.
        var form = new Dictionary<string, object>();
        form.Add("RentalIdx", RentalIdx);
        form.Add("RentalType", RentalType);

        SingletonGO<NetworkMGR>.Instance.Request("/shop/buyRental", form, (response) =>
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.PeriodItemBuy(product);
            }

            callback(response);
        });
    }

    /// <summary>
    /// Empty form to '/shop/rewardMonthlyItems'.
    /// </summary>
    public static void RewardMonthlyItems(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/shop/rewardMonthlyItems", form, callback);
    }

    /// <summary>
    /// Empty form to '/shop/rewardMonthlyItemlist'.
    /// </summary>
    public static void RewardMonthlyItemlist(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/shop/rewardMonthlyItemlist", form, callback);
    }

    /// <summary>
    /// selectIdx is an optional parameter after the callback and defaults to 0. SelectIdx is always
    /// put in the form, even when it is 0.
    /// </summary>
    public static void MailReceive(int userMailIdx, UnityAction<WebResponse.ResponseData> callback, int selectIdx = 0)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserMailIdx", userMailIdx);
        form.Add("SelectIdx", selectIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/mail/recv", form, callback);
    }

    /// <summary>
    /// 컨텐츠 보상받기 우편을 전체 우편함 에서 자동으로 수령하도록 호출한다.
    /// </summary>
    /// <param name="callback"></param>
    public static void MailReceiveAll(int recvAllType, UnityAction<WebResponse.ResponseData> callback)
    {
        // Uses the AllMailReceive event code, and recvAllType is sent as an int.
        var form = new Dictionary<string, object>();
        form.Add("recvAllType", recvAllType);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.AllMailReceive, form, callback);
    }

	/// <summary>
	/// 각성 요청
	/// </summary>
	/// <param name="userHeroIdx"></param>
	/// <param name="callback"></param>
	public static void UserHeroBuildUp(int userHeroIdx, int heroIndex, bool heroGet, UnityAction<WebResponse.ResponseData> callback)
	{
		// Only UserHeroIdx is sent. heroIndex and heroGet decide how a successful reply is
		// reported.
		var form = new Dictionary<string, object>();
		form.Add("UserHeroIdx", userHeroIdx);

		SingletonGO<NetworkMGR>.Instance.Request("/hero/buildup", form, (response) =>
		{
			if (response.Success)
			{
                // heroGet picks the branch: true reads the updated heroes from the reply, and
                // false uses the heroIndex argument directly.
                if(heroGet)
                {
                    // This branch reads 'heros' from the reply and treats it as a JSON object
                    // keyed by event name.
                    IDictionary<string, JToken> heros = (IDictionary<string, JToken>)response.Value["heros"];
                    // Only the update entry matters here, whereas the compose paths look at the
                    // create entry.
                    if(WebResponse.IsUpdate(heros))
                    {
                        JsonData jsonData = JsonMapper.ToObject(heros[WebResponse.EventUpdate].ToString());

                        // Each updated hero is reported and gets its own sound, so two updated
                        // heroes call PlaySoundHeroGet twice.
                        for(int i = 0; i < jsonData.Count; i++)
                        {
                            CharHero hero = JsonMapper.ToObject<CharHero>(jsonData[i].ToJson());
                            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.HeroGet(hero.HeroIdx);
                            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySoundHeroGet(hero.HeroIdx);
                        }   
                    }
                }
                else
                {
                    // The sound plays first, then HeroUpgrade is logged for the same hero index.
                    UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySoundHeroGet(heroIndex);
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.HeroUpgrade(heroIndex);
                }
            }

			// Called after any sounds and reporting, whatever the reply's outcome.
			callback(response);
		});
	}

    public static void UserHeroLevelUp(int userHeroIdx, int heroLevel, UnityAction<WebResponse.ResponseData> callback)
    {
        // Only UserHeroIdx is sent; heroLevel stays on the client for the analytics call below.
        var form = new Dictionary<string, object>();
        form.Add("UserHeroIdx", userHeroIdx);

        SingletonGO<NetworkMGR>.Instance.Request("/hero/levelup", form, callback);

        // Logged right after the request is handed to NetworkMGR, outside any callback, so it is
        // recorded whether or not the level-up succeeds.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.HeroLevelup(userHeroIdx, heroLevel);
    }



    public static void AdventureStart(int adventureType, int adventureIdx, List<int> userCharIdxs, int userDiceIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        // The character indices become a JSON array string. Type, index and dice index are added
        // as ints.
        string str = JsonMapper.ToJson(userCharIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("AdventureType", adventureType);
        form.Add("AdventureIdx", adventureIdx);
        form.Add("UserCharIdxs", str);
        form.Add("UserDiceIdx", userDiceIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/adventure/start", form, (response) => 
        {
            if(response.Success)
            {
                // On success, ExploreBegin logs the adventure type and index before the caller
                // runs.
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ExploreBegin(adventureType, adventureIdx);
            }

            callback(response); 
        });
    }


    public static void IngameResultOpenBox(int boxIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sends the box index as an int under the IngameResultOpenBox event code.
        Dictionary<string, object> form = new Dictionary<string, object>();
        form.Add("BoxIdx", boxIdx);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.IngameResultOpenBox, form, callback);
    }

    public static void ChallengeList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/challenge/list", form, (response)=> {

            // The challenge totals are user properties, so they are set only from a successful
            // reply.
            if (response.Success)
            {
                // Each total is optional and handled on its own: a missing key skips only that
                // property, and the others are still set.
                if (response.ContainsKey("totalCharChallenge"))
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyChallengeTimes("CHALL_CHAR", response.GetValue<int>("totalCharChallenge"));
                }

                if (response.ContainsKey("totalOpartChallenge"))
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyChallengeTimes("CHALL_OOPARTS", response.GetValue<int>("totalOpartChallenge"));
                }
                
                if (response.ContainsKey("totalHeroChallenge"))
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyChallengeTimes("CHALL_HERO", response.GetValue<int>("totalHeroChallenge"));
                }

                if (response.ContainsKey("totalCollaboChallenge"))
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyChallengeTimes("CHALL_COLABO", response.GetValue<int>("totalCollaboChallenge"));
                }
            }

            // Called last, after the user properties are updated.
            callback(response);
        });
    }

    /// <summary>
    /// RewardType is sent as the given string; the indices and WinCnt are sent as ints.
    /// </summary>
    public static void ChallengeReward(int UserChallengeIdx, string RewardType, int WinCnt, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserChallengeIdx", UserChallengeIdx);
        form.Add("RewardType", RewardType);
        form.Add("WinCnt", WinCnt);
        SingletonGO<NetworkMGR>.Instance.Request("/challenge/reward", form, callback);
    }

    /// <summary>
    /// Sends the challenge index as an int under the ChallengeJoin event code.
    /// </summary>
    public static void ChallengeJoin(int challengeIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("ChallengeIdx", challengeIdx);

        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.ChallengeJoin, form, callback);
    }

    /// <summary>
    /// Only the two indices are sent. challengeType and winnerCount go only to EnterChallengeStart
    /// after a successful reply.
    /// </summary>
    public static void ChallengeStart(int challengeIdx, int userChallengeIdx, string challengeType, int winnerCount, int loseCount, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("ChallengeIdx", challengeIdx);
        form.Add("UserChallengeIdx", userChallengeIdx);

        SingletonGO<NetworkMGR>.Instance.Request("/challenge/start", form, (response) => {
            
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterChallengeStart(challengeType, winnerCount);
            }

            callback(response);
        });
    }

    public static void ChallengeEnd(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Both indices are read from UserAccount when the call is made, so CurrentChallengeInfo
        // must be set beforehand; the caller passes nothing identifying.
        form.Add("ChallengeIdx", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex);
        form.Add("UserChallengeIdx", SingletonGO<UserAccount>.Instance.UserChallengeIndex);
        SingletonGO<NetworkMGR>.Instance.Request("/challenge/end", form, callback);
    }

    public static void ChallengeRetry(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Reads the same UserAccount state as ChallengeEnd, and logs EnterChallengeContinue only
        // when the retry is accepted.
        form.Add("ChallengeIdx", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeIndex);
        form.Add("UserChallengeIdx", SingletonGO<UserAccount>.Instance.UserChallengeIndex);
        SingletonGO<NetworkMGR>.Instance.Request("/challenge/retry", form, (response) =>
        {
            if(response.Success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterChallengeContinue();
            }

            callback(response);
        });
    }

    /// <summary>
    /// 배틀 시작 요청
    /// </summary>
    /// <param name="challengeIdx"></param>
    /// <param name="startItems"></param>
    /// <param name="callback"></param>
    public static void BattleStart(string mode, string chapterId, int stageId, int challengeIdx, List<int> startItems, bool isReconnect, int PlayAi, UnityAction<WebResponse.ResponseData> callback = null)
    {
        var form = new Dictionary<string, object>();
        // startItems must not be null even when no items are used; an empty list is sent as "[]".
        string str = JsonMapper.ToJson(startItems.ToArray());

        // Mode and chapter go out as strings, and the stage and challenge indices and PlayAi as
        // ints.
        form.Add("GameMode", mode);
        form.Add("ChapterId", chapterId);
        form.Add("StageIdx", stageId);
        form.Add("ChallengeIdx", challengeIdx);
        form.Add("startItems", str);
        // Reconnect uses the same "1" or "0" string encoding as UseStartItem.
        form.Add("Reconnect", isReconnect ? "1" : "0");
        form.Add("PlayAi", PlayAi);
        // callback defaults to null and is handed to NetworkMGR as is.
        SingletonGO<NetworkMGR>.Instance.Request("/battle/start", form, callback);
    }

    /// <summary>
    /// 배틀 보상 요청
    /// </summary>
    /// <param name="battleIdx"></param>
    /// <param name="callback"></param>
    public static void BattleReward(int battleIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("BattleIdx", battleIdx);
        // The parameter is named respones here and in BattleEnd.
        SingletonGO<NetworkMGR>.Instance.Request("/battle/reward", form, (respones) =>
        {
            if(respones.Success)
            {
                // The arena result is reported only for a successful reply while AppMGR is in Pvp
                // mode and holds SettingInfo.
                if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp && SingletonGO<AppMGR>.Instance.SettingInfo != null)
                {
                    // The win flag comes from GameController's current IsWin, not from the reply,
                    // and the arena number comes from SettingInfo.StageNum.
                    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ArenaResult(SingletonGO<AppMGR>.Instance.SettingInfo.StageNum, GameController.Instance.IsWin);
                }
            }

            callback(respones);
        });
    }

    /// <summary>
    /// 배틀 완료 요청
    /// </summary>
    /// <param name="win"></param>
    /// <param name="callback"></param>
    public static void BattleEnd(int win, string mode, string chapterId, int challengeIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("Win", win);
        form.Add("GameMode", mode);
        form.Add("ChapterId", chapterId);
        form.Add("ChallengeIdx", challengeIdx);


        // win, mode, chapterId and challengeIdx are all that is sent; the reply is inspected only
        // for success.
        SingletonGO<NetworkMGR>.Instance.Request("/battle/end", form, (respones) =>
        {
            if (respones.Success)
            {
                // Pvp is recognized either from AppMGR's current GameMode or from the mode string
                // matching the Pvp enum name, so passing that string reports the result even when
                // AppMGR is in another mode.
                if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp || mode.Equals(GameController.GameMode.Pvp.ToString()))
                {
                    // Without SettingInfo there is no StageNum to report, so nothing is sent to
                    // IGAWorks.
                    if (SingletonGO<AppMGR>.Instance.SettingInfo != null)
                    {
                        // win equal to 1 reports a win; 0 or any other value reports a loss.
                        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ArenaResult(SingletonGO<AppMGR>.Instance.SettingInfo.StageNum, win == 1 ? true : false);
                    }
                }
            }

            callback(respones);
        });
    }

    public static void MailList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/mail/list'.
        SingletonGO<NetworkMGR>.Instance.Request("/mail/list", form, callback);
    }

    /// <summary>
    /// Sends the mail index as an int to '/mail/getSelectItems'; the reply can be used to pick the
    /// selectIdx later given to MailReceive.
    /// </summary>
    public static void GetSelectItems(int userMailIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserMailIdx", userMailIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/mail/getSelectItems", form, callback);
    }

    public static void UserAdventureReward(int adventureType, int adventureIndex, int direct, int useZem, UnityAction<WebResponse.ResponseData> callback)
    {
        // AdventureType, Direct and UseZem go out as strings. adventureIndex stays on the client
        // for analytics.
        var form = new Dictionary<string, object>();
        form.Add("AdventureType", adventureType.ToString());
        form.Add("Direct", direct.ToString());
        form.Add("UseZem", useZem.ToString());

        SingletonGO<NetworkMGR>.Instance.Request("/adventure/reward", form, (response) =>
        {
			// Only a successful direct claim, where direct equals 1, is reported.
			if(response.Success && direct == 1)
			{
				// remainTime stays 0 when the reply lacks the key, so such a reply reports 0.
				int remainTime = 0;
				if (response.Value.ContainsKey("remainTime"))
				{
					remainTime = response.GetValue<int>("remainTime");
				}
			
				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ExploreFastComplete(adventureType, adventureIndex, useZem, remainTime);
			}

            callback(response);
        });
    }

    /// <summary>
    /// Sends the game server id and room id as ints to '/battle/playerList'.
    /// </summary>
    public static void BattlePlayerList(int GameServerId, int RoomId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("GameServerId", GameServerId);
        form.Add("RoomId", RoomId);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/playerList", form, callback);
    }

    /// <summary>
    /// The invited user's id is a long sent under 'InviteUserId', together with the room's server
    /// id, key and id.
    /// </summary>
    public static void BattleInvitePlayer(long userId, int GameServerId, string RoomKey, int RoomId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("InviteUserId", userId);
        form.Add("GameServerId", GameServerId);
        form.Add("RoomKey", RoomKey);
        form.Add("RoomId", RoomId);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/invite", form, callback);
    }

    /// <summary>
    /// Sends MissionType as an int to '/mission/list'.
    /// </summary>
    public static void MissionAchievementList(int MissionType, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("MissionType", MissionType);
        SingletonGO<NetworkMGR>.Instance.Request("/mission/list", form, callback);
    }

    /// <summary>
    /// Both the mission type and the user mission index are needed to name the reward being
    /// claimed.
    /// </summary>
    public static void MissionReward(int MissionType, int UserMissionIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("MissionType", MissionType);
        form.Add("UserMissionIdx", UserMissionIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/mission/reward", form, callback);
    }

    /// <summary>
    /// 미션 미션전체 완료시 추가 보상
    /// </summary>
    /// <param name="MissionType"></param>
    /// <param name="callback"></param>
    public static void MissionSpecailReward(int MissionType, UnityAction<WebResponse.ResponseData> callback)
    {
        // Only the mission type is sent; no single mission index is involved, unlike
        // MissionReward.
        var form = new Dictionary<string, object>();
        form.Add("MissionType", MissionType);
        SingletonGO<NetworkMGR>.Instance.Request("/mission/spreward", form, callback);
    }


    public static void QuestCurrentList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        // Empty form to '/quest/current'.
        SingletonGO<NetworkMGR>.Instance.Request("/quest/current", form, callback);
    }

    /// <summary>
    /// Sends the slot index as an int to '/quest/changeSlot'.
    /// </summary>
    public static void QuestChangeSlotList(int SlotIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("SlotIdx", SlotIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/quest/changeSlot", form, callback);
    }

    /// <summary>
    /// Same SlotIdx field as QuestChangeSlotList, but it posts to '/quest/reward'.
    /// </summary>
    public static void QuestRewardList(int SlotIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("SlotIdx", SlotIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/quest/reward", form, callback);
    }

    /// <summary>
    /// Empty form to '/quest/qpreward'.
    /// </summary>
    public static void QuestQrewardList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/quest/qpreward", form, callback);
    }
    
    /// <summary>
    /// Empty form to '/quest/tutorial'.
    /// </summary>
    public static void QuestTutorialList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/quest/tutorial", form, callback);
    }

    /// <summary>
    /// Sends TutorialIdx as an int to '/quest/tutorialReward'.
    /// </summary>
    public static void QuestTutorialRewardList(int TutorialIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("TutorialIdx", TutorialIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/quest/tutorialReward", form, callback);
    }

    /// <summary>
    /// Empty form to '/alert'.
    /// </summary>
    public static void Alert(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/alert", form, callback);
    }    

    /// <summary>
    /// Empty form to '/user/stateCheckHourly'.
    /// </summary>
    public static void HourlyAlert(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/user/stateCheckHourly", form, callback);
    }

    /// <summary>
    /// Empty form to '/event/AttendanceList'.
    /// </summary>
    public static void AttendanceList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/event/AttendanceList", form, callback);
    }

    /// <summary>
    /// The event index is sent under the lower-case key 'eventIdx'.
    /// </summary>
    public static void AttendanceEvent(int EventIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("eventIdx", EventIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/event/AttendanceEvent", form, callback);
    }


    /// <summary>
    /// Sends the inventory slot index and the count to sell as ints to '/inventory/sellitem'.
    /// </summary>
    public static void ItemSell(int InvenIdx, int SellCount, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("InvenIdx", InvenIdx);
        form.Add("SellCount", SellCount);
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/sellitem", form, callback);
    }

    /// <summary>
    /// Empty form to '/user/isplay'.
    /// </summary>
    public static void IsPlay(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/user/isplay", form, callback);
    }

    /// <summary>
    /// Each optional SNS argument is added only when given: null or empty strings are left out, and
    /// a null facebookIds list leaves out that field.
    /// </summary>
    public static void FriendList(UnityAction<WebResponse.ResponseData> callback, string snsId = "", string profileImg = "", List<Facebook.UserInfo> facebookIds = null)
    {
        var form = new Dictionary<string, object>();
        if(!string.IsNullOrEmpty(snsId))
        {
            form.Add("snsId", snsId);
        }
        if(!string.IsNullOrEmpty(profileImg))
        {
            form.Add("profileImg", profileImg);
        }
        if(facebookIds != null)
        {
            // The Facebook user entries are serialized with LitJson into one JSON array string.
            string fbIds = JsonMapper.ToJson(facebookIds.ToArray());
            form.Add("facebookIds", fbIds);
        }
        SingletonGO<NetworkMGR>.Instance.Request("/sns/flist", form, callback);
    }

    /// <summary>
    /// The target user id is a long sent under 'targetUserId', the key shared by the friend calls
    /// below.
    /// </summary>
    public static void SendBalloon(long targetUserid, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", targetUserid);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fballoon", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/fballoonall'; no target is named.
    /// </summary>
    public static void SendBalloonAll(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fballoonall", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/fadvice'.
    /// </summary>
    public static void FriendRecommend(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fadvice", form, callback);
    }

    /// <summary>
    /// Uses the FriendInvite event code. SocialSendFriendRequest is logged only after a successful
    /// reply, before the caller runs.
    /// </summary>
    public static void FriendInvite(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.FriendInvite, form, (response) =>
        {
            if(response.Success == true)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.SocialSendFriendRequest();
            }

            callback(response);
        });
    }

    /// <summary>
    /// snsIds is a single string here. SendFacebookInviteList, by contrast, takes an array.
    /// </summary>
    public static void FriendFBInvite(string snsIds, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("snsIds", snsIds);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbinvite", form, callback);
    }

    /// <summary>
    /// The nickname to search for is sent under 'nickName'.
    /// </summary>
    public static void FriendSearch(string TargetUserNicName, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("nickName", TargetUserNicName);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fsearch", form, callback);
    }

    /// <summary>
    /// Sends the target id to '/sns/friendcancel'; there is no analytics on this path.
    /// </summary>
    public static void FriendDelete(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/friendcancel", form, callback);
    }


    public static void FriendRequest(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form to '/sns/befriendslist'.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/befriendslist", form, callback);
    }

    /// <summary>
    /// SocialAcceptFriend is logged only when the accept succeeds.
    /// </summary>
    public static void FriendRequestAccept(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/freqOk", form, (response) =>
        {
            if (response.Success == true)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.SocialAcceptFriend();
            }

            callback(response);
        });
    }

    /// <summary>
    /// Empty form to '/sns/frequestacceptall'; unlike the single accept, it logs no analytics.
    /// </summary>
    public static void FriendRequestAcceptAll(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/frequestacceptall", form, callback);
    }

    /// <summary>
    /// SocialRejectFriend is logged only when the reject succeeds.
    /// </summary>
    public static void FriendRequestReject(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/frequestdeny", form, (response) =>
        {
            if (response.Success == true)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.SocialRejectFriend();
            }

            callback(response);
        });
    }

    /// <summary>
    /// Empty form to '/sns/frequestdenyall', with no analytics.
    /// </summary>
    public static void FriendRequestRejectAll(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/frequestdenyall", form, callback);
    }


    /// <summary>
    /// Sends the target id to '/sns/finvitedeny'.
    /// </summary>
    public static void FriendInviteDeny(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/finvitedeny", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/finvitedenyall'.
    /// </summary>
    public static void FriendInviteDenyAll(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/finvitedenyall", form, callback);
    }

    /// <summary>
    /// Sends the target id to '/sns/fdetailinfo'.
    /// </summary>
    public static void FriendDeckInfo(long TargetUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("targetUserId", TargetUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fdetailinfo", form, callback);
    }

    /// <summary>
    /// Sends the given profile string as 'profile' to '/sns/ffacebook'.
    /// </summary>
    public static void SNSRegistID(string profile, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("profile", profile);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/ffacebook", form, callback);
    }

    /// <summary>
    /// snsId comes after the callback and defaults to empty; it is sent only when non-empty.
    /// </summary>
    public static void SNSInviteEvent(UnityAction<WebResponse.ResponseData> callback, string snsId = "")
    {
        var form = new Dictionary<string, object>();
        if(!string.IsNullOrEmpty(snsId))
        {
            form.Add("snsId", snsId);
        }

        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbinviteevent", form, callback);
    }

    /// <summary>
    /// Same optional snsId handling as SNSInviteEvent, but it posts to '/sns/fbfriendevent'.
    /// </summary>
    public static void SNSFriendEvent(UnityAction<WebResponse.ResponseData> callback, string snsId = "")
    {
        var form = new Dictionary<string, object>();
        if(!string.IsNullOrEmpty(snsId))
        {
            form.Add("snsId", snsId);
        }
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbfriendevent", form, callback);
    }

    /// <summary>
    /// The target id is a long sent under the key 'inviteId'.
    /// </summary>
    public static void SNSFriendfbReward(long TargetUId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("inviteId", TargetUId);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbfriendreward", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/fbfriendrewardall'.
    /// </summary>
    public static void SNSFriendfbRewardAll(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbfriendrewardall", form, callback);
    }

    /// <summary>
    /// The event index is sent under 'eventIdx' to '/sns/fbinvitereward'.
    /// </summary>
    public static void SNSFriendRequestReward(int EventIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("eventIdx", EventIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbinvitereward", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/fbinviteduser'.
    /// </summary>
    public static void FacebookInviteduser(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbinviteduser", form, callback);
    }

    /// <summary>
    /// The id array goes into the form as a string[] object rather than a pre-encoded JSON string,
    /// so how it travels depends on how NetworkMGR encodes array values.
    /// </summary>
    public static void SendFacebookInviteList(string[] snsIds, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("snsIds", snsIds);
        SingletonGO<NetworkMGR>.Instance.Request("/sns/fbinviteuser", form, callback);
    }

    /// <summary>
    /// Every setting is read from Config when the call is made; the caller supplies only
    /// nightPushTime.
    /// </summary>
    public static void GameSetting(string nightPushTime, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("resolution", Config.Resolution);
        form.Add("zoom", Config.Zoom);

        form.Add("BGM", Config.BackgroundVolume);
        // FXVoice is the one setting cast to int before sending; the others go in as Config holds
        // them.
        form.Add("FXVoice", (int)Config.FXVoiceVolume);
        form.Add("vibration", Config.Vibrate);
        form.Add("ingameeffect", Config.IngameEffect);
        form.Add("showDiceCri", Config.ShowDiceCri);
        form.Add("push", Config.Push);

        form.Add("nightPush", Config.NightPush);
        form.Add("friendInvate", Config.friendInvate);
        form.Add("friendProfile", Config.friendProfile);
        form.Add("friendBalloon", Config.friendBalloon);
        form.Add("friendPvp", Config.friendPvp);

        form.Add("sleepOn", Config.sleepOn);
        form.Add("ratio", Config.ratio);

        // nightPushTime comes from the argument, not Config; Register sends it under the same key.
        form.Add("nightPushTime", nightPushTime);


        form.Add("rematchInvite", Config.RematchInvite);
        form.Add("teamInvite", Config.TeamInvite);

        SingletonGO<NetworkMGR>.Instance.Request("/user/gameset", form, callback);
    }

    /// <summary>
    /// Echoes back the room's server id, key and id from an invitation to '/battle/inviteResponse'.
    /// </summary>
    public static void InviteResponse(int GameServerId, string RoomKey, int RoomId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("GameServerId", GameServerId);
        form.Add("RoomKey", RoomKey);
        form.Add("RoomId", RoomId);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/inviteResponse", form, callback);
    }

    /// <summary>
    /// The mileage type is sent under 'milType', together with level, to '/shop/rewardMilege'.
    /// </summary>
    public static void GetMileage(int mileageType, int level, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("milType", mileageType);
        form.Add("level", level);
        SingletonGO<NetworkMGR>.Instance.Request("/shop/rewardMilege", form, callback);
    }

    public static void GetIllustrateList(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form to '/book/list'.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/book/list", form, callback);
    }

    /// <summary>
    /// Sends the user id as a long to '/battle/matchup'.
    /// </summary>
    public static void MatchUp(long UserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserId", UserId);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/matchup", form, callback);
    }

    /// <summary>
    /// Sends the coupon string as given to '/coupon/use'.
    /// </summary>
    public static void UseCoupon(string Coupon, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("Coupon", Coupon);
        SingletonGO<NetworkMGR>.Instance.Request("/coupon/use", form, callback);
    }

    /// <summary>
    /// 콜라보 캐릭터 리스트
    /// </summary>
    /// <param name="callback"></param>
    public static void CollaboList(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form to '/collabo/piecelist'.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/collabo/piecelist", form, callback);
    }

    /// <summary>
    /// 콜라보 캐릭터 편성
    /// </summary>
    /// <param name="charIdx"></param>
    /// <param name="callback"></param>
    public static void CollaboAlignment(int charIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sends the character index as an int to '/collabo/alignment'.
        var form = new Dictionary<string, object>();
        form.Add("charIdx", charIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/collabo/alignment", form, callback);
    }

    /// <summary>
    /// 콜라보 캐릭터 승급
    /// </summary>
    /// <param name="UserCharIdxs"></param>
    /// <param name="callback"></param>
    public static void CollaboUpgrade(int[] UserCharIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // The array is serialized as it is, so [4,9] is sent as "[4,9]".
        string str = JsonMapper.ToJson(UserCharIdxs);
        var form = new Dictionary<string, object>();
        form.Add("UserCharIdxs", str);
        SingletonGO<NetworkMGR>.Instance.Request("/collabo/upgrade", form, callback);
    }

    /// <summary>
    /// 캐릭터 강화
    /// </summary>
    /// <param name="targetUserCharIdx"></param>
    /// <param name="userCharIdxs"></param>
    /// <param name="callback"></param>
    public static void CollaboEnchant(int targetUserCharIdx, List<int> userCharIdxs, UnityAction<WebResponse.ResponseData> callback)
    {
        // Same encoding as UserCharacterEnchant, with a string target and a JSON array of
        // materials, but it posts to '/collabo/buildup' with no analytics.
        string str = JsonMapper.ToJson(userCharIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("TargetUserCharIdx", targetUserCharIdx.ToString());
        form.Add("UserCharIdxs", str);

        SingletonGO<NetworkMGR>.Instance.Request("/collabo/buildup", form, callback);
    }

    /// <summary>
    /// Sends the product and collabo indices as ints to '/collabo/buy'.
    /// </summary>
    public static void CollaboBuy(int ProductIdx, int CollaboIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("ProductIdx", ProductIdx);
        form.Add("CollaboIdx", CollaboIdx);

        SingletonGO<NetworkMGR>.Instance.Request("/collabo/buy", form, callback);
    }

    public static void AIInfo(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form to '/battle/aicount'.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/battle/aicount", form, callback);
    }

    /// <summary>
    /// Sends Arenano as an int to '/battle/aiList'.
    /// </summary>
    public static void AIRankingList(int Arenano, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("Arenano", Arenano);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/aiList", form, callback);
    }

    /// <summary>
    /// AItype is sent under the key 'battletype'.
    /// </summary>
    public static void AIPvpList(int AItype, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("battletype", AItype);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/aichampion", form, callback);
    }
    /// <summary>
    /// 새로변경된 랭킹 리스트 호출.
    /// </summary>
    /// <param name="Arenano"></param>
    /// <param name="callback"></param>
    public static void AINewPvpRankingList(int Arenano,UnityAction<WebResponse.ResponseData> callback)
	{
		// Same Arenano field as AIRankingList, but it posts to '/battle/aichampionlist'.
		var form = new Dictionary<string, object>();
		form.Add("Arenano", Arenano);
		SingletonGO<NetworkMGR>.Instance.Request("/battle/aichampionlist", form, callback);
	}
    /// <summary>
    /// 닉네임 변경
    /// </summary>
    /// <param name="nickname"></param>
    /// <param name="callback"></param>
    public static void NickNameChange(string nickname, UnityAction<WebResponse.ResponseData> callback)
    {
        // Uses the NickNameChange event code; the nickname is sent exactly as given.
        var form = new Dictionary<string, object>();
        form.Add("nickname", nickname);
        SingletonGO<NetworkMGR>.Instance.Request((int) NetworkCommon.NetEvent.NickNameChange, form, callback);
    }

    public static void GrowReward(int growIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        // Sends growIdx as an int to '/tutorial/growreward'.
        var form = new Dictionary<string, object>();
        form.Add("growIdx", growIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/tutorial/growreward", form, callback);
    }
    
    public static void SearchNeedSynthItem(List<int> MaterialIdx, int ItemType, UnityAction<WebResponse.ResponseData> callback)
    {
        // The material indices become a JSON array string; ItemType goes as an int to
        // '/inventory/buyneeditem'.
        string str = JsonMapper.ToJson(MaterialIdx.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("MaterialIdxs", str);
        form.Add("ItemType", ItemType);
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/buyneeditem", form, callback);
    }
    
    public static void BuyMaterialItem(List<int> MaterialIdxs, int ItemType, UnityAction<WebResponse.ResponseData> callback)
    {
        // Same form as SearchNeedSynthItem, but it posts to '/inventory/buyitem'.
        string str = JsonMapper.ToJson(MaterialIdxs.ToArray());
        var form = new Dictionary<string, object>();
        form.Add("MaterialIdxs", str);
        form.Add("ItemType", ItemType);
        SingletonGO<NetworkMGR>.Instance.Request("/inventory/buyitem", form, callback);
    }
    
    /// <summary>
    /// Sends the player's user id as a long to '/battle/aideck'.
    /// </summary>
    public static void AiDeckInfo(long PlayerUserId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("PlayerUserId", PlayerUserId);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/aideck", form, callback);
    }

    #region 우편함
    public static void MessageList(UnityAction<WebResponse.ResponseData> callback)
    {
        // Empty form to '/message/list'.
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/message/list", form, callback);
    }

    /// <summary>
    /// The message index is a long sent to '/message/read'.
    /// </summary>
    public static void MessageReceive(long UserMessageIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserMessageIdx", UserMessageIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/message/read", form, callback);
    }

    /// <summary>
    /// Sends LastUserMessageIdx, a single long, instead of a list of messages to remove.
    /// </summary>
    public static void MessageRemoveAll(long LastUserMessageIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("LastUserMessageIdx", LastUserMessageIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/message/removeAll", form, callback);
    }

    /// <summary>
    /// Removes one message by its long index through '/message/remove'.
    /// </summary>
    public static void MessageRemove(long UserMessageIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("UserMessageIdx", UserMessageIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/message/remove", form, callback);
    }

    /// <summary>
    /// Recipient id, title and contents are sent as given to '/message/send'.
    /// </summary>
    public static void MessageSend(long recvUserId, string title, string contents, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("recvUserId", recvUserId);
        form.Add("title", title);
        form.Add("contents", contents);
        SingletonGO<NetworkMGR>.Instance.Request("/message/send", form, callback);
    }
    # endregion

    /// <summary>
    /// Empty form to '/chat/notice'.
    /// </summary>
    public static void NormalNotice(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/chat/notice", form, callback);
    }

    /// <summary>
    /// Sends MaxCount as an int to '/chat/setting'.
    /// </summary>
    public static void ChatSetting(int MaxCount, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("MaxCount", MaxCount);
        SingletonGO<NetworkMGR>.Instance.Request("/chat/setting", form, callback);
    }

    /// <summary>
    /// Empty form to '/chat/history'.
    /// </summary>
    public static void ChatHistory(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/chat/history", form, callback);
    }

    /// <summary>
    /// Empty form to '/chat/messages'.
    /// </summary>
    public static void ChatMessages(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/chat/messages", form, callback);
    }

    /// <summary>
    /// Stores the given message text in the numbered slot through '/chat/setMessage'.
    /// </summary>
    public static void ChatSetMessage(int Slot, string Message, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("Slot", Slot);
        form.Add("Message", Message);
        SingletonGO<NetworkMGR>.Instance.Request("/chat/setMessage", form, callback);
    }

	/// <summary>
	/// Uses the BattleReplayInfo event code with the target user id.
	/// </summary>
	public static void BattleReplayInfo(long targetUserId, UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		form.Add("targetUserId", targetUserId);
		SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.BattleReplayInfo, form, callback);
	}

	/// <summary>
	/// Adds BattleIdx to the target user id under the BattleReplayData event code.
	/// </summary>
	public static void BattleReplayData(long targetUserId, int BattleIdx, UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		form.Add("targetUserId", targetUserId);
		form.Add("BattleIdx", BattleIdx);
		SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.BattleReplayData, form, callback);
	}

	/// <summary>
	/// Empty form to '/event/RestAttendList'.
	/// </summary>
	public static void RestList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/event/RestAttendList", form, callback);
    }

    /// <summary>
    /// Same 'eventIdx' key as AttendanceEvent, but it posts to '/event/RestAttendEvent'.
    /// </summary>
    public static void RestEvent(int EventIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("eventIdx", EventIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/event/RestAttendEvent", form, callback);
    }

    /// <summary>
    /// Sends the candidate login type and id to '/user/checkAccount'; loginType is a plain int
    /// here, not the AccountType enum Login uses.
    /// </summary>
    public static void CheckAccount(int newLoginType, string newLoginId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("newLoginType", newLoginType);
        form.Add("newLoginId", newLoginId);
        SingletonGO<NetworkMGR>.Instance.Request("/user/checkAccount", form, callback);
    }

    /// <summary>
    /// Same two fields as CheckAccount, but it posts to '/user/changeAccount'.
    /// </summary>
    public static void ChangeAccount(int newLoginType, string newLoginId, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("newLoginType", newLoginType);
        form.Add("newLoginId", newLoginId);
        SingletonGO<NetworkMGR>.Instance.Request("/user/changeAccount", form, callback);
    }

    /// <summary>
    /// Empty form to '/ads/lists'.
    /// </summary>
    public static void AdsLists (UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/ads/lists", form, callback);
    }

    /// <summary>
    /// Sends the ad code string to '/ads/start'.
    /// </summary>
    public static void AdsStart(string AdCode, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("AdCode", AdCode);
        SingletonGO<NetworkMGR>.Instance.Request("/ads/start", form, callback);
    }

    /// <summary>
    /// Sends the ad code with the int AdKey to '/ads/reward'.
    /// </summary>
    public static void AdsReward(string AdCode, int AdKey, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("AdCode", AdCode);
        form.Add("AdKey", AdKey);
        SingletonGO<NetworkMGR>.Instance.Request("/ads/reward", form, callback);
    }

    /// <summary>
    /// Empty form to '/sns/inviteUrl'.
    /// </summary>
    public static void InviteUrl(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/sns/inviteUrl", form, callback);
    }


    /// <summary>
    /// Empty form to '/event/webEventList'.
    /// </summary>
    public static void WebEventList(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/event/webEventList", form, callback);
    }

    /// <summary>
    /// Empty form to '/battle/chestready'.
    /// </summary>
    public static void ChestReady(UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        SingletonGO<NetworkMGR>.Instance.Request("/battle/chestready", form, callback);
    }

    /// <summary>
    /// Sends the chest index and ComplateType as ints to '/battle/chestreward'.
    /// </summary>
    public static void ChestReward(int uChestIdx, int ComplateType, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("uChestIdx", uChestIdx);
        form.Add("ComplateType", ComplateType);
		SingletonGO<NetworkMGR>.Instance.Request("/battle/chestreward", form, callback);
    }

    /// <summary>
    /// Sends only the chest index to '/battle/chestopen'.
    /// </summary>
    public static void ChestOpen(int uChestIdx, UnityAction<WebResponse.ResponseData> callback)
    {
        var form = new Dictionary<string, object>();
        form.Add("uChestIdx", uChestIdx);
        SingletonGO<NetworkMGR>.Instance.Request("/battle/chestopen", form, callback);
    }

	/// <summary>
	/// GameMode is always sent; the nickname and stage level filters are optional, and the request
	/// uses the PlayList event code.
	/// </summary>
	public static void PlayList(string GameMode, string Nickname, int StageLevel, UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		form.Add("GameMode", GameMode);
		// An empty or null nickname leaves the Nickname field out entirely.
		if (!string.IsNullOrEmpty(Nickname))
		{
			form.Add("Nickname", Nickname);
		}
		// Only levels 1 through 6 are sent; 0, negative values and 7 or more leave StageLevel out,
		// so 6 is sent and 7 is not.
		if(StageLevel > 0 && StageLevel < 7)
		{
			form.Add("StageLevel", StageLevel);
		}

		SingletonGO<NetworkMGR>.Instance.Request((int)NetworkCommon.NetEvent.PlayList, form, callback);
	}

	/// <summary>
	/// The room number is sent as a string to '/battle/playwatch'.
	/// </summary>
	public static void PlayWatch(string RoomNumber, UnityAction<WebResponse.ResponseData> callback)
	{
		var form = new Dictionary<string, object>();
		form.Add("RoomNumber", RoomNumber);
		SingletonGO<NetworkMGR>.Instance.Request("/battle/playwatch", form, callback);
	}

	public static void SeasonReward(UnityAction<WebResponse.ResponseData> callback)
	{
		// Empty form to '/battle/seasonReward'.
		var form = new Dictionary<string, object>();

		SingletonGO<NetworkMGR>.Instance.Request("/battle/seasonReward", form, callback);
	}

	public static void GetSeasonReward(UnityAction<WebResponse.ResponseData> callback)
	{
		// Empty form, posted to '/user/getSeasonReward' rather than the battle path used by
		// SeasonReward.
		var form = new Dictionary<string, object>();

		SingletonGO<NetworkMGR>.Instance.Request("/user/getSeasonReward", form, callback);
	}


	public static void GetVivoxKey(UnityAction<WebResponse.ResponseData> callback) // 비녹스 토큰키 요청.
	{
		// Empty form to '/vivox/getLoginKey'; the key comes back in the reply.
		var form = new Dictionary<string, object>();
		SingletonGO<NetworkMGR>.Instance.Request("/vivox/getLoginKey", form, callback);
	}

    /// <summary>
    /// Empty form to '/costume/productlist'.
    /// </summary>
    public static void CostumeProductList(UnityAction<WebResponse.ResponseData> callback)
    {
		var form = new Dictionary<string, object>();
		SingletonGO<NetworkMGR>.Instance.Request("/costume/productlist", form, callback);
	}
    /// <summary>
    /// Sends CharResIdx as an int to '/costume/lists'.
    /// </summary>
    public static void CostumeList(int CharResIdx, UnityAction<WebResponse.ResponseData> callback)
    {
		var form = new Dictionary<string, object>();
		form.Add("CharResIdx", CharResIdx);
		SingletonGO<NetworkMGR>.Instance.Request("/costume/lists", form, callback);
	}
    /// <summary>
    /// Sends the user character index and the chosen costume index as ints to '/costume/change'.
    /// </summary>
    public static void CostumeChange(int UserCharIdx, int CostumeIdx, UnityAction<WebResponse.ResponseData> callback)
    {
		var form = new Dictionary<string, object>();
		form.Add("UserCharIdx", UserCharIdx);
		form.Add("CostumeIdx", CostumeIdx);
		SingletonGO<NetworkMGR>.Instance.Request("/costume/change", form, callback);
	}
    /// <summary>
    /// Empty form to '/costume/mylists'.
    /// </summary>
    public static void CostumeMyLists(UnityAction<WebResponse.ResponseData> callback)
    {
		var form = new Dictionary<string, object>();
		SingletonGO<NetworkMGR>.Instance.Request("/costume/mylists", form, callback);
	}
}
