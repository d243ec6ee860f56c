/*
 * Top bar of the main lobby showing clovers, currencies, level, nickname and profile. Account
 * values are copied into the labels only on frames where m_bUpdate is set; SetUpdateUserInfo or a
 * finished clover countdown sets it. The clover countdown text is redrawn every frame from a
 * charge time captured at the last refresh plus the time elapsed since then.
 */
using UnityEngine;

public class MainUI_TopMenu : ViewController {
    /// <summary>
    /// Refresh flag; it is cleared after each refresh, so values shown here change only when it is
    /// set again.
    /// </summary>
    public bool m_bUpdate;
    public GameObject m_goClover;
    public UILabel m_lblClover;
    public UILabel m_lblGold;
    public UILabel m_lblSeed;
    public UILabel m_lblBalloon;
    public UILabel m_lblBalloonTime;
    public GameObject m_goGiftPoint;
    public UILabel m_lblGiftPoint;
    public UILabel m_lblNickname;
    public UILabel m_lblLevel;
    public UISprite m_sprProfile;
    public UISlider m_sldExp;
    public UILabel m_lblExp;
    public GameObject Go_NewMail;
    /// <summary>
    /// Seconds remaining to the next clover, captured at the last refresh.
    /// </summary>
    private int _nCloverChargeTime;
    /// <summary>
    /// Seconds elapsed since that refresh; the countdown subtracts it from _nCloverChargeTime.
    /// </summary>
    private float _fCloverTime;

    public UISprite m_ProfileGrade;
    public UITexture m_ProfileIcon;

    void Start() {
        m_lblNickname.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
        _fCloverTime = 0f;
        m_bUpdate = true;
    }

    void Update() {
        if( m_bUpdate ) {
            _nCloverChargeTime = SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime;
            // Resetting elapsed time here keeps it in step with the charge time just read, so
            // every refresh restarts the countdown from the account's value.
            _fCloverTime = 0f;
            
            for( int i = 0; i < 5; i++ ) {

                if( i >= 5 ) {
                    break;
                }

                // Icons Icon1 to Icon5 are shown for each clover owned, e.g. 3 clovers turns on
                // Icon1 to Icon3 and hides Icon4 and Icon5.
                m_goClover.transform.Find( "Icon" + ( i + 1 ) ).gameObject.SetActive( i < SingletonGO<UserAccount>.Instance.UserInfo.Clover );
            }

            m_lblGold.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma( SingletonGO<UserAccount>.Instance.UserInfo.Gold );
            m_lblSeed.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma( SingletonGO<UserAccount>.Instance.UserInfo.Seed );
            m_lblGiftPoint.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma( SingletonGO<UserAccount>.Instance.UserInfo.GiftPoint );
            m_lblLevel.text = SingletonGO<UserAccount>.Instance.UserInfo.Level.ToString();


            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx );

            if ( charCardInfo != null ) {
                // Grade sprite name is "grade_" plus the lowercased grade text from the converter.
                m_ProfileGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( charCardInfo.Grade ).ToLower();

                // The profile icon is updated only when both the current deck character and its
                // costume are found; otherwise the previous icon stays.
                CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx( charCardInfo.CostumeIdx );

                if (costumeDataInfo != null)
                {
                    string imageStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)charCardInfo.Grade);

                    m_ProfileIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(imageStr);
                }
            }


            m_bUpdate = false;
        }

        _fCloverTime += Time.deltaTime;

        // 클러버 차지 충전 시간.
        if(     SingletonGO<UserAccount>.Instance.UserInfo.Clover >= LobbySceneController.Instance.m_BalloonMax ) {            
            m_lblClover.text = "+" + SingletonGO<UserAccount>.Instance.UserInfo.Clover;
            m_lblBalloon.text = "+" + SingletonGO<UserAccount>.Instance.UserInfo.Clover;
            m_lblBalloonTime.text = "MAX";
        }         
        else {
            if( _nCloverChargeTime > 0 ) {
                // Remaining time is the captured charge time minus elapsed seconds, e.g. 125 - 5 =
                // 120 shows "2 : 00".
                int nMin = ( _nCloverChargeTime - (int)_fCloverTime ) / 60;
                int nSec = ( _nCloverChargeTime - (int)_fCloverTime ) % 60;

                m_lblClover.text = nMin + " : " + nSec.ToString( "D2" );
                m_lblBalloon.text = "+" + SingletonGO<UserAccount>.Instance.UserInfo.Clover;
                m_lblBalloonTime.text = nMin + " : " + nSec.ToString( "D2" );

                // When the countdown reaches zero, one clover is added locally, the charge time is
                // set to 600 seconds, and a refresh is requested so the next frame restarts the
                // countdown.
                if( nMin <= 0 && nSec <= 0 ) {
                    SingletonGO<UserAccount>.Instance.UserInfo.Clover += 1;
                    SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime = 600;

                    _fCloverTime = 0;
                    m_bUpdate = true;
                }
            }
            else {
                // With no charge time pending below the maximum, the bar still shows "MAX".
                m_lblClover.text = "+" + SingletonGO<UserAccount>.Instance.UserInfo.Clover;
                m_lblBalloon.text = "+" + SingletonGO<UserAccount>.Instance.UserInfo.Clover;
                m_lblBalloonTime.text = "MAX";
            }
        }
    }

    public void OnClickSetting() {
    }

    public void SetUpdateUserInfo() {
        m_bUpdate = true;
    }


    public void LevelUP() {
    }

    public void onClickCloverShop() {
    }

    public void onClickGoldShop() {
    }

    public void onClickSeedShop() {
    }

    public  void onClickServerChangeCheat() {
        // 서버 주소 변경
        SingletonGO<UnUse.Debugger>.Instance.CheatInput();
    }

    /// <summary>
    /// Shows or hides the gift point group; its value is still written on every refresh.
    /// </summary>
    public void setActiveGfitPoint(bool bActive) {
        m_goGiftPoint.SetActive(bActive);
    }
}
