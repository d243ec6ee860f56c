/*
 * Builds a detail panel for the current deck's character: up to twelve stat rows with animated
 * sliders and a list of hero and oopart skill rows. CreateContents clears both grids with
 * ResetCharacterInfo and then runs SetCharacterInfo. That method reads the current deck and dice
 * from the user account, interpolates each stat by level between table minimum and maximum values,
 * and adds percentage bonuses from oopart skills. It then passes the deck's heroes and ooparts to
 * SetSkillInfo, which formats each skill through the two skill-text helpers. Closing by button or
 * back key removes the view, and DestroyContents leaves a close flag in IntentReturn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class LobbyUI_PvpMenu_Character_Deck_Ability_Detail_Info : ViewController
{
	/// <summary>
	/// Holds the stat rows; ResetCharacterInfo destroys all of its children before each rebuild.
	/// </summary>
	public UIGrid			m_CharacterStatInfoGrid;
	public ItemUI_Character_Stat_Info_Ability		m_CharacterStatPrefab;
	/// <summary>
	/// Holds the hero and oopart skill rows and is cleared together with the stat grid.
	/// </summary>
	public UIGrid			m_CharacterSkillInfoGrid;				// 캐릭터 스킬 그리드
	public ItemUI_Character_Skill_Info		m_HeroSkillPrefab;		// 영웅 스킬 Prefab
	public ItemUI_Character_Skill_Info		m_OopartsPrefab;		// 유틸리티 스킬 Prefab

	public UISprite			m_CharacterGrade;
	public UILabel			m_CharacterLevel;
	public UILabel			m_CharacterName;
	/// <summary>
	/// Background whose height SetSkillInfo sets to 30 units per skill row, plus one extra row.
	/// </summary>
	public UISprite			m_InfoBG;

	public UILabel			m_CharStatLabel;
	/// <summary>
	/// Header that SetCharacterInfo moves into the stat grid before the dice rows;
	/// ResetCharacterInfo moves it back out so it survives the grid wipe.
	/// </summary>
	public UILabel			m_DiceStatLabel;
	public UILabel			m_OopartHeroSkillLabel;

//-------------------------------------------------------------------------------------------------------
//	Functions.
//-------------------------------------------------------------------------------------------------------

	public void OnClickOnShowAbilityClose()
	{
		// Shared by the close button and BackButton, so both exits go through the same removal
		// call.
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController( this, true );
	}

	public override void DestroyContents()
	{
		// Runs when the view is torn down; the dictionary placed in IntentReturn carries a single
		// flag, ability_show_close, set to true.
		var returnData = new Dictionary< string, object >();
		returnData.Add( "ability_show_close", true );

		IntentReturn = returnData;
	}

	public override void CreateContents()
	{
		// Reset must come first: SetCharacterInfo only adds rows, so without it the rows from an
		// earlier build would stay in the grids.
		ResetCharacterInfo();
		SetCharacterInfo();

		AllowBackKey = true;
	}

	private void ResetCharacterInfo()
	{
		// The dice header may still be a child of the stat grid from an earlier build; moving it
		// under this view first keeps DestroyChildAll from destroying it.
		m_DiceStatLabel.transform.SetParent( transform );
		ComUtils.DestroyChildAll( m_CharacterStatInfoGrid.transform );
		ComUtils.DestroyChildAll( m_CharacterSkillInfoGrid.transform );
	}

	private void SetCharacterInfo()
	{
		// Everything shown comes from the account's current deck and current dice; nothing is
		// passed in.
		CUserDeck userDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
		CUserDice userDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;

		UserCharCard userChar = userDeck.UserChar;
		Oopart[] userOparts = userDeck.UserOparts;

		int userCharIdx = userChar.UserCharIdx;
		int userUsed = userChar.Used;
		int userLevel = userChar.Level;
		int diceLevel = userDice.Level;
		int charIdx = userChar.CharIdx;
		int oopartsIdx = userDice.DiceIdx;

		// Stat Label
		List< string > statLabelList = new List<string>();
		// The display loop reads this list, the label list, the min and max lists and the oopart
		// bonus list with the same index i, so each must get twelve entries added in one shared
		// order.
		List< int > statMaxNumList = new List< int >();

		// 캐릭터 스탯 라벨
		string diceControlUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 6 );	// 주사위 조절 증가
		string diceLuckChanceLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 5 );	// 주사위 운명 확률
		string initialCashUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 1 );	// 초기 자금 증가
		string buildingDiscountLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 2 );	// 건물 건축 할인 증가
		string usageFeeDiscountLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 3 );	// 통행료 스킬 할인 증가
		string buildbuy_cotrolLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 4 );	// 건물 매수증가
		string bankruptProbLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 326 );	// 파산확률 감소

		// 주사위 스탯 라벨
		string islandTurnUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 9 );		// 무인도 시간 증가
		string earnNenUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 10 );		// 네잎클로버 획득 증가
		string hasNenUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 8 );			// 봉급 증가
		string bonusIncomeUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 11 );	// 보너스 수입 증가
		string loanBonusUpLabel = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 7 );		// 채굴량 증가

		// 스탯 라벨
		statLabelList.Add( diceControlUpLabel );
		statLabelList.Add( diceLuckChanceLabel );
		statLabelList.Add( initialCashUpLabel );
		statLabelList.Add( buildingDiscountLabel );
		statLabelList.Add( usageFeeDiscountLabel );
		statLabelList.Add( buildbuy_cotrolLabel );
		statLabelList.Add( bankruptProbLabel );
		statLabelList.Add( islandTurnUpLabel );
		statLabelList.Add( earnNenUpLabel );
		statLabelList.Add( hasNenUpLabel );
		statLabelList.Add( bonusIncomeUpLabel );
		statLabelList.Add( loanBonusUpLabel );

		// 스탯 Max 수치
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT );	// 주사위 조절 증가
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT );		// 주사위 운명 확률
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT );		// 초기 자금 증가
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT );		// 건물 건축 할인 증가
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT );			// 통행료 스킬 할인 증가
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT );		// 건물 매수증가

		// Entries 6 to 11 come from the dice stat table, which is why the display loop treats
		// index 6 and above as dice stats.
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT );
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT );
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT );
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT );
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT );
		statMaxNumList.Add( SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT );

		// 캐릭터 카드
		List< int > minIntDataListByCharacter = new List< int >();
		List< int > maxIntDataListByCharacter = new List< int >();

		// The card's grade selects the growth row whose MaxLevel bounds the character level
		// interpolation; the dice row's MaxEnhancing plays the same role for dice stats.
		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( charIdx, true );
		CCharGrowupInfo charGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade( charCardInfo.Grade );
		CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex( oopartsIdx );
		int maxLevel = charGrowupInfo.MaxLevel;
		int maxDiceLevel = diceInfo.MaxEnhancing;
		CharHero[] charHeros = userDeck.UserHeros;
		Oopart[] oparts = userDeck.UserOparts;

		// Min and max values are gathered only when card info exists, yet the display loop later
		// reads twelve entries from each list.
		if ( null != charCardInfo )
		{		
			// The badge sprite name is built from the grade, converted to text and lower-cased.
			m_CharacterGrade.spriteName = "img_badge_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( charCardInfo.Grade ).ToLower();

			CCharInfo charResInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( charCardInfo.ResIdx );
			if ( null != charResInfo )
			{
				m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString( charResInfo.CharNameStrIdx );
			}

			// The level text is a localized format string with the user level as its only
			// argument.
			m_CharacterLevel.text = string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 50 ), userLevel );

			int statDiceControlUPMin = charCardInfo.StatDiceControlUP_Min;
			int statDiceLuckyMin = charCardInfo.StatDiceLucky_Min;
			int statStartMoneyUPMin = charCardInfo.StatStartMoneyUP_Min;
			int statBuildCostDCMin = charCardInfo.StatBuildCostDC_Min;
			int statTollCostDCMin = charCardInfo.StatTollCostDC_Min;
			int statTakeOverDCMin = charCardInfo.StatTakeOverDC_Min;

			// Dice stat ranges come from the current dice's table row, not from the card, but they
			// go into the same lists right after the six character stats.
			int statGoldKeyLuckMin = diceInfo.StatGoldKeyLuck_Min;
			int statSalaryUPMin = diceInfo.StatSalaryUP_Min;
			int statGoldBonusUPMin = diceInfo.StatGoldBonusUP_Min;
			int statLoanBonusUPMin = diceInfo.StatLoanBonusUP_Min;
			int statIslandEscapeDCMin = diceInfo.StatIslandEscapeDC_Min;
			int statDiceDoubleUPMin = diceInfo.StatDiceDoubleUP_Min;

			minIntDataListByCharacter.Add( statDiceControlUPMin );
			minIntDataListByCharacter.Add( statDiceLuckyMin );
			minIntDataListByCharacter.Add( statStartMoneyUPMin );
			minIntDataListByCharacter.Add( statBuildCostDCMin );
			minIntDataListByCharacter.Add( statTollCostDCMin );
			minIntDataListByCharacter.Add( statTakeOverDCMin );

			minIntDataListByCharacter.Add( statGoldKeyLuckMin );
			minIntDataListByCharacter.Add( statSalaryUPMin );
			minIntDataListByCharacter.Add( statGoldBonusUPMin );
			minIntDataListByCharacter.Add( statLoanBonusUPMin );
			minIntDataListByCharacter.Add( statIslandEscapeDCMin );
			minIntDataListByCharacter.Add( statDiceDoubleUPMin );

			int statDiceControlUPMax = charCardInfo.StatDiceControlUP_Max;
			int statDiceLuckyMax = charCardInfo.StatDiceLucky_Max;
			int statStartMoneyUPMax = charCardInfo.StatStartMoneyUP_Max;
			int statBuildCostDCMax = charCardInfo.StatBuildCostDC_Max;
			int statTollCostDCMax = charCardInfo.StatTollCostDC_Max;
			int statTakeOverDCMax = charCardInfo.StatTakeOverDC_Max;

			int statGoldKeyLuckMax = diceInfo.StatGoldKeyLuck_Max;
			int statSalaryUPMax = diceInfo.StatSalaryUP_Max;
			int statGoldBonusUPMax = diceInfo.StatGoldBonusUP_Max;
			int statLoanBonusUPMax = diceInfo.StatLoanBonusUP_Max;
			int statIslandEscapeDCMax = diceInfo.StatIslandEscapeDC_Max;
			int statDiceDoubleUPMax = diceInfo.StatDiceDoubleUP_Max;

			maxIntDataListByCharacter.Add( statDiceControlUPMax );
			maxIntDataListByCharacter.Add( statDiceLuckyMax );
			maxIntDataListByCharacter.Add( statStartMoneyUPMax );
			maxIntDataListByCharacter.Add( statBuildCostDCMax );
			maxIntDataListByCharacter.Add( statTollCostDCMax );
			maxIntDataListByCharacter.Add( statTakeOverDCMax );

			maxIntDataListByCharacter.Add( statGoldKeyLuckMax );
			maxIntDataListByCharacter.Add( statSalaryUPMax );
			maxIntDataListByCharacter.Add( statGoldBonusUPMax );
			maxIntDataListByCharacter.Add( statLoanBonusUPMax );
			maxIntDataListByCharacter.Add( statIslandEscapeDCMax );
			maxIntDataListByCharacter.Add( statDiceDoubleUPMax );
		}

		// 유틸스 초기화
		List< int > minDataListByOparts = new List<int>();
		// Starts all twelve bonus slots at zero, so any stat that no oopart touches gets no bonus
		// and later shows a dash.
		for ( var i = 0; i < 12; i++ )
		{
			minDataListByOparts.Add( 0 );
		}
		
		// 유틸 카드 스탯 설정
		for ( int i = 0; i < oparts.Length; i++ )
		{
			int slotIdx = oparts[ i ].SlotIdx;
			int userOpartIdx = oparts[ i ].UserOpartIdx;
			int oopartIdx = oparts[ i ].OpartIdx;
			int level = oparts[ i ].Level;

			CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( oopartIdx, true );
			CCharOopartsSkillInfo oopartsSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx( oopartsInfo.Skill[0] );
			CCharOopartsGrowupInfo oopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade( oopartsInfo.grade );

			// levelGab counts the enhancement levels still missing: with MaxEnhance 5 and level 3
			// it is 2, and each missing level lowers a skill value by that parameter's per-level
			// step.
			int levelGab = oopartsGrowupInfo.MaxEnhance - level;
			
			// 스탯업
			if ( 2024 == oopartsSkillInfo.ConditionIdx )
			{
				// GetStat scales only the first action parameter, which gives a percentage bonus
				// for one stat slot.
				int stat = GetStat( oopartsSkillInfo, levelGab );
				
				// Each action writes one fixed slot, and assignment rather than addition means a
				// later oopart with the same action replaces the earlier value.
				if ( H_SKILL_ACTION.ACT_INCREASE_LUCKY_STAT_RATE == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 1 ] = stat; //통행료 감소
				}
				else if( H_SKILL_ACTION.ACT_INCREASE_CONTROL_STAT_RATE == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 0 ] = stat; //건물비용 감소
				}
				else if( H_SKILL_ACTION.ACT_DISCOUNT_ERECTION_STAT == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 3 ] = stat; //주사위조절.
				}
				else if( H_SKILL_ACTION.ACT_INCREASE_DOUBLE_STAT_RATE == oopartsSkillInfo.ActionIdx 
						|| H_SKILL_ACTION.ACT_INCREASE_DOUBLE_STAT_RATE_ADD_GOLD_BONUS == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 11 ] = stat; //매수비용.
				}
				else if( H_SKILL_ACTION.ACT_INCREASE_START_MONEY == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 2 ] = stat; //무인도탈출할인.
				}
				else if( H_SKILL_ACTION.ACT_DISCOUNT_TOLL == oopartsSkillInfo.ActionIdx )
				{
					minDataListByOparts[ 4 ] = stat; //파산확률 감소.
				}
				else
				{
					// Two-stat actions use GetStats, which skips -1 parameters, so statList[0] and
					// [1] are the first two real parameters; any other action that reaches here
					// writes no slot.
					List< int > statList = GetStats( oopartsSkillInfo, levelGab );

					if ( H_SKILL_ACTION.ACT_INCREASE_LUCKY_CONTROL_STAT_RATE == oopartsSkillInfo.ActionIdx )
					{
						minDataListByOparts[ 1 ] = statList[ 0 ];
						minDataListByOparts[ 0 ] = statList[ 1 ];
					}
					else if( H_SKILL_ACTION.ACT_INCREASE_CONTROL_LUCKY_STAT_RATE == oopartsSkillInfo.ActionIdx )
					{
						minDataListByOparts[ 0 ] = statList[ 0 ];
						minDataListByOparts[ 1 ] = statList[ 1 ];
					}
				}				
			}
		}

		if ( 0 < statLabelList.Count && 0 < statMaxNumList.Count )
		{
			for ( int i = 0; i < statLabelList.Count; i++ )
			{
				int minDice = minIntDataListByCharacter[ i ];
				int maxDice = maxIntDataListByCharacter[ i ];
				// The oopart value is a percentage: 15 becomes a ratio of 0.15.
				float bonusStatRatio = minDataListByOparts[ i ] / 100.0f;
                string statLabel = statLabelList[i];

                // Reparenting the dice header here makes it a grid child at the point where the
                // character rows end and the dice rows begin.
                if( i == 6 )
                {
                    m_DiceStatLabel.transform.SetParent( m_CharacterStatInfoGrid.transform );
                }

                    // Stats whose table minimum is zero or less get no row at all.
                    if (minDice > 0)
                    {
                        // 스탯업 UI
                        ItemUI_Character_Stat_Info_Ability characterStatInfo = Instantiate(m_CharacterStatPrefab, m_CharacterStatInfoGrid.transform);

						UISlider baseSlider = characterStatInfo.baseSlider;
						UISlider bonusSlider = characterStatInfo.bonusSlider;
						UILabel titleLabel = characterStatInfo.titleLabel;
						UILabel statBaseLabel = characterStatInfo.statBaseLabel;
						UILabel statBonusLabel = characterStatInfo.statBonusLabel;

						// Both sliders start empty, so each coroutine animates up from zero.
						baseSlider.value = 0;
						bonusSlider.value = 0;
						titleLabel.text = statLabel;

						int finalStat = 0;
						if ( i < 6 )
						{
							// Linear interpolation by character level in integer arithmetic: min
							// 10, max 40, level 4 and MaxLevel 10 give 10 + 3*30/9 = 20. Level 1
							// yields the min and MaxLevel yields the max. The division truncates
							// before the float cast, and MaxLevel must exceed 1 to avoid a
							// division by zero.
							finalStat = Mathf.FloorToInt( ( float )( minDice + ( userLevel - 1 ) * ( maxDice - minDice ) / ( maxLevel - 1 ) ) );
						}
						else
						{
							// Same interpolation for dice stats, driven by the dice level and the
							// dice's MaxEnhancing.
							finalStat = Mathf.FloorToInt( ( float )( minDice + ( diceLevel - 1 ) * ( maxDice - minDice ) / ( maxDiceLevel - 1 ) ) );
						}

						statBaseLabel.text = finalStat.ToString();

						// The base slider is scaled against the stat's MaxPT; the coroutine runs
						// on its own while this loop continues.
						StartCoroutine( coShowCharacterStatChange( baseSlider, finalStat, statMaxNumList[ i ] ) );

						if ( bonusStatRatio != 0.0f )
						{
							// Adds the floored percentage of the base: 20 with a ratio of 0.15
							// becomes 20 + 3 = 23. The label and the bonus slider show this total,
							// not the bonus alone.
							finalStat += Mathf.FloorToInt( finalStat * bonusStatRatio );

							statBonusLabel.text = finalStat.ToString();

							StartCoroutine( coShowCharacterStatChange( bonusSlider, finalStat, statMaxNumList[ i ] ) );
						}
						else
						{
							// A dash marks a stat with no oopart bonus, and its bonus slider stays
							// at zero.
							statBonusLabel.text = "-";
						}
					}
			}
		}

		// Laying out the grid after all rows exist places the stat rows and the dice header
		// together.
		m_CharacterStatInfoGrid.repositionNow = true;
		m_CharacterStatInfoGrid.Reposition();

		// 스킬

		SetSkillInfo( charHeros, oparts, charCardInfo );
	}

	private void SetSkillInfo( CharHero[] charHeroList, Oopart[] charOopartList, CCharCardInfo cardInfo )
	{
		bool	isHasHero		= false;
		bool	isHasOoparts	= false;

		// Slot info comes from the card grade; HeroSlot and OopartsSlot are indexed by each item's
		// position in the deck lists, so they must be at least as long as those lists.
		CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade( cardInfo.Grade );

		// With 2 heroes and 3 ooparts the background is (2 + 3 + 1) * 30 = 180 units high.
		m_InfoBG.height = ( charHeroList.Length + charOopartList.Length + 1 ) * 30;

		// 영웅 스킬
		if ( 0 < charHeroList.Length )
		{
			isHasHero = true;

			int[] slotInfo = charSlotInfo.HeroSlot;

			for ( int i = 0; i < charHeroList.Length; i++ )
			{
				int slotIdx = charHeroList[ i ].SlotIdx;
				int userHeroIdx = charHeroList[ i ].UserHeroIdx;
				int resIdx = charHeroList[ i ].ResIdx;
				int used = charHeroList[ i ].Used;
				int heroIdx = charHeroList[ i ].HeroIdx;
				int pieceCount = charHeroList[ i ].PieceCnt;

				// A row is created even when the hero's table data is missing, and its label then
				// keeps the prefab text.
				ItemUI_Character_Skill_Info itemHero = Instantiate( m_HeroSkillPrefab, m_CharacterSkillInfoGrid.transform );
				UILabel heroInfoLabel = itemHero.infoLabel;
				UILabel categoryLabel = itemHero.categoryLabel;
				CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx( heroIdx, true );
				if ( null != charHeroInfo )
				{
					if ( null != charHeroInfo.Skill && 0 < charHeroInfo.Skill.Length )
					{
						int skillIdx = charHeroInfo.Skill[ 0 ];
						CCharHeroSkillInfo charHeroSkillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx( skillIdx );
						if ( null != charHeroSkillInfo )
						{
							string skillText = string.Empty;
							// A slot value of -1 draws the skill in gray without a color tag;
							// otherwise the action text is tinted with an NGUI color tag.
							if ( slotInfo[ i ] == -1 )
							{
								skillText = SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ConditionStrIdx );
								skillText += SetHeroSkillText( charHeroSkillInfo );
								heroInfoLabel.color = Color.gray;
								categoryLabel.color = Color.gray;
							}
							else
							{
								skillText = SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ConditionStrIdx );
								skillText += "[00FFFFFF]" + SetHeroSkillText( charHeroSkillInfo );
							}

							heroInfoLabel.text = skillText;
						}
						else
						{
							// Missing skill data shows a localized message in red instead.
							heroInfoLabel.text = string.Format( "[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI2, 176 ) );
						}
					}
				}
			}
		}

		// 유틸 스킬
		if ( 0 < charOopartList.Length )
		{
			isHasOoparts = true;
			int[] slotInfo = charSlotInfo.OopartsSlot;

			for ( int i = 0; i < charOopartList.Length; i++ )
			{
				int slotIdx = charOopartList[ i ].SlotIdx;
				int userOpartIdx = charOopartList[ i ].UserOpartIdx;
				int oopartIdx = charOopartList[ i ].OpartIdx;
				int used = charOopartList[ i ].Used;
				int level = charOopartList[ i ].Level;
				// As with heroes, the row exists even when the table lookups below fail.
				ItemUI_Character_Skill_Info itemOoparts = Instantiate( m_OopartsPrefab, m_CharacterSkillInfoGrid.transform );
				UILabel oopartsInfoLabel = itemOoparts.infoLabel;
				UILabel categoryLabel = itemOoparts.categoryLabel;

				CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( oopartIdx, true );
				if ( null != oopartsInfo )
				{
					CCharOopartsGrowupInfo oopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade( oopartsInfo.grade );
					if ( null != oopartsGrowupInfo )
					{
						CCharOopartsSkillInfo oopartsSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx( oopartsInfo.Skill[ 0 ] );
						if ( null != oopartsSkillInfo )
						{
							string skillText = string.Empty;
							// The activation chance drops per missing level: Sprob 50, SProbANum 5
							// and levelGab 2 give 50 - 10 = 40.
							int skillProb = oopartsSkillInfo.Sprob - ( ( oopartsGrowupInfo.MaxEnhance - level ) * oopartsSkillInfo.SProbANum );
							if ( slotInfo[ i ] == -1 )
							{
								skillText = SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ConditionStrIdx );
								skillText += SetOopartsSkillText( oopartsSkillInfo, ( oopartsGrowupInfo.MaxEnhance - level ) );

								// The scaled chance is used only when the per-level step is
								// positive; otherwise the table chance is shown unchanged.
								if ( oopartsSkillInfo.SProbANum > 0 )
								{
									skillText += string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 747 ), skillProb );
								}
								else
								{
									skillText += string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 747 ), oopartsSkillInfo.Sprob );
								}

								oopartsInfoLabel.color = Color.gray;
								categoryLabel.color = Color.gray;
							}
							else
							{
								skillText = SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ConditionStrIdx );
								// Unlike the hero branch, each tinted segment here is closed with
								// [-].
								skillText += "[9BC1FFFF]" + SetOopartsSkillText( oopartsSkillInfo, ( oopartsGrowupInfo.MaxEnhance - level ) ) + "[-]";

								if ( oopartsSkillInfo.SProbANum > 0 )
								{
									skillText += "[FF5565FF]" + string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 747 ), skillProb ) + "[-]";
								}
								else
								{
									skillText += "[FF5565FF]" + string.Format( SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI, 747 ), oopartsSkillInfo.Sprob ) + "[-]";
								}
							}

							oopartsInfoLabel.text = skillText;
						}
					}
				}
			}
		}

		// Grid layout runs only when at least one skill row was created.
		if ( true == isHasHero || true == isHasOoparts )
		{
			m_CharacterSkillInfoGrid.repositionNow = true;
			m_CharacterSkillInfoGrid.Reposition();
		}
	}

	private string SetHeroSkillText( CCharHeroSkillInfo charHeroSkillInfo )
	{
		string text = string.Empty;

		// The number of arguments passed to the action's format string depends on the first -1
		// among the first three parameters: none, one, two or three. Aparam therefore needs at
		// least three entries.
		int skillParam1 = charHeroSkillInfo.Aparam[ 0 ];
		int skillParam2 = charHeroSkillInfo.Aparam[ 1 ];
		int skillParam3 = charHeroSkillInfo.Aparam[ 2 ];

		// For any parameter values exactly one branch matches, so the branching never leaves text
		// empty.
		if ( skillParam1 == -1 )
		{
			text = SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ActionStrIdx );
		}
		else if ( skillParam1 != -1 && skillParam2 == -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ActionStrIdx ), skillParam1 );
		}
		else if ( skillParam2 != -1 && skillParam3 == -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ActionStrIdx ), skillParam1, skillParam2 );
		}
		else if ( skillParam3 != -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( charHeroSkillInfo.ActionStrIdx ), skillParam1, skillParam2, skillParam3 );
		}

		return text;
	}

	private int GetStat( CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
	{
		// Returns the first parameter reduced by levelGab steps of its per-level value, and -1
		// marks a value that does not scale. For example, Aparam 20, aNumP 2 and levelGab 2 give
		// 16, while at full enhancement levelGab is 0 and 20 is returned.
		int requireValue = oopartsSkillInfo.Aparam[ 0 ];

		int level = oopartsSkillInfo.aNumP[ 0 ];

		int retValue = requireValue;

		if ( level != -1 )
		{
			retValue = requireValue - ( levelGab * level );
		}

		return retValue;
	}

	private List< int > GetStats( CCharOopartsSkillInfo oopartsSkillInfo, int levelGab )
	{
		// Applies the same scaling to every parameter, but -1 parameters are skipped rather than
		// stored, so positions shift: with parameters 12, -1, 8 the second list entry comes from
		// the third parameter.
		List< int > retValueList = new List<int>();

		for ( int i = 0; i < oopartsSkillInfo.Aparam.Length; i++ )
		{
			if ( oopartsSkillInfo.Aparam[ i ] != -1 )
			{
				int requireValue = oopartsSkillInfo.Aparam[ i ];
				int level = oopartsSkillInfo.aNumP[ i ];
				if ( level != -1 )
				{
					retValueList.Add( requireValue - ( levelGab * level ) );
				}
				else
				{
					retValueList.Add( requireValue );
				}
			}
		}

		return retValueList;
	}

	private string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
	{
		string text = string.Empty;

		int skillParam1 = oopartsSkillInfo.Aparam[ 0 ];
		int skillParam2 = oopartsSkillInfo.Aparam[ 1 ];
		int skillParam3 = oopartsSkillInfo.Aparam[ 2 ];
		int skillParamLevel1 = oopartsSkillInfo.aNumP[ 0 ];
		int skillParamLevel2 = oopartsSkillInfo.aNumP[ 1 ];
		int skillParamLevel3 = oopartsSkillInfo.aNumP[ 2 ];
		// Works like SetHeroSkillText, but each shown value is reduced by levelGab steps. The
		// argument count still follows the raw parameters, so a value whose parameter is -1 is
		// never shown.
		int statValue1 = skillParam1;
		int statValue2 = skillParam2;
		int statValue3 = skillParam3;

		if ( skillParamLevel1 != -1 )
		{
			// A parameter of 30 with step 3 and levelGab 2 is shown as 24.
			statValue1 = skillParam1 - ( levelGab * skillParamLevel1 );
		}

		if ( skillParamLevel2 != -1 )
		{
			statValue2 = skillParam2 - ( levelGab * skillParamLevel2 );
		}

		if ( skillParamLevel3 != -1 )
		{
			statValue3 = skillParam3 - ( levelGab * skillParamLevel3 );
		}

		if ( skillParam1 == -1 )
		{
			text = SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ActionStrIdx );
		}
		else if ( skillParam1 != -1 && skillParam2 == -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ActionStrIdx ), statValue1 );
		}
		else if ( skillParam2 != -1 && skillParam3 == -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ActionStrIdx ), statValue1, statValue2 );
		}
		else if ( skillParam3 != -1 )
		{
			text = string.Format( SingletonGO<StrMGR>.Instance.GetString( oopartsSkillInfo.ActionStrIdx ), statValue1, statValue2, statValue3 );
		}

		return text;
	}

	private IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
	{
		// Eases the slider toward target over max. Lerp clamps its t at 1, and timer grows by 1.5
		// times each resumed frame's deltaTime, so the target is reached once timer hits 1.
		// loopTimeLimit ends the loop if float equality never holds.
		float loopTimeLimit = 2.0f;
		float speed = 1.5f;
		float timer = 0f;
		float sliderCurrentValue = slider.value;
		// Float division: target 20 with max 100 gives 0.2, and a zero max gives infinity or NaN
		// rather than an exception.
		float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

		while (true)
		{
			// The value uses timer before it advances, so the first step rewrites the starting
			// value.
			float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
			timer = timer + Time.deltaTime * speed;
			slider.value = value;

			if (slider.value == sliderChangeValue ||
				timer > loopTimeLimit)
			{
				// Snaps to the exact target, so the timeout exit also ends on the right value.
				slider.value = sliderChangeValue;
				break;
			}

			yield return new WaitForSeconds(0.01f);
		}

		yield return null;
	}

	protected override void BackButton()
	{
		// The back key closes the view the same way as the close button.
		OnClickOnShowAbilityClose();
	}
}
