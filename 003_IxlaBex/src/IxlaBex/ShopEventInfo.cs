/*
 * Holds one shop event's data as read from a byte stream and answers time and eligibility
 * questions about it. Deserialize reads the raw fields and then derives dtStartTime and
 * dtExpireTime from the two Int64 times; DataCopy copies all eleven fields, the derived times
 * included. IsEnableEventTime and CheckData compare those derived times against DateTime.Now, so
 * their answers are meaningful only after one of those two methods has filled them. GetEventDesc
 * turns attach_type and attach_value into a display string using localized text templates and game
 * data lookups.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
public class ShopEventInfo : SerializedObject
{
	public ulong event_no;
	public uint product_no;
	/// <summary>
	/// Compared against fcE_SHOP_EVENT_TYPE values; CheckData requires it to lie strictly between
	/// NONE and SHOP_EVENT_MAX.
	/// </summary>
	public uint event_type;
	public uint season_no;
	/// <summary>
	/// Consulted only by IsEnableEventTime, and only when event_type is SHOP_EVENT_LIMIT_BIT.
	/// </summary>
	public uint max_buy_cnt;
	/// <summary>
	/// Cast to fcE_PRESENT_TYPE in GetEventDesc to choose the description template.
	/// </summary>
	public byte attach_type;
	/// <summary>
	/// Its meaning depends on attach_type: in the GetEventDesc cases it is an amount, a character
	/// or item data id, a grade, or a duration in seconds.
	/// </summary>
	public uint attach_value;
	/// <summary>
	/// Raw value from the stream; Deserialize converts it into dtStartTime with
	/// fcGlobalObject.ConvertDateTime.
	/// </summary>
	public Int64 start_time;
	public Int64 expire_time;
	/// <summary>
	/// These derived fields are not read from the stream; Deserialize or DataCopy sets them, and
	/// every time check uses them.
	/// </summary>
	public System.DateTime dtStartTime;
	public System.DateTime dtExpireTime;

	/// <summary>
	/// Copies every field including the derived DateTimes, so the copy can answer time checks
	/// without converting the raw times again; a null original throws on the first field access.
	/// </summary>
	public void DataCopy(ShopEventInfo original)
	{
		this.event_no = original.event_no;
		this.product_no = original.product_no;
		this.event_type = original.event_type;
		this.season_no = original.season_no;
		this.max_buy_cnt = original.max_buy_cnt;
		this.attach_type = original.attach_type;
		this.attach_value = original.attach_value;
		this.start_time = original.start_time;
		this.expire_time = original.expire_time;
		this.dtStartTime = original.dtStartTime;
		this.dtExpireTime = original.dtExpireTime;
	}

	/// <summary>
	/// Reads nine values in a fixed order that must match the stream layout, then derives the two
	/// DateTime fields, which must come after the reads because the derivation uses the freshly
	/// read times.
	/// </summary>
	public void Deserialize(ref ByteStream stream)
	{
		// event_no is read before product_no here, the reverse of the order in ShopEventHistory.
		event_no = (ulong)Deserialize(ref stream, event_no);
		product_no = (uint)Deserialize(ref stream, product_no);
		event_type = (uint)Deserialize(ref stream, event_type);
		season_no = (uint)Deserialize(ref stream, season_no);
		max_buy_cnt = (uint)Deserialize(ref stream, max_buy_cnt);
		attach_type = (byte)Deserialize(ref stream, attach_type);
		attach_value = (uint)Deserialize(ref stream, attach_value);
		start_time = (Int64)Deserialize(ref stream, start_time);
		expire_time = (Int64)Deserialize(ref stream, expire_time);
		
		// Converting once here lets the time checks compare DateTime values instead of converting
		// on every call.
		dtStartTime = fcGlobalObject.ConvertDateTime(start_time);
		dtExpireTime = fcGlobalObject.ConvertDateTime(expire_time);
	}

	/// <summary>
	/// Returns true only while the event has started and not yet expired and, when isCheckBuyCount
	/// is true, the purchase count looked up in fcPlayerInfo by product, event and season numbers
	/// still allows another buy.
	/// </summary>
	public bool IsEnableEventTime(bool isCheckBuyCount = true)
	{
		// A start time still in the future gives a positive difference, so the event is not open
		// yet; a start time exactly equal to now counts as started.
		if((dtStartTime - DateTime.Now).TotalSeconds > 0d)
			return false;

		// Expiry is exclusive: once now reaches dtExpireTime the event counts as closed.
		if((dtExpireTime - DateTime.Now).TotalSeconds <= 0d)
			return false;

		if(isCheckBuyCount == true)
		{ 
			// This lookup runs only when buy counts are checked, so passing false skips the
			// player-info query entirely.
			int nHistoryCount = fcSingleton<fcPlayerInfo>.Instance.GetShopEventHistoryBuyCount((int)product_no, (int)event_no, (int)season_no);				
			// NO_LIMIT_BIT events close after any recorded purchase, and LIMIT_BIT events close
			// once the count reaches max_buy_cnt: with a max of 3, a history of 3 returns false
			// while a history of 2 passes. Other event types skip this test.
			if( (event_type == (int)fcE_SHOP_EVENT_TYPE.SHOP_EVENT_NO_LIMIT_BIT && nHistoryCount > 0) ||
				(event_type == (int)fcE_SHOP_EVENT_TYPE.SHOP_EVENT_LIMIT_BIT && nHistoryCount >= max_buy_cnt) 
			)
				return false;
		}

		// Reached only when both time checks pass and the buy-count test did not reject.
		return true;
	}

	/// <summary>
	/// Checks that the event has not expired and that event_type is a known value; unlike
	/// IsEnableEventTime it ignores the start time and purchase history, so an event that has not
	/// begun yet can still pass.
	/// </summary>
	public bool CheckData()
	{
		// 이벤트 종료
		if((dtExpireTime - DateTime.Now).TotalSeconds <= 0d)
			return false;

		// Both bounds are exclusive: NONE and SHOP_EVENT_MAX themselves are rejected, as is
		// anything outside them.
		if(event_type <= (int)fcE_SHOP_EVENT_TYPE.NONE || event_type >= (int)fcE_SHOP_EVENT_TYPE.SHOP_EVENT_MAX)	
			return false;

		return true;
	}


	/// <summary>
	/// Builds a display line for the attached reward by choosing a localized template from
	/// attach_type and substituting its placeholders; every path ends in GetEmoticon before
	/// returning.
	/// </summary>
	public string GetEventDesc()
	{ 		
		// Stays empty for types with no case, for cases that only break, and when a hero or item
		// lookup finds nothing.
		string strValueText = string.Empty;

		// attach_type is cast straight to fcE_PRESENT_TYPE, so a value that matches no case leaves
		// the switch with no text.
		switch((fcE_PRESENT_TYPE)attach_type)
		{ 
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 캐럿
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Carat:
			case fcE_PRESENT_TYPE.CaratReward:
			case fcE_PRESENT_TYPE.PT_CaratPresent:
				// The three carat kinds above share one template; attach_value is an amount,
				// formatted by ConvertNumberToString and put in place of {Value}.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_CashShop_AddCarat").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 명예
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Honor:
				// Honor, gold, stamina and energy all follow the same amount-in-{Value} pattern,
				// each with its own template key.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddHonor").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;
			
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 골드
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Gold:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddGold").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 스테미나
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Stamina:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddStamina").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 배터리
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Energy:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddEnergy").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 히어로
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.HeroKey:
			case fcE_PRESENT_TYPE.RewardHero:
					// Here attach_value is a character data id; when no data is found the text
					// stays empty instead of showing an unfilled template.
					fcDataInfoCharacter pDataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)attach_value, fcE_DATAINFO_TYPE.Character);
					if(pDataInfoCharacter != null)
					{
						strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddHero2");
						// The color comes from the character's grade, and {Value} becomes the
						// grade name, a space, then m_strName.
						strValueText = strValueText.Replace("{Color}", fcGAME_TYPE.GetColorForString(pDataInfoCharacter.m_eGradeType));
						strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.GetGradeName(pDataInfoCharacter.m_eGradeType) + " " + pDataInfoCharacter.m_strName);
					}
				break;



			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 아이템키(장비) _CaratGradeItem
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ItemKey: // 아이템 1개 뿌리기

				// Uses the same lookup pattern as the hero case but against item data; a missing
				// item leaves the text empty.
				fcDataInfoItem pDataInfoItem =fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)attach_value,fcE_DATAINFO_TYPE.Item);
				if(pDataInfoItem != null)
				{
					strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddItem");
					strValueText = strValueText.Replace("{Color}", fcGAME_TYPE.GetColorForString(pDataInfoItem.m_eGradeType));
					strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.GetGradeName(pDataInfoItem.m_eGradeType) + " " + pDataInfoItem.m_strName);
				}
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 등급 랜덤(히어로) HeroByProb
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.HeroGrade:

				// attach_value is cast to a grade and the enum's ToString name is appended to the
				// key, so each grade has its own template; a value that is not a defined member
				// puts its number in the key instead.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddHero_" + ((fcE_GRADE_TYPE)attach_value).ToString());				
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 등급 랜덤(아이템) CaratGradeItem
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ItemGrade:
				
				// Uses the same grade-keyed scheme as the hero grade case, but with item
				// templates.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddItem_" + ((fcE_GRADE_TYPE)attach_value).ToString());				
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)attach_value));
				break;


			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 다크 하드늄
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.HardniumDark:
				// The hardnium, time attack point, promotion stone, dark coin and item piece cases
				// all substitute a formatted amount for {Value}.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddHardniumDark");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 그린 하드늄
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.HardniumGreen:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddHardniumGreen");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 타임어택 포인트
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.TimeAttackPoint:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddTimeAttackPoint");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;


			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 랜덤 박스
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.RandomBox:
				// This template takes no value, so attach_value is ignored.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddRandombox");
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 4배 가속
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.Speed4X:
				// Each duration case declares its own variable names because locals in one switch
				// section share the scope of the whole switch block.
				int nDay, nHour, nMin, nSec;
				// attach_value is treated as seconds and split into days, hours, minutes and
				// seconds, which GetTimeString then fills into the template.
				fcFormula.ConvertTimeInfoSeconds((int)attach_value, out nDay, out nHour, out nMin, out nSec);
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddSpeed4X");
				// Every duration case passes the same trailing true to GetTimeString, so they
				// differ only in template key.
				strValueText = fcSingleton<fcGameText>.Instance.GetTimeString(strValueText, nDay, nHour, nMin, nSec, true);			
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 경험치 배가 50
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ExpandExp50:
				int nDay2, nHour2, nMin2, nSec2;
				fcFormula.ConvertTimeInfoSeconds((int)attach_value, out nDay2, out nHour2, out nMin2, out nSec2);
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddExpandExp50");
				strValueText = fcSingleton<fcGameText>.Instance.GetTimeString(strValueText, nDay2,nHour2,nMin2,nSec2,true);			
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 경험치 배가 100
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ExpandExp100:
				int nDay3, nHour3, nMin3, nSec3;
				fcFormula.ConvertTimeInfoSeconds((int)attach_value, out nDay3, out nHour3, out nMin3, out nSec3);
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddExpandExp100");
				strValueText = fcSingleton<fcGameText>.Instance.GetTimeString(strValueText, nDay3,nHour3,nMin3,nSec3,true);			
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 초월진화석 1종(강화된 초월 진화석)
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_StrongPromotionStone:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddStrongPromotionStone");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 초월진화석 2종(신비한 초월 진화석)
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddUnKnownPromotionStone");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 고급초월진화석(초월자의 진화석)
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_TranscendentalersStone:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddTranscendStone");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 다크코인
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_DarkCoin:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddDarkCoin");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 미션 히어로 키 - 확률적으로 얻을 수 있는 히어로
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_CaratHeroKey:
			case fcE_PRESENT_TYPE.PT_CaratHeroListKey:
				// 보내지 않는 타입
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 경험치 배가 200
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ExpandExp200:
				// Handled the same way as Speed4X, but with the 200 template key.
				int nDay4, nHour4, nMin4, nSec4;
				fcFormula.ConvertTimeInfoSeconds((int)attach_value, out nDay4, out nHour4, out nMin4, out nSec4);
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddExpandExp200");
				strValueText = fcSingleton<fcGameText>.Instance.GetTimeString(strValueText, nDay4,nHour4,nMin4,nSec4,true);			
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 경험치 배가 400
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.ExpandExp400:
				int nDay5, nHour5, nMin5, nSec5;
				fcFormula.ConvertTimeInfoSeconds((int)attach_value, out nDay5, out nHour5, out nMin5, out nSec5);
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddExpandExp400");
				strValueText = fcSingleton<fcGameText>.Instance.GetTimeString(strValueText, nDay5,nHour5,nMin5,nSec5,true);			
				break;


			// 서버 미션 관련
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 히어로키 - 지정된 히어로가 아닌 특정 확률로만 리워드가 나옴
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.MisisonHeroKey:
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 아이템 키
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.MissionItemKey:
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 레전드 아이템 조각
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.MissionLegendItemPiece:
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 유니크 아이템 조각
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.MissionUniqueItemPiece:
				// The four mission types above produce no text, so the result stays empty.
				break;

			/////////////////////////////////////////////////////////////////
			//레전드 아이템 실버조각
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_LegendItemPiece:
				// Legend and unique piece counts use the same amount pattern as the currencies.
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddLegendItemPiece");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 유니크 아이템 골드 조각 
			////////////////////////////////////////////////////////////////////////////////////////////////////
			case fcE_PRESENT_TYPE.PT_UniqueItemPiece:
				strValueText = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_AddUniqueItemPiece");
				strValueText = strValueText.Replace("{Value}", fcGAME_TYPE.ConvertNumberToString((int)attach_value));
				break;

			////////////////////////////////////////////////////////////////////////////////////////////////////
			// 콜렉션 히어로 키 - 수집 탭에 있는 특정 히어로 1종류(지정됨)
			////////////////////////////////////////////////////////////////////////////////////////////////////
			
			case fcE_PRESENT_TYPE.PT_CollectionHeroKey:
				// 보내지 않는 타입
				break;
			}
		// Applied even when the text is empty, so every path returns GetEmoticon's output.
		strValueText = fcSingleton<fcUIManager>.Instance.GetEmoticon(strValueText);		
		return strValueText;
	}
}
}
