using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// Promotion screen: lists same-character, same-level copies as material, fills three slots, and
/// sends the upgrade request once all three are set.
/// </summary>
public sealed class LobbyUI_CharacterMenu_Promotion : ViewController
{
	// ------------------------------------------
	// public member var
	// ------------------------------------------

	// ui var
	public GameObject m_EmptyLabel;				// 재료로 사용할 캐릭터가 없다는 라벨
	public List<UISprite> m_Lines;                  // 승급 선택 화살표
	public UIRecycleListScroll m_RecycleScroll;		// 캐릭터 목록 스크롤
	public UIItemDisplayInfo m_PromotionCharacter;	// 최종 승급 캐릭터 UI
	public List<UIItemDisplayInfo> m_PromotionMaterialList;	// 선택한 승급 재료 캐릭터 목록
	public UILabel m_PriceLabel;				// 가격 라벨

	// 차단 UI
	public GameObject m_BlockButtonObj;
	public BoxCollider m_PromotionButtonCol;
		// ------------------------------------------
		// private member var

		// 이전 화면에서 선택한 캐릭터의 정보
		private Data_Character m_Data_character;
		private bool m_IsFull;
		// 선택한 재료 캐릭터의 고유인덱스
		private int[] m_SelectUserCharIdx = new int[4];
		// 선택 체크UI
		private GameObject[] m_SelectSpriteCheck = new GameObject[3];

		// ------------------------------------------
		// Unity MonoBehaviour
	

	private void Start()
	{
		// 마지막 인덱스는 승급할 캐릭터 인덱스
		m_SelectUserCharIdx[3] = m_Data_character.m_UserCharIdx;

		// Cost shown is for the next grade, e.g. a grade 2 character shows the UpgradeReqMoney of
		// grade 3.
		CCharGrowupInfo t_charGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(m_Data_character.m_grade + 1);
		m_PriceLabel.text = ComUtils.GetComma(t_charGrowupInfo.UpgradeReqMoney);
	}

	// ------------------------------------------
	// Create & Destroy
	// ------------------------------------------
	public override void CreateContents()
	{
		AllowBackKey = true;

		// 이전 화면에서 선택한 캐릭터의 정보 및 승급할 캐릭터 목록 정보 가져옴
		if (Intent != null)
		{
			if(Intent.ContainsKey("data_ui_character_Promotion"))
			{
				// GetCharList reads m_Data_character, so it must be assigned before the call.
				// Start also reads it, so without this key Start would dereference null.
				m_Data_character = (Data_Character)Intent["data_ui_character_Promotion"];
				GetCharList();					// 승급재료로 사용 가능한 캐릭터 리스트 가져오기
			}

			// Clearing Intent means the passed data is consumed once per screen creation.
			Intent = null;
		}
	}

	public override void DestroyContents()
	{
		IntentReturn = null;
	}

	// this is called when back button is pressed (Android only)
	protected override void BackButton()
	{
		if (AllowBackKey)
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
		}
	}

	// ------------------------------------------
	// char list scroll
	// ------------------------------------------

	private void GetCharList()
	{
		// 캐릭터 리스트에서 재료 캐릭터에 해당하는 인덱스의 캐릭터 리스트를 가져옴
		List<UserCharCard> t_charList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
		List<Data_Character> t_charDataList = new List<Data_Character>();

		// 재료로 사용 불가능한 캐릭터(모험에 나가 있거나, 대표인 캐릭터이거나, 본인 캐릭터 인덱스와 같은 경우) 제외
		t_charList.RemoveAll(item => (item.Adventure != 0 || item.Used != 0 || item.UserCharIdx == m_Data_character.m_UserCharIdx));

		for (int i = 0; i < t_charList.Count; ++i)
		{
			// Only copies matching both the character index and the exact level qualify; a higher
			// or lower level copy of the same character is left out.
			if (m_Data_character.m_CharIdx == t_charList[i].CharIdx && m_Data_character.m_Level == t_charList[i].Level)
			{
				Data_Character data = new Data_Character();
				data.m_CharIdx = t_charList[i].CharIdx;
				data.m_UserCharIdx = t_charList[i].UserCharIdx;
				data.m_Used = t_charList[i].Used;
				data.m_Level = t_charList[i].Level;
				data.m_Exp = t_charList[i].Exp;
				// Type is copied from the target character, not from the copy, so the list's
				// collabo styling follows the character being promoted.
				data.m_Type = m_Data_character.m_Type;
				data.m_CostumeIdx = t_charList[i].CostumeIdx;

				t_charDataList.Add(data);
			}
		}

		//승급할 캐릭터 UI 세팅
		SetCharacterUI(m_PromotionCharacter, m_Data_character);

		// Must run after SetCharacterUI so the target slot is drawn even when the material list is
		// empty.
		SetCharListScroll(t_charDataList);
	}

	private void SetCharListScroll(List<Data_Character> CharacterDataList)
	{
		// With an empty list the initialize callback is not replaced, but Init is still called
		// with a count of zero to clear the scroll.
		if (CharacterDataList.Count == 0)
		{
			m_EmptyLabel.SetActive(true);
		}
		else
		{
			m_EmptyLabel.SetActive(false);

			// 캐릭터 목록 스크롤의 UI변경 설정
			UIRecycleListScroll.OnInitializeItem t_onInitialize = delegate (UIItemDisplayInfo go, int seq)
			{
				// Items are recycled, so every visual flag below is reset explicitly rather than
				// relying on the previous item's state.
				SetCharacterUI(go, CharacterDataList[seq]);

				go.ExpLabel.gameObject.SetActive(false);
				go.wearSprite.gameObject.SetActive(false);

				// 선택 체크 스프라이트를 현재 캐릭터의 선택 상태에 맞춤
				bool t_isSelected = false;
				for (int i = 0; i < m_SelectSpriteCheck.Length; ++i)
				{
					if (m_SelectUserCharIdx[i] != 0 && m_SelectUserCharIdx[i] == CharacterDataList[seq].m_UserCharIdx)
					{
						t_isSelected = true;
						m_SelectSpriteCheck[i] = go.spriteSelect.gameObject;
					}
				}
				go.spriteSelect.gameObject.SetActive(t_isSelected);

				// 캐릭터 목록에 해당하는 UI 세팅
				if (CharacterDataList[seq].m_Type == 5)
				{
					go.FXCollaboObj.gameObject.SetActive(true);

					switch (CharacterDataList[seq].m_CollaboIdx)
					{
						case 1:
							go.CollaboSprite.spriteName = "icon_collabo_character_mudo"; break;
						case 2:
							go.CollaboSprite.spriteName = "icon_collabo_yulgang_s"; break;
						case 3:
							go.CollaboSprite.spriteName = "icon_collabo_character_rapper"; break;
					}

					go.nameLabel.color = Color.yellow;
				}
				else
				{
					go.FXCollaboObj.gameObject.SetActive(false);
					                                          
					go.nameLabel.color = Color.white;
				}

				// The handler is bound by method name, so renaming OnCharacterObjectListClick
				// silently breaks the click.
				EventDelegate CharacterListClick = new EventDelegate(this, "OnCharacterObjectListClick");

				//캐릭터 정보와 선택 스프라이트를 매개변수로 전달
				EventDelegate.Parameter CharacterBtn_parameter = new EventDelegate.Parameter();
				CharacterBtn_parameter.value = CharacterDataList[seq];
				CharacterBtn_parameter.expectedType = typeof(Data_Character);

				EventDelegate.Parameter Sprite_parameter = new EventDelegate.Parameter();
				Sprite_parameter.value = go.spriteSelect.gameObject;
				Sprite_parameter.expectedType = typeof(GameObject);

				CharacterListClick.parameters[0] = CharacterBtn_parameter;
				CharacterListClick.parameters[1] = Sprite_parameter;

				// Clear first, otherwise a recycled item would stack handlers and fire once per
				// reuse.
				go.uiEventTrigger.onClick.Clear();
				go.uiEventTrigger.onClick.Add(CharacterListClick);
			};

			// 설정한 내용을 스크롤 내부에 적용
			m_RecycleScroll.onInitializeItem = t_onInitialize;
		}
		// 스크롤 최신화
		m_RecycleScroll.Init(CharacterDataList.Count, true);
	}

	private void LoadCharacterIcon(string assetName, UITexture target)
	{
		ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(assetName,
		(Texture asset) =>
		{
			// The load is async; the target may be destroyed before it completes.
			if (target != null)
			{
				target.mainTexture = asset;
			}
		});
	}

	/// <summary>
	/// A character is treated as selected when its check sprite is active, so the sprite itself is
	/// the selection state.
	/// </summary>
	private void OnCharacterObjectListClick(Data_Character CharacterData, GameObject SelectSprite)
	{
		// 목록에서 선택하지 않은 상태일 것
		if (!(SelectSprite.activeSelf) && !m_IsFull)
		{
			// 비어있는 슬롯을 찾으면 해당 슬롯에 재료 캐릭터를 채움
			for (int i = 0; i < m_PromotionMaterialList.Count; ++i)
			{
				// An active Adventure object marks an empty slot; the first empty slot in order
				// gets the character.
				if (m_PromotionMaterialList[i].Adventure.gameObject.activeSelf)
				{
					SelectSprite.SetActive(true);

					m_PromotionMaterialList[i].Adventure.gameObject.SetActive(false);
					m_PromotionMaterialList[i].gradeSpriteBg.gameObject.SetActive(true);
					SetCharacterUI(m_PromotionMaterialList[i], CharacterData);
					// Slot i of m_SelectUserCharIdx pairs with slot i of the UI lists and
					// m_SelectSpriteCheck; they must stay in step.
					m_SelectUserCharIdx[i] = CharacterData.m_UserCharIdx;
					m_SelectSpriteCheck[i] = SelectSprite;

					m_Lines[i].gameObject.SetActive(true);

					break;
				}
			}

			// 3개의 슬롯이 모두 비지 않으면 체크 bool값을 true로 변경
            if (m_SelectUserCharIdx[0] != 0 && m_SelectUserCharIdx[1] != 0 && m_SelectUserCharIdx[2] != 0)
            {
                m_IsFull = true;

				// 차단 마크 해제
				m_BlockButtonObj.SetActive(false);

				// 콜라이더 활성화
				m_PromotionButtonCol.enabled = true;
            }
		}
		// 목록에서 선택한 상태일 것
		else
		{
			// 이미 선택된 상태라면 해당 재료 슬롯의 선택 초기화
			if (SelectSprite.activeSelf)
			{
				int slotIndex = -1;

				// 선택한 캐릭터가 들어있는 재료 슬롯 인덱스 확인
				for (int i = m_SelectUserCharIdx.Length - 1, j = 0; j < i; ++j)
				{
					if (m_SelectUserCharIdx[j] == CharacterData.m_UserCharIdx)
					{
						slotIndex = j;
						break;
					}
				}

				OnClickCharacterMaterial(slotIndex);
			}
		}
	}

	// 선택한 캐릭터를 재료에서 해제하는 버튼
	public void OnClickCharacterMaterial(int index)
	{
		// Any removal drops the full state and re-locks the promotion button until all three slots
		// are filled again.
		m_SelectUserCharIdx[index] = 0;
		m_SelectSpriteCheck[index].SetActive(false);
		m_SelectSpriteCheck[index] = null;

		m_Lines[index].gameObject.SetActive(false);

		m_PromotionMaterialList[index].Adventure.gameObject.SetActive(true);
		m_PromotionMaterialList[index].gradeSpriteBg.gameObject.SetActive(false);

		m_IsFull = false;

		// 차단 마크 활성화
		m_BlockButtonObj.SetActive(true);
		// 콜라이더 비활성화
		m_PromotionButtonCol.enabled = false;
	}

	public void OnClickPromotion()
	{
        // Guards the button call; the request sends all four indices, three materials followed by
        // the target.
        if (m_IsFull)
        {
            WebRequest.CollaboUpgrade(m_SelectUserCharIdx, UpgradeCallBack);
        }
	}

	// 승급 요청 콜백
	private void UpgradeCallBack(WebResponse.ResponseData response)
	{
		// On failure nothing changes and the screen stays open with its selection.
		if (response.Success)
		{
			WebResponseCollaboList data = WebResponseCollaboList.Set(response);

			// 생성된 캐릭터 고유 id 리스트
			List<UserCharCard> t_char = data.chars.created;

			// 승급 연출 바로 실행 (선택했던 값 전달)
			Dictionary<string, object> dicIntent = new Dictionary<string, object>
			{
				{ "collabo_upgrade_popup", true },
				{ "current_data_char", m_Data_character },
				{ "result_char", t_char[0] }
			};

			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_collabo_upgrade_popup)", GameCommon.m_UiCenter, dicIntent);

			// 더이상 뒤로가기 키가 전용 함수를 타지 않음
			// 뒤로가기 기능 수행
			BackButton();
		}
	}

	private void SetCharacterUI(UIItemDisplayInfo go, Data_Character CharacterData)
	{
		int CharIdx = CharacterData.m_CharIdx;
		int Level = CharacterData.m_Level;
		int costume = CharacterData.m_CostumeIdx;

		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharIdx);
		if (charCardInfo != null)
		{
			// load grade sprite
			go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
			go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
			go.levelLabel.text = "Lv." + Level.ToString();

			// load background sprite
			go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

			// load portrait texture
			CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
			if (charInfo != null)
			{
				go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
			}

			CostumeDataInfo CheckCostumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costume);
			if (CheckCostumeDataInfo != null)
			{
				// The icon is loaded only when the costume is found; otherwise the slot keeps
				// whatever texture it had.
				string CharIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(CheckCostumeDataInfo.CostumeResIdx, (GradeIdx)CheckCostumeDataInfo.EquipGrade, CheckCostumeDataInfo.EquipType, (GradeIdx)charCardInfo.Grade);
				LoadCharacterIcon(CharIconStr, go.iconTexture);
			}

			if (charCardInfo.Type == 5)
			{
				switch (charCardInfo.CollaboIdx)
				{
					case 1:
						go.CollaboSprite.spriteName = "icon_collabo_character_mudo"; break;
					case 2:
						go.CollaboSprite.spriteName = "icon_collabo_yulgang_s"; break;
					case 3:
						go.CollaboSprite.spriteName = "icon_collabo_character_rapper"; break;
				}

				go.FXCollaboObj.SetActive(true);
                                                   
				go.nameLabel.color = Color.yellow;
			}
			else
			{
				go.FXCollaboObj.SetActive(false);
                                                   
				go.nameLabel.color = Color.white;
			}

		}
	}
}
