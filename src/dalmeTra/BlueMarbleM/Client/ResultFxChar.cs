/*
 * Fills one player's entry on the result screen from a ResultUserInfo: loads the costume or
 * character-card model under charModelRoot, moves it to the UI layer, plays a looping animation
 * chosen by rank, and sets level, nickname, grade sprite, battle-point change and rank icon. Ranks
 * are read in two modes: in team PVP ranks 1 and 2 count as the winning side, otherwise icons and
 * animations follow the exact rank and, for animations, the player count.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class ResultFxChar : MonoBehaviour
    {
        private const string MESIGN_1st = "[FDD016FF]";
        private const string MESIGN_2nd = "[CFCFCFFF]";
        private const string MESIGN_3rd = "";
		private const string MESIGN_4th = "";
		private const string ICON_RANK_1st = "1st_result";
        private const string ICON_RANK_2nd = "2nd_result";
        private const string ICON_RANK_3rd = "3rd_result";
		private const string ICON_RANK_4th = "";

		public GameObject charModelRoot;
        public UISprite rank;
        public UILabel meSign;
        public UILabel level;
        public UILabel nickName;
        public UISprite grade;
        public UILabel battlePt;

        /// <summary>
        /// In replay mode the me-sign label is hidden. A CostumeId above zero loads the model found
        /// for the costume's resource, grades and equip type, using the card's grade too; otherwise
        /// the character card's own model is loaded.
        /// </summary>
        public void SetChar(ResultUserInfo userInfo)
        {
            if (GameClient.Instance.ReplayMode && meSign != null)
            {
                meSign.gameObject.SetActive(false);
            }

            var charCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userInfo.CharacterId, true);

            // 3D Char Card
            GameObject copy = null;
            if (userInfo.CostumeId > 0) //if there's costume info, use costume model.
            {
                var item = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(userInfo.CostumeId);
                if (item != null)
                {
                    var modelName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade(item.CostumeResIdx, (Global.GradeIdx)item.EquipGrade, item.EquipType, (Global.GradeIdx)charCard.Grade);
                    copy = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", modelName), modelName, charModelRoot.transform, true);
                }
            }
            else //else use char card model.
            {
                var cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userInfo.CharacterId, true);
                var cardData = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(cardInfo.CardIdx);
                var modelName = cardData.Model;
                copy = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", modelName), modelName, charModelRoot.transform, true);
            }

            var isWin = ComUtils.CheckIsWin(userInfo.Ranking);
            var grd = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCard.Grade).ToLower();

            // ui 카메라에 출력하기 위해 layer 변경
            var trans = copy.GetComponentsInChildren<Transform>();
            var evtSpawn = copy.GetComponent<EffectSpawnByAnimation>();
            for (int i = 0; i < trans.Length; ++i)
            {
                var tr = trans[i];
                tr.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            // SkipEvent is set to false here, the opposite of the hero models spawned on the board
            // by PlayerUI3d.
            if (evtSpawn != null)
            {
                evtSpawn.SkipEvent = false;
            }
           
            var anim = copy.GetComponent<UnityEngine.Animation>();
            var anim_key =  GetResultAnimationKey(userInfo.Ranking);
            anim.wrapMode = WrapMode.Loop;
            anim.Play(anim_key);

            level.text = "Lv " + userInfo.CharLevel.ToString();
            nickName.text = userInfo.Nickname;
            SetMeSignColor(userInfo.Ranking, isWin);

            // A positive change gets a leading plus; zero and negatives show as they are, so 15
            // gives +15, 0 gives 0 and -15 gives -15, and zero still takes the plus color.
            var battlePtvar = userInfo.BattlePtVar > 0 ? "+" : string.Empty;
            battlePt.text = battlePtvar + userInfo.BattlePtVar.ToString();
            battlePt.color = this.GetBattlePtColor(userInfo.BattlePtVar);
            grade.spriteName = "grade_" + grd;
            SetRankIcon(userInfo.Ranking);
        }

        /// <summary>
        /// Only in team PVP: the label's current text is prefixed with the first color tag for the
        /// winning side and the second otherwise.
        /// </summary>
        private void SetMeSignColor(int rank, bool isWin)
        {
            if (meSign == null) { return; }

            if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
            {
                string c = isWin ? MESIGN_1st : MESIGN_2nd;
                meSign.text = c + meSign.text;
            }
        }

        /// <summary>
        /// pt of zero or more returns the first color, negatives the second.
        /// </summary>
        private Color GetBattlePtColor(int pt)
        {
            Color32 plus = new Color32(255, 216, 0, 255);
            Color32 minus = new Color32(255, 0, 84, 255);

            return pt >= 0 ? plus : minus;
        }

        /// <summary>
        /// Team PVP: ranks below 3 get the first-place icon and all others the second-place icon.
        /// Otherwise ranks 1 to 3 get their own icon, and any other rank leaves an empty sprite
        /// name.
        /// </summary>
        private void SetRankIcon(int rank)
        {
            string icon = string.Empty;

            if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
            {
                icon = rank < 3 ? ICON_RANK_1st : ICON_RANK_2nd;
            }
            else
            {
                switch (rank)
                {
                    case 1:
                        icon = ICON_RANK_1st;
                        break;

                    case 2:
                        icon = ICON_RANK_2nd;
                        break;

                    case 3:
                        icon = ICON_RANK_3rd;
                        break;

                }
            }

            this.rank.spriteName = icon;
        }

		/// <summary>
		/// Team PVP: ranks below 3 are happy, others sad. With more than two players rank 1 is
		/// happy, 2 idle, 3 sad; with two players 1 is happy and 2 sad. Unlisted ranks, such as 4,
		/// return an empty key.
		/// </summary>
		private string GetResultAnimationKey(int rank)
		{
			string animation = string.Empty;
			if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
			{
				animation = rank < 3 ? "happy" : "sad";
			}
			else if (GameController.Instance.PlayerCount > 2)
			{
				switch (rank)
				{
					case 1:
						animation = "happy";
						break;
					case 2:
						animation = "idle";
						break;
					case 3:
						animation = "sad";
						break;
				}
			}
			else
			{
				switch (rank)
				{
					case 1:
						animation = "happy";
						break;
					case 2:
						animation = "sad";
						break;
				}
			}
			return animation;
		}
    }
}
