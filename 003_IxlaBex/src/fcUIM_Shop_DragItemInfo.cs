/*
 * A shop-item card: Awake looks up its child widgets by name, sets up an icon bob tween and a
 * spinning backlight, and hides the sold-out, loading and legend-hero panels. SetData is the entry
 * point for each item. It resets every widget, works out the displayed price and writes it back
 * into the item info, fills in the item by category, then starts at most one 0.1 s repeating
 * updater that tracks free-buy, daily-count or cooldown state. Clicking the card checks limits and
 * currency and opens a confirmation box whose OK callback sends the purchase packet. Several
 * methods rewrite _info.m_iPrice, so the last value written is the one the purchase sends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using IxlaBex;

public class fcUIM_Shop_DragItemInfo : MonoBehaviour
{
	private fcE_SHOPITEM_CATEGORY 	_fsp_ShopType;
	private UISprite				_scIcon;
	private UILabel					_scName;
	private UILabel					_scDesc;
	private UILabel					_scPrice;
	private UILabel					_scSaleDesc;
	private UISprite				_scSaleDescLine;
	private UILabel					_scSaleValue;
	private UISprite				_scEvent;
	private UISprite				_scStarLeft;
	private UISprite				_scStarRight;
	private UISprite				_scStarMoire;
	private UISprite				_scDiscountLabel;
	private UISprite				_scBuyType;
	private UISprite				_scItemToolTip;
	/// <summary>
	/// Child name of the tooltip sprite. It is used to find the sprite, to register the press and
	/// release handlers, and to match the name in Event_MouseButtonPress, so all three stay in step
	/// only while they share this one value.
	/// </summary>
	private string					_strItemToolTip = "ToolTip";
	private UISprite				_scInactiveBG;
	private UILabel					_scInactivePrice;
	private UISprite				_scItemType;
	private GameObject				_goMaterialTag;
	private UISprite				_scMaterialIcon;
	private UILabel					_scMaterialAmount;	

	private string					_strBeginnerString = string.Empty;
	/// <summary>
	/// The item this card currently shows, assigned by SetData. Every other method dereferences it
	/// without a null check, so SetData must run before any of them, including OnClick and the
	/// repeating updaters.
	/// </summary>
	private fcUIM_Shop_ItemInfo		_info;
	/// <summary>
	/// Rebuilt from empty on every RefreshShopEventInfo tick. It holds the newline-joined
	/// descriptions of the shop events that currently apply.
	/// </summary>
	private string					_shopEventItemDesc = string.Empty;

    //Legend 지원자
    private fcUIM_Shop_DragItemLegendRandomHero _scLegendHeroInfo;

    /// <summary>
    /// Sold-out overlay and loading spinner. Both are hidden in Awake and again at each SetData,
    /// and only RefreshRandomShpoInfo turns them on for the legend random hero item.
    /// </summary>
    private GameObject _goSoldOut;
    private GameObject _goItemLoading;

    /// <summary>
    /// Icon bob and backlight spin. They are set up in Awake, and only the bob is started, in
    /// Start.
    /// </summary>
    TweenPosition _tweenPosition;
    TweenRotation _tweenRotation;

    /// <summary>
    /// Final price that SetData computes. The free-buy updater uses it to put the paid price back
    /// on the label after it has shown the free-cost text.
    /// </summary>
    private int _resultPrice = 0;

    public fcUIM_Shop_ItemInfo p_info { get { return _info; } }
	// Use this for initialization
	void Awake () 
	{
		// The icon must exist, because its GameObject is read on the next line to find or add the
		// bob tween.
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "Icon", ref _scIcon, false);

		// An existing TweenPosition is kept as configured. Only a newly added one gets the
		// defaults below.
		_tweenPosition = _scIcon.gameObject.GetComponent<TweenPosition>();

		if(_tweenPosition == null)
		{
			_tweenPosition = _scIcon.gameObject.AddComponent<TweenPosition>();
			// The start point is taken from the icon's position at Awake. The tween moves the icon
			// 5 units up and back, taking 2 s each way, along a linear curve.
			_tweenPosition.from = _scIcon.gameObject.transform.localPosition;
			_tweenPosition.to = _scIcon.gameObject.transform.localPosition + new Vector3 (0, 5, 0);
			_tweenPosition.duration = 2f;
			_tweenPosition.style = UITweener.Style.PingPong;
			_tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		}

		// When the backlight has a TweenRotation, it turns to -360 on Z over 30 s and loops, which
		// makes one full turn every 30 s. The start angle is left as the component already has it.
		fcSingleton<fcUIManager>.Instance.FindComponent<TweenRotation>( gameObject, "BackLight", ref _tweenRotation, true);

		if(_tweenRotation)
		{
			_tweenRotation.to = new Vector3 (0,0 ,-360);
			_tweenRotation.duration = 30f;
			_tweenRotation.style = UITweener.Style.Loop;
		}

		


		// Each widget is looked up by its exact child name, so renaming a child in the prefab
		// breaks the matching field.
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "Name", ref _scName, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "Desc", ref _scDesc, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "Price", ref _scPrice, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "BuyType", ref _scBuyType, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "Discountdesc", ref _scSaleDesc, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "DiscountLine", ref _scSaleDescLine, false);		
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "SaleValue", ref _scSaleValue, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "Event", ref _scEvent, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "Star_Left", ref _scStarLeft, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "Star_Right", ref _scStarRight, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "LevelIconBG", ref _scStarMoire, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "DiscountEvent", ref _scDiscountLabel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( gameObject, "inactivePrice", ref _scInactivePrice, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "inactiveBG", ref _scInactiveBG, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, "ItemType", ref _scItemType, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( gameObject, _strItemToolTip, ref _scItemToolTip, false);
		// The material icon and amount are searched under the MaterialTag child rather than the
		// card root. The tag must therefore exist before these two lookups.
		_goMaterialTag = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MaterialTag");
		fcSingleton<fcUIManager>.Instance.FindComponent <UISprite>( _goMaterialTag, "MaterialIcon", ref _scMaterialIcon, false);
		fcSingleton<fcUIManager>.Instance.FindComponent <UILabel>( _goMaterialTag, "Amount", ref _scMaterialAmount, false);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Shop_DragItemLegendRandomHero>(gameObject, "LegendHeroInvite", ref _scLegendHeroInfo, true);
        // The legend panel's Btn_Refresh is wired with this card's GameObject as the last
        // argument, and Event_Click below handles that button name.
        fcUIEventButtonClick.AddCompoent(_scLegendHeroInfo.gameObject, "Btn_Refresh", true, gameObject);
        // The legend panel starts hidden. RefreshRandomShpoInfo shows it only for the legend
        // random hero item.
        _scLegendHeroInfo.gameObject.SetActive(false);

        // Pressing and releasing the tooltip child reaches Event_MouseButtonPress and
        // Event_MouseButtonUp with the name stored in _strItemToolTip.
        fcUIEventButtonPressUP.AddCompoent(gameObject, _strItemToolTip, true, null);

		_goSoldOut = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "SoldOut");
		_goSoldOut.SetActive(false);

		_goItemLoading = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "LoadingIcon");
		_goItemLoading.SetActive(false);
	}

	void Start()
	{
		// Runs after Awake, so the tween is already found or added by this point.
		if(_tweenPosition)
		{
			_tweenPosition.Play();
		}
	}
	
	/// <summary>
	/// Scans only the first reward list of the item's reward group, keyed by m_iParam. It keeps the
	/// lowest and highest reward key among grade and hero-class rewards, using -1 to mean that none
	/// has been seen yet. If any reward of another type is met, it returns at once and the stars
	/// stay hidden as SetData left them. For example, keys 3, 5 and 4 give min 3 and max 5. The
	/// left star shows the min and the right star shows the max.
	/// </summary>
	public void SetGradeSprite()
	{
		int minStar = -1;
		int maxStar = -1;
		fcDataRewardGroup rewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(_info.m_iParam);
		if(rewardGroup.p_RewardGroupCount > 0)
		{
			if(rewardGroup._RewardGroupList[0]._RewardList.Count > 0)
			{
				for(int i=0;i<rewardGroup._RewardGroupList[0]._RewardList.Count;i++)
				{
					fcDataInfoReward reward = rewardGroup._RewardGroupList[0]._RewardList[i];

                    if (reward.m_eRewardType == fcE_REWARD_TYPE.HeroGrade
                        || reward.m_eRewardType == fcE_REWARD_TYPE.ItemGrade
                        )
                    {
						int grade = reward.m_iRewardKey;
						// The -1 check lets the first qualifying key replace the sentinel. After
						// that the value only moves down for min, or up for max.
						minStar = grade < minStar || minStar == -1 ? grade : minStar;
						maxStar = grade > maxStar || maxStar == -1 ? grade : maxStar;
					}
                    else if (reward.m_eRewardType == fcE_REWARD_TYPE.HeroAttacker
                        || reward.m_eRewardType == fcE_REWARD_TYPE.HeroDefender
                        || reward.m_eRewardType == fcE_REWARD_TYPE.HeroSupporter
                        || reward.m_eRewardType == fcE_REWARD_TYPE.HeroHyrid
                        || reward.m_eRewardType == fcE_REWARD_TYPE.HeroSummon
                        || reward.m_eRewardType == fcE_REWARD_TYPE.HeroContinent
                        )
					{
						int rewardClass = reward.m_iRewardKey;
						minStar = rewardClass < minStar || minStar == -1 ? rewardClass : minStar;
						maxStar = rewardClass > maxStar || maxStar == -1 ? rewardClass : maxStar;
					}
					else
					{
						return;
					}
				}
			}
		}
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarLeft.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarRight.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarMoire.gameObject, true);
		// The sprite name is "UI_Star" followed by the grade enum's member name, so the atlas
		// needs a sprite for every grade that a reward key can hold.
		string grade1 = "UI_Star" + ((fcE_GRADE_TYPE)minStar).ToString();
		_scStarLeft.spriteName = grade1;
		grade1 = "UI_Star" + ((fcE_GRADE_TYPE)maxStar).ToString();
		_scStarRight.spriteName = grade1;
	}

	/// <summary>
	/// Applies only to carat items, and only while the player's big-sale deadline is still in the
	/// future. It appends the bonus text to the description and shows the carat-style event tag.
	/// </summary>
	public void SetBigSaleEvent()
	{
		fcUIM_Shop_Carat dataInfo = _info as fcUIM_Shop_Carat;

		if(dataInfo == null)
			return;
		if(fcSingleton<fcPlayerInfo>.Instance.m_dtRemainBigSaleShopTime > DateTime.Now)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("BigSaleShop_ItemDesc");
			int gold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetBigEventShopGoldValue(dataInfo.m_ItemData.m_iCaratCount);
			// bonus = carat count × per-carat gold value × rate / 100, in integer math evaluated
			// left to right, so the division comes last and truncates. For example, 100 carats, a
			// value of 10 and a rate of 50 give 100*10*50/100 = 500.
			gold = dataInfo.m_ItemData.m_iCaratCount * gold * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iBigEventShopRate/100;
			str = str.Replace ("{n}", fcGAME_TYPE.ConvertNumberToString(gold));

            // The text is appended, not assigned. Callers clear _scDesc.text beforehand so that
            // text from an earlier item is not carried over.
            _scDesc.text += str;

			fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
			SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"), true);
		}
	}

	/// <summary>
	/// Lays out hero items. The legend random hero takes its own path through the server-backed
	/// shop info, and the other hero types get grade stars, an optional class icon and the
	/// hero-shop event text.
	/// </summary>
	public void SetHeroData()
	{

        //유니크는 보여주지 않는다. //유니크는 정보가 더 있지 않음. #13584
        _scIcon.gameObject.SetActive( _info.m_eType != fcE_SHOPITEM_TYPE.LegendRandomHero );
        _scStarLeft.gameObject.SetActive( _info.m_eType != fcE_SHOPITEM_TYPE.LegendRandomHero );
        _scStarRight.gameObject.SetActive( _info.m_eType != fcE_SHOPITEM_TYPE.LegendRandomHero );

        // The cached legend shop info is dropped on every SetData. RefreshRandomShpoInfo then
        // finds none, shows the loading state and asks the server for fresh data.
        if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
        {
            //무조건 초기화~ #22774
            fcSingleton<fcPlayerInfo>.Instance.RemoveLegendRandomShopInfo(_info.m_iKey);
            RefreshRandomShpoInfo();
            return;
        }

        SetGradeSprite();

		// Only class-specific hero types get a class badge. A type not listed in the switch ends
		// with an empty sprite name, and HeroSummon reuses the hybrid icon.
		if(_info.m_eType != fcE_SHOPITEM_TYPE.HeroList &&
           _info.m_eType != fcE_SHOPITEM_TYPE.Hero &&
           _info.m_eType != fcE_SHOPITEM_TYPE.NoviceRandomHero
            )
		{
			string strTrainer = string.Empty;
			switch(_info.m_eType)
			{
			case fcE_SHOPITEM_TYPE.HeroAttacker:
				strTrainer = "UI_FighterIcon";
				break;
			case fcE_SHOPITEM_TYPE.HeroDefender:
				strTrainer = "UI_TankerIcon";
				break;
			case fcE_SHOPITEM_TYPE.HeroHyrid:
				strTrainer = "UI_HybridIcon";
				break;
			case fcE_SHOPITEM_TYPE.HeroSummon:
				strTrainer = "UI_HybridIcon";
				break;
			case fcE_SHOPITEM_TYPE.HeroSupporter:
				strTrainer = "UI_SupporterIcon";
				break;
			}
			_scItemType.spriteName = strTrainer;
			fcSingleton<fcUIManager>.Instance.SetActive(_scItemType.gameObject, true);
			_scItemType.MakePixelPerfect();
		}

        //설명추가
        {
            // The hero-event text is shown only for priced, non-novice items while a hero shop
            // event runs. It replaces the description instead of appending to it.
            fcUIM_Shop_Item p_itemData = _info as fcUIM_Shop_Item;

            //하드코딩 체크. #10061, #14368 
            if (fcSingleton<fcGameEventManager>.Instance.IsHeroShopEvent()
                && p_itemData.m_iOrginalPrice > 0
                && p_itemData.m_eType != fcE_SHOPITEM_TYPE.NoviceRandomHero
                )
            {
                string strEventDesc = fcSingleton<fcGameEventManager>.Instance.GetEventDescForHero();
                if (string.Empty != strEventDesc)
                {
                    //줄바꿈 처리
                    strEventDesc = strEventDesc.Replace(",", "\n");

					// While the legend hero event runs, the localized phrase named by that key is
					// removed from the description. An empty phrase is skipped, because Replace
					// cannot take an empty search string.
					if (fcSingleton<fcGameEventManager>.Instance.IsLegendHeroEvent())
					{
                        //여기서 값을 보고, 영웅지원자 정보를 지워주자
                        string findstring = fcSingleton<fcGameText>.Instance.GetText("GameEvent_Reward_ReplaceforRegendRising");
                        if (findstring.Length > 0)
                        {
                            strEventDesc = strEventDesc.Replace(findstring, string.Empty);
                        }
					}

                    _scDesc.text = strEventDesc;
                    fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
                    // Passing false keeps the sale-value text visible, next to the sale mark
                    // sprite rather than the carat event tag.
                    SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("Shop_EvenLabel_RegendRising"), false);
                }


            }
        }


	}

	public void SetEquipitemData()
	{
		// Equipment reuses the reward-group star range. Only material items also show the tooltip
		// child.
		SetGradeSprite();
		
		if(_info.m_eType == fcE_SHOPITEM_TYPE.Material)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scItemToolTip.gameObject, true);
			
		}
	}

	/// <summary>
	/// Fills in carat items: price and currency icon from the item data, then exactly one of four
	/// cases chosen by the carat event type and whether the beginner pack has been bought.
	/// Non-carat info returns before anything is changed.
	/// </summary>
	public void SetCaratData()
	{
		fcUIM_Shop_Carat dataInfo = _info as fcUIM_Shop_Carat;
		if(dataInfo == null)
			return;

		// This repeats every 0.1 s and, while a shop event applies, overwrites _scDesc.text with its
		// text. Descriptions set later in this method can be replaced on the next tick.
		InvokeRepeating("RefreshShopEventInfo", 0, 0.1f);

		{
            // The price label is replaced with the store's own price string, in place of the
            // number SetData wrote.
            _scPrice.text = dataInfo.m_ItemData.GetCaratShopItemPrice();
			_scBuyType.spriteName = dataInfo.m_ItemData.GetCaratshopItemCashIcon();
		}

		// Material5 shows the material tag with the bonus amount from m_iParam. The tooltip then
		// explains the bonus.
		if(dataInfo.m_eCaratEventType == fcE_Carat_Event_Type.Material5)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goMaterialTag, true );
			_scMaterialIcon.spriteName = "UI_Material_001";
			_scMaterialAmount.text = dataInfo.m_iParam.ToString();
			fcSingleton<fcUIManager>.Instance.SetActive( _scItemToolTip.gameObject, true);
		}
		else if(fcSingleton<fcPlayerInfo>.Instance.m_bBoughtBeginnerPack == false && dataInfo.m_eCaratEventType == fcE_Carat_Event_Type.BeginnerPack)
		{
			_scIcon.spriteName = "UI_beginnerItem";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_BeginnerPack_Description");
			fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
			SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"), true);
			fcSingleton<fcUIManager>.Instance.SetActive( _scItemToolTip.gameObject, true);
		}
		//연금
		else if(dataInfo.m_eCaratEventType == fcE_Carat_Event_Type.Pension)
		{
			// Cancelling first keeps repeated SetCaratData calls from stacking a second repeating
			// invoke under the same method name.
			CancelInvoke("_UpdatePensionProductStatus");
			InvokeRepeating("_UpdatePensionProductStatus", 0f, 0.1f);

			// The name gets " X " followed by the day count from m_iParam and the localized day
			// label. OnClick builds the confirmation name the same way.
			string strInfo = " X " + dataInfo.m_iParam.ToString() + fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_Day");
			_scName.text = dataInfo.m_strName + strInfo;

			// While a pension period is running, the price is replaced by a days-left label. The
			// repeating updater keeps that label in step afterwards.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iPensionCaratPeriodDay > 0)
			{
				string strResult = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_PeriodDay");
				strResult = strResult.Replace("{Value}", fcSingleton<fcPlayerInfo>.Instance.m_iPensionCaratPeriodDay.ToString());
				_scInactivePrice.text = strResult;
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);
			}
			fcSingleton<fcUIManager>.Instance.SetActive( _scItemToolTip.gameObject, true);
			// Cleared before SetBigSaleEvent because that method appends to the description.
			_scDesc.text = string.Empty;
            SetBigSaleEvent();
		}
		else
		{
			_scDesc.text = string.Empty;
            SetBigSaleEvent();

			//최초구매 이벤트 
			fcGameEventSet_CashShop_FirstBuy eventInfo = null;
			// A first-buy event for this product takes precedence. The carat-shop event branch
			// below is checked only when this one does not apply.
			if(fcSingleton<fcPlayerInfo>.Instance.IsEnableFirstbuyCaratEvent(dataInfo.m_iKey) && fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(dataInfo.m_iKey, ref eventInfo))
			{
				// A newline is added only when the big-sale text is already there, so the event
				// text never starts with an empty line.
				if(_scDesc.text != string.Empty)
					_scDesc.text += "\n";
				_scDesc.text += eventInfo.GetDesc();

				fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
				SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"), true);
			}
			else if(fcSingleton<fcGameEventManager>.Instance.IsCaratShopEvent())
			{
				//캐럿상점 이벤트
				fcGameEventSet_CashShop info = null;


				if(fcSingleton<fcPlayerInfo>.Instance.IsEnableFirstbuyCaratEvent(dataInfo.m_iKey) && fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(dataInfo.m_iKey, ref eventInfo))
				{
					if(_scDesc.text != string.Empty)
						_scDesc.text += "\n";

					_scDesc.text += eventInfo.GetDesc();

					fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
					SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"), true);
				}
				else if(fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(dataInfo.m_iKey, ref info))//정규 이벤트 
				{
					if(_scDesc.text != string.Empty)
						_scDesc.text += "\n";

					_scDesc.text += info.GetDesc();

					fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
					SetActiveEventLabel(true, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"), true);
				}
			}
		}
	}

	/// <summary>
	/// Gold items need nothing beyond the common layout in SetData.
	/// </summary>
	public void SetGoldData()
	{
	}

	/// <summary>
	/// Resource items need nothing beyond the common layout in SetData.
	/// </summary>
	public void SetResourceData()
	{
	}

	

	public void SetEtcData()
	{
		// Only the experience boosters and Speed4X get a tooltip. Event_MouseButtonPress has a
		// matching message for each of them.
		if(_info.m_eType == fcE_SHOPITEM_TYPE.EXP ||
            _info.m_eType == fcE_SHOPITEM_TYPE.EXP100 ||
		   _info.m_eType == fcE_SHOPITEM_TYPE.EXP200 ||
		   _info.m_eType == fcE_SHOPITEM_TYPE.EXP400 ||
		   _info.m_eType == fcE_SHOPITEM_TYPE.Speed4X )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _scItemToolTip.gameObject, true);
		}
	}

	/// <summary>
	/// The card is reused for different items, so each call starts from a fixed baseline. Optional
	/// widgets are hidden, the price and currency icon are shown, the legend panel is hidden, and
	/// the four named repeating updaters are stopped before the new item is laid out.
	/// </summary>
	public void SetData( fcUIM_Shop_ItemInfo info )
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scSaleDesc.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scSaleDescLine.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scSaleValue.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scEvent.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarLeft.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarRight.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scStarMoire.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scDiscountLabel.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scItemToolTip.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scItemType.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goMaterialTag, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scBuyType.gameObject, true);
		_goSoldOut.SetActive(false);
		_goItemLoading.SetActive(false);
		_scLegendHeroInfo.gameObject.SetActive(false);
		CancelInvoke("_UpdateFreeBuyCountTypeStatus");
		CancelInvoke("_UpdateDailyBuyCountTypeStatus");
		CancelInvoke("_UpdateBuyTimeTermTypeStatus");
		CancelInvoke("_UpdatePensionProductStatus");

        // Assigned only after the reset, so an updater still pending from the previous item cannot
        // see the new info half laid out.
        _info = info;

		// Cash items keep their listed m_iPrice. Only non-cash items have the price recomputed
		// below.
		int price = info.m_iPrice;

		if(_info.m_bCash == false)
		{//하드코딩
			string strPrice = string.Empty;
			string strSalePrice = string.Empty;

			// The discount is the player's percentage for the underlying item key. It is used as a
			// percent in both currency branches.
			fcUIM_Shop_Item data = _info as fcUIM_Shop_Item;
			int d = fcSingleton<fcPlayerInfo>.Instance.GetDiscountValue(data.m_ItemData.m_iKey);

			// A positive m_iPrice means the item is sold for diamonds, shown with the diamond
			// icon. Otherwise it is sold for honor.
			if(info.m_iPrice > 0)
			{
				price = info.m_iPrice;
				strPrice = "UI_Shop_Diamond";
				strSalePrice = info.m_iOrginalPrice.ToString();


				// The price is worked out from the base cash value, not from the current m_iPrice,
				// so repeated SetData calls do not compound the discount. For example, cash 150
				// and a 30% discount give 150 - (int)(150*30*0.01) = 150 - 45 = 105.
				_info.m_iPrice = data.m_ItemData.m_iCash - (int)((float)data.m_ItemData.m_iCash * (float)d * 0.01f);

				//0원이 안되게... #8722
                if (data.m_ItemData.m_iCash > 0 &&
                    _info.m_iPrice <= 0
                    )
                {
                    // A nonzero base price never drops to 0. For example, cash 1 with a 50%
                    // discount gives 1 - (int)0.5 = 1, and with 100% it would be 0, so it is
                    // raised to 1.
                    _info.m_iPrice = 1;
                }

				
				price = _info.m_iPrice;

			}
			else
			{
				price = info.m_iHonor;
				strPrice = "UI_Shop_Honor";
				strSalePrice = info.m_iOrginalHonor.ToString();


				// A running game-event honor discount replaces the player's own discount, and the
				// percent used is stored in m_iDiscount for the sale display below.
				if(fcSingleton<fcGameEventManager>.Instance.m_iGameEventHonorDiscountValue > 0)
				{
					// Integer math: honor 250 with a 20% discount gives 250*80/100 = 200, and any
					// remainder is dropped.
					_info.m_iHonor = data.m_ItemData.m_iHonor * (100 - fcSingleton<fcGameEventManager>.Instance.m_iGameEventHonorDiscountValue)/100;	
					_info.m_iDiscount = fcSingleton<fcGameEventManager>.Instance.m_iGameEventHonorDiscountValue;
				}
				else
				{
					_info.m_iHonor = data.m_ItemData.m_iHonor * (100 - d)/100;	
					_info.m_iDiscount = d;
				}

				//0원이 안되게... #9083
				if(data.m_ItemData.m_iHonor > 0 &&
				   _info.m_iHonor <= 0)
				{
					_info.m_iHonor = 1;	
				}
				price = _info.m_iHonor;
			}

			_scBuyType.spriteName = strPrice;

			// With a discount, the original price is shown with its strike line and the discount
			// tag. m_iDiscount is updated here only in the honor branch.
			if(info.m_iDiscount > 0)
			{
				_scSaleDesc.text = strSalePrice;
				fcSingleton<fcUIManager>.Instance.SetActive(_scSaleDesc.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scSaleDescLine.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scDiscountLabel.gameObject, true);
			}
		}
        //Name
		_scName.text = info.m_strName;

        // Material names get the localized amount suffix built from m_iParam. OnClick adds the
        // same suffix to the confirmation text.
        if (_info.m_eType == fcE_SHOPITEM_TYPE.Material)
        {
            string messageString = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Material_NameDesc").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString(_info.m_iParam));
            _scName.text += messageString;
        }

        //Icon
        _scIcon.spriteName = info.m_strSprName;
        // If the icon's sprite is not in the current atlas, the card switches to the ShopAtlas2
        // prefab's atlas. An empty sprite name skips the lookup, and a failed prefab load leaves
        // the atlas unchanged.
        if (_scIcon.spriteName != string.Empty &&
            _scIcon.atlas.spriteList.Find(data => data.name == _scIcon.spriteName) == null
            )
        {
            //아틀라스를 바꾼다.
            GameObject go = fcSingleton<fcResourceManager>.Instance.LoadPrefab("ShopAtlas2");
            if( go != null )
            {
                _scIcon.atlas = go.GetComponent<UIAtlas>();
            }
        }

        // The event tag starts hidden. The category setters below turn it on when an event
        // applies.
        SetActiveEventLabel(false, string.Empty, false);

		// Saved for the free-buy updater, which puts this price back after showing the free-cost
		// label.
		_resultPrice = price;
        _scPrice.text = fcGAME_TYPE.ConvertNumberToString(price);
		_scIcon.MakePixelPerfect();
		_scBuyType.MakePixelPerfect();

		// The category setters run after the common name, icon and price are set, so they can
		// overwrite the price, name or description.
		switch(info.m_eShopPart)
		{
		case fcE_SHOPITEM_CATEGORY.Hero:
            SetHeroData();
			
			break;
			
		case fcE_SHOPITEM_CATEGORY.Equipment:
            SetEquipitemData();
			
			break;
			
		case fcE_SHOPITEM_CATEGORY.Carat:
            SetCaratData();
			
			break;
			
		case fcE_SHOPITEM_CATEGORY.Gold :
            SetGoldData();
			
			break;
			
		case fcE_SHOPITEM_CATEGORY.Resource:
            SetResourceData();
			break;
			
		case fcE_SHOPITEM_CATEGORY.Etc:
            SetEtcData();
			
			break;
		}
		//일정시간마다 체크해주자
		if(_info.m_iFreeBuyCountMax > 0)
		{
			CancelInvoke("_UpdateFreeBuyCountTypeStatus");
			InvokeRepeating("_UpdateFreeBuyCountTypeStatus", 0f, 0.1f);
		}
		else if(_info.m_iDailyBuyCountMax > 0)
		{
			CancelInvoke("_UpdateDailyBuyCountTypeStatus");
			InvokeRepeating("_UpdateDailyBuyCountTypeStatus", 0f, 0.1f);
		}
		else if(_info.m_iBuyTimeTerm > 0)
		{
			CancelInvoke("_UpdateBuyTimeTermTypeStatus");
			InvokeRepeating("_UpdateBuyTimeTermTypeStatus", 0f, 0.1f);
		}


	}

	/// <summary>
	/// Shows or hides the event marker. Carat items get the event_tag sprite with the message text
	/// hidden, other items get the sale mark with the message visible, and false hides both.
	/// </summary>
	private void SetActiveEventLabel(bool bActive, string strMessage, bool bCaratItem)
	{
		if(bActive)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scEvent.gameObject, true);
			_scSaleValue.text = strMessage;
			
			if(bCaratItem)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scSaleValue.gameObject, false);
				_scEvent.spriteName = "event_tag";
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scSaleValue.gameObject, true);
				_scEvent.spriteName = "UI_Shop_Salemark";		
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scSaleValue.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scEvent.gameObject, false);
		}
	}
	
	//----------------------------------------------------------------------
	// UI Event
	//----------------------------------------------------------------------
	private void Event_MouseButtonPress(string strName)
	{
		// Only a press on the tooltip child counts. The first matching case picks the message,
		// with the carat event type checked before the item type.
		if(strName == _strItemToolTip)
		{
			string strToolTipMessage = string.Empty;
			if(_info.m_eCaratEventType == fcE_Carat_Event_Type.Material5)
			{
				strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Label_MaterialBonus_ToolTip");
                strToolTipMessage = strToolTipMessage.Replace("{material}", fcGAME_TYPE.GetAwakeningResourceName(4));
				strToolTipMessage = strToolTipMessage.Replace("{count}", fcGAME_TYPE.ConvertNumberToString(_info.m_iParam));
				strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
			}
			else if(_info.m_eCaratEventType == fcE_Carat_Event_Type.BeginnerPack)
			{
				strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Label_BeginnerPack_ToolTip");
				strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
			}
            else if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
            {
                strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Label_LegendHeroShopItem_ToolTip");
                strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
            }
			else if(_info.m_eType == fcE_SHOPITEM_TYPE.Material)
			{

                // Only m_iParam2 values 4 and 5 have a tooltip text. Any other value leaves the
                // message empty, and the replacements below leave it empty.
                if (_info.m_iParam2 == 4)
                {
                    strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ToolTip_StrongPromotionStone");
                }
                else if (_info.m_iParam2 == 5)
                {
                    strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ToolTip_UnknownPromotionStone");
                }


                // The grade placeholder gets the grade string of the configured promotion grade,
                // followed by NGUI's "[-]" tag that closes a color run.
                strToolTipMessage = strToolTipMessage.Replace("{Grade}", fcGAME_TYPE.GetGradeString((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade), true)+"[-]");

				strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
			}
			else if(_info.m_eType == fcE_SHOPITEM_TYPE.Speed4X)
			{
				strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ToolTip_Speed4X");
				strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
			}
			else if(_info.m_eType == fcE_SHOPITEM_TYPE.EXP ||
				_info.m_eType == fcE_SHOPITEM_TYPE.EXP100 ||
					_info.m_eType == fcE_SHOPITEM_TYPE.EXP200 ||
					_info.m_eType == fcE_SHOPITEM_TYPE.EXP400)
			{
				strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_ToolTip_HeroExpBooster");
				strToolTipMessage = fcSingleton<fcUIManager>.Instance.GetEmoticon(strToolTipMessage);
			}
			else 
			{
				// Any item not matched above falls through to the pension tooltip, filled with
				// m_iParam and the carat count from the carat item data. This path skips the
				// emoticon pass.
				fcUIM_Shop_Carat dataInfo = _info as fcUIM_Shop_Carat;
				strToolTipMessage = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_ToolTip");
				strToolTipMessage = strToolTipMessage.Replace("{Value}",  dataInfo.m_iParam.ToString());
				strToolTipMessage = strToolTipMessage.Replace("{Count}", dataInfo.m_ItemData.m_iCaratCount.ToString());
			}
			fcSingleton<fcUIManager>.Instance.ShowTooltip(strToolTipMessage, Vector3.zero);
		}
	}	
	
	private void Event_MouseButtonUp(string strName)
	{
		// Any release closes the tooltip, whichever child sent it.
		fcSingleton<fcUIManager>.Instance.CloseTooltip();	
	}

	private void Event_Click(string strName)
	{
        // Btn_Refresh acts only for the legend random hero. When the shop info is not loaded yet,
        // the click does nothing.
        if (strName == "Btn_Refresh")
        {
            if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
            {
                LegendRandomShopInfo shopInfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
                if (shopInfo == null)
                    return;
                // Once no more hero purchases are possible, a reset is refused, and the message
                // box shows the buy-count reset time.
                if (shopInfo.IsPossibleBuyHero() == false)
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ResetLegendHeroRandomError_BuyCountMax"),
                        fcE_MESSAGEBOX_TYPE.OK,
                        null,
                        isShowShopBuyCountResetTime: true
                        );
                    return;
                }

                // The reset cost grows with each reset: reset_cnt × the per-reset increment. For
                // example, a reset_cnt of 3 with an increment of 10 costs 30 carats, and the first
                // reset, at reset_cnt 0, costs 0.
                int nCarat = shopInfo.reset_cnt * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iLegendRandomHeroResetCaratPlus;
                if (!fcPaymentConfirm.CheckCarat(nCarat))
                    return;

                string strMessage = fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomResetMessage");
                strMessage = strMessage.Replace("{product}", _info.m_strName);
                strMessage = strMessage.Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(nCarat));
                // The player confirms the cost here. _ResetLegendRandomHeroShopInfo checks the
                // state again and sends the request.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(_ResetLegendRandomHeroShopInfo));
            }
        }
    }

	private void OnClick()
	{

        // A legend random hero cannot be bought until its shop info has loaded. The switch below
        // relies on this check.
        if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
        {
            LegendRandomShopInfo shopInfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
            if (shopInfo == null)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_LoadingShop"),
                    fcE_MESSAGEBOX_TYPE.OK,
                    null
                    );
                return;
            }
        }



		//-- 주기 체크 해서 유효하지 않으면 구매 하지 못하게 한다.
		if(_IsTermRemainTimeOver() == false && fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey) > 0)
		{
			// Reached only when the item is in a time-limited category and its cooldown is still
			// running. Carat items and the novice random hero are never blocked here, because
			// _IsTermRemainTimeOver returns true for them.
			int remindTime_Hour = 0;
			int remindTime_Minute = 0;
			int remindTime_Second = 0;
			int remindTime_Millisecond = 0;

			fcFormula.ConvertTimeInfoSeconds((int)fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey), out remindTime_Hour, out remindTime_Minute, out remindTime_Second, out remindTime_Millisecond);

			string str = fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTime");
			str = str.Replace("{time}", fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond));
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}

		// Cash items go through store billing: a cooldown check, then a confirmation box that
		// calls _BuyCarat on OK.
		if(_info.m_bCash )
		{

			// A value of 0 or more means the billing cooldown is running. The seconds shown are
			// truncated and never less than 1, so the message never says 0.
			if(fcSingleton<fcInAppBillingManager>.Instance.p_fLimitTime >= 0 )
			{
				int nRemainSec = (int)fcSingleton<fcInAppBillingManager>.Instance.p_fLimitTime;
				if( nRemainSec <= 0 )
					nRemainSec = 1;
				
				string str = fcSingleton<fcGameText>.Instance.GetText("ERROR_SHOP_TIME_LIMIT");
				str = str.Replace("{time}", nRemainSec.ToString() );
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK, null );
				return;
			}

			fcUIM_Shop_Carat dataInfo = _info as fcUIM_Shop_Carat;

			string strName = string.Empty;			
			if(dataInfo.m_eCaratEventType == fcE_Carat_Event_Type.Pension)
			{
				strName = dataInfo.m_strName + " X " + dataInfo.m_iParam.ToString() + fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_Day");
			}
			else
			{
				strName = dataInfo.m_strName;
			}


			string strText = fcSingleton<fcGameText>.Instance.GetText("Shop_ConfirmBuy");
			// The price placeholder is removed for cash items, so the confirmation shows only the
			// quoted item name.
			strText = strText.Replace("{Value}", string.Empty);
			strText = strText.Replace("{Item}", "\"" + strName + "\" ");


			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(_BuyCarat) );
		}
		else
		{
			// The level gate for nickname changes comes before any other check, so it is the
			// message the player sees first.
			if(_info.m_eType == fcE_SHOPITEM_TYPE.Nickname &&
			   fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu == false)
			{
				string messageString = fcSingleton<fcGameText>.Instance.GetText("Msg_NotEnoughUsingLevel_NickNameCashItem");
				messageString = messageString.Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageString, fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			string strText = string.Empty;
			switch( _info.m_eType )
			{
			case fcE_SHOPITEM_TYPE.Item :
				{
					if(fcSingleton<fcPlayerInfo>.Instance.p_IsFullItemSlot)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_ItemSlotMax"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.Hero:
			case fcE_SHOPITEM_TYPE.HeroAttacker:
			case fcE_SHOPITEM_TYPE.HeroDefender:
			case fcE_SHOPITEM_TYPE.HeroSupporter:
			case fcE_SHOPITEM_TYPE.HeroHyrid:
			case fcE_SHOPITEM_TYPE.HeroSummon:
				{
					// A full hero slot blocks only heroes paid for in honor. Diamond-priced heroes
					// pass this check.
					if(fcSingleton<fcPlayerInfo>.Instance.p_IsFullHeroSlot && _info.m_iHonor > 0)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_HeroSlotMax"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.EXP :
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp > 0) // 이미 구매한 상태. 서버에서는 갱신하더라도 구매정보 인벤토리는 갱신하지 않으므로 처리해줌.
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_AlreadyBuy"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.Speed4X:
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0) // 이미 구매한 상태. 서버에서는 갱신하더라도 구매정보 인벤토리는 갱신하지 않으므로 처리해줌.
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_AlreadyBuy"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.Nickname:
				{
					// A nickname change opens the input box instead of a confirmation. The entered
					// text goes straight to _ChangeNickName, and the rest of OnClick, including
					// the button sound, is skipped.
					fcSingleton<fcUIManager>.Instance.ShowInputUI( fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME"), new Callback<string>(_ChangeNickName), string.Empty, null, fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize);
					return;
				}
			case fcE_SHOPITEM_TYPE.EXP100 :
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 > 0) // 이미 구매한 상태. 서버에서는 갱신하더라도 구매정보 인벤토리는 갱신하지 않으므로 처리해줌.
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_AlreadyBuy"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.EXP200 :
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 > 0) // 이미 구매한 상태. 서버에서는 갱신하더라도 구매정보 인벤토리는 갱신하지 않으므로 처리해줌.
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_AlreadyBuy"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.EXP400 :
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 > 0) // 이미 구매한 상태. 서버에서는 갱신하더라도 구매정보 인벤토리는 갱신하지 않으므로 처리해줌.
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_AlreadyBuy"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.Stamina:
				{
					// The purchase is refused when it would take stamina past 30000. For example,
					// 29950 + 100 = 30050, which is refused.
					if(fcSingleton<fcPlayerInfo>.Instance.m_iStamina + _info.m_iParam > 30000)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyStaminaMax"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;
			case fcE_SHOPITEM_TYPE.Energy:
				{
					if(fcSingleton<fcPlayerInfo>.Instance.m_iEnergy + _info.m_iParam > 30000)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyEnergyMax"), fcE_MESSAGEBOX_TYPE.OK, null);
						return;
					}
				}
				break;

            case fcE_SHOPITEM_TYPE.LegendRandomHero:
                {

                    //영웅지원자
                    LegendRandomShopInfo shopinfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
                    // The early check at the start of OnClick has already returned when the info
                    // is missing, so the buy-count cap is checked here on loaded data.
                    if (shopinfo != null)
                    {
                        if (shopinfo.IsPossibleBuyHero() == false)
                        {
                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_BuyHeroMax"),
                                fcE_MESSAGEBOX_TYPE.OK,
                                null,
                                isShowShopBuyCountResetTime: true
                                );
                            return;
                        }
                    }

                }
                break;
			}

			//-- 주기 체크 해서 유효하지 않으면 구매 하지 못하게 한다.
			if(_info.m_iDailyBuyCountMax > 0)
			{
				if(fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey) >= _info.m_iDailyBuyCountMax)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ShopDailyError_BuyCountMax"), fcE_MESSAGEBOX_TYPE.OK, null);
					return;
				}
			}

			// The carat balance is checked against m_iPrice only when the purchase is not free.
			// That price was set by SetData or a later updater.
			if(!_IsEnableFreeBuyCount())//무료구입이 아닐때는 캐럿 확인.
			{
				if( !fcPaymentConfirm.CheckCarat(_info.m_iPrice) )
					return;
			}

			if(_info.m_iHonor > 0 && fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor < _info.m_iHonor)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedHonor"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			// {Value} takes the free, carat or honor phrase, in that order of precedence, each
			// followed by a space. With none of them it is replaced by an empty string.
			strText = fcSingleton<fcGameText>.Instance.GetText("Shop_ConfirmBuy");
			string strTextResult = string.Empty;
			if(_IsEnableFreeBuyCount())
			{
				strTextResult = fcSingleton<fcGameText>.Instance.GetText("Shop_Buy_Free");
				strTextResult += " ";
			}
			else if(_info.m_iPrice > 0)
			{
				strTextResult = fcSingleton<fcGameText>.Instance.GetText("Shop_Buy_Carat");	
				strTextResult += " ";
				strTextResult = strTextResult.Replace("{Value}", _info.m_iPrice.ToString());
			}
			else if(_info.m_iHonor > 0)
			{
				strTextResult = fcSingleton<fcGameText>.Instance.GetText("Shop_Buy_Honor");	
				strTextResult += " ";
				strTextResult = strTextResult.Replace("{Value}", _info.m_iHonor.ToString());
			} 

			strText = strText.Replace("{Value}", strTextResult);
			string strInfoName = _info.m_strName;
            if (_info.m_eType == fcE_SHOPITEM_TYPE.Material)
            {
                string messageString = fcSingleton<fcGameText>.Instance.GetText("UI_Shop_Material_NameDesc").Replace("{Value}", fcGAME_TYPE.ConvertNumberToString(_info.m_iParam));
                strInfoName += messageString;
            }
			strText = strText.Replace("{Item}", "\"" + strInfoName + "\" ");

            //영웅지원자
            if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
            {
                LegendRandomShopInfo shopinfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
                if (shopinfo != null)
                {
                    strTextResult = fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomBuyCount");
                    strTextResult = strTextResult.Replace("{count}", shopinfo.buy_cnt.ToString());
                    strTextResult = strTextResult.Replace("{maxcount}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iLegendRandomHeroBuyCount.ToString());
                    strText += strTextResult;
                }
            }
            else if (_info.m_iDailyBuyCountMax > 0)
			{
				strTextResult = fcSingleton<fcGameText>.Instance.GetText("ShopDailyCountDescMessageBox");
				strTextResult = strTextResult.Replace("{count}", (_info.m_iDailyBuyCountMax - fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey)).ToString());
				strTextResult = strTextResult.Replace("{maxcount}", _info.m_iDailyBuyCountMax.ToString());
				strText += strTextResult;
			}
			else if(_IsEnableFreeBuyCount())
			{
				strTextResult = fcSingleton<fcGameText>.Instance.GetText("ShopDailyFreeCountDescMessageBox");
				strTextResult = strTextResult.Replace("{count}", (_info.m_iFreeBuyCountMax - fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey)).ToString());
				strTextResult = strTextResult.Replace("{maxcount}", _info.m_iFreeBuyCountMax.ToString());
				strText += strTextResult;

			}

			// Nothing is sent until OK is pressed in this box, which calls ConfirmBuy.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(ConfirmBuy) );

		}

		// The sound plays only when a confirmation box has been opened. Every refusal above
		// returns before this point.
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}

	private void _ChangeNickName(string str)
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_ChangeNickNameReq( str );
	}


	/// <summary>
	/// Free status is checked again at confirm time, so a free purchase sends price 0. The info is
	/// stored on the UI manager before the request, together with the current honor value.
	/// </summary>
	private void ConfirmBuy( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcUIManager>.Instance.m_ShopItemInfo = _info;
			int _price = _info.m_iPrice;
			if(_IsEnableFreeBuyCount())
				_price = 0;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseShopItemReq( _info.m_iKey, _price, _info.m_iHonor );
		}
	}

	private void _BuyCarat(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			// Only cash items reach this callback, and OnClick already treats them as carat items.
			fcUIM_Shop_Carat info = ( fcUIM_Shop_Carat)_info;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseStoreItemReq(info.m_ItemData);	
		}	
	}

	/// <summary>
	/// Returns false only for items in the listed categories, other than the novice random hero,
	/// whose cooldown is still running. Carat items and every other category always return true.
	/// </summary>
	private bool _IsTermRemainTimeOver()
	{
		{
			switch(_info.m_eShopPart)
			{
			case fcE_SHOPITEM_CATEGORY.Hero :
			case fcE_SHOPITEM_CATEGORY.Equipment :
			case fcE_SHOPITEM_CATEGORY.Gold :
			case fcE_SHOPITEM_CATEGORY.Resource:
			case fcE_SHOPITEM_CATEGORY.Etc :
                    if(_info.m_eType != fcE_SHOPITEM_TYPE.NoviceRandomHero )
                    {
                        return (fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey) <= 0);
                    }
				break;
			default:
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Each tick, while the item is off cooldown, shows the full term length in the description.
	/// During the cooldown it shows the countdown in place of the price. It cancels itself when
	/// there is no term or the category is not one it handles.
	/// </summary>
	private void _UpdateBuyTimeTermTypeStatus()
	{
		if(_info.m_iBuyTimeTerm == 0)
		{
			CancelInvoke("_UpdateBuyTimeTermTypeStatus");
			return;
		}
		
		switch(_info.m_eShopPart)
		{
		case fcE_SHOPITEM_CATEGORY.Hero :
		case fcE_SHOPITEM_CATEGORY.Equipment :
		case fcE_SHOPITEM_CATEGORY.Gold :
		case fcE_SHOPITEM_CATEGORY.Resource:
		case fcE_SHOPITEM_CATEGORY.Etc :
		{
			
			fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
			string strResult = string.Empty;

			long remainTime = fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey);
			// Once the cooldown is over, the price is shown again and the description gives the
			// term length.
			if(remainTime <= 0)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);

				int hour, minute, second, millisecond;
				fcFormula.ConvertTimeInfoSeconds(_info.m_iBuyTimeTerm, out hour, out minute, out second, out millisecond);
				strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTimeDsec1"), hour, minute, second, millisecond, true);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);

				int hour, minute, second, millisecond;
				fcFormula.ConvertTimeInfoSeconds((int)remainTime, out hour, out minute, out second, out millisecond);

				string str = fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTime");
				str = str.Replace("{time}", fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), hour, minute, second, millisecond, false));
				
				_scInactivePrice.text = str;
				// ResizeFreely lets the label grow to fit the countdown text instead of clipping
				// it.
				_scInactivePrice.overflowMethod = UILabel.Overflow.ResizeFreely;

				fcFormula.ConvertTimeInfoSeconds(_info.m_iBuyTimeTerm, out hour, out minute, out second, out millisecond);
				
				strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTimeDsec2"), hour, minute, second, millisecond, true);
			}
			_scDesc.text = strResult;
		}
		break;
		default:
			CancelInvoke("_UpdateBuyTimeTermTypeStatus");
			break;
		}
		
	}


	/// <summary>
	/// Only the novice random hero gets text here. For the other types in these categories, the
	/// description is shown with empty text on each tick.
	/// </summary>
	private void _UpdateFreeBuyCountTypeStatus()
	{
		if(_info.m_iFreeBuyCountMax <= 0)
		{
			CancelInvoke("_UpdateFreeBuyCountTypeStatus");
			return;
		}
		
		switch(_info.m_eShopPart)
		{
		case fcE_SHOPITEM_CATEGORY.Hero :
		case fcE_SHOPITEM_CATEGORY.Equipment :
		case fcE_SHOPITEM_CATEGORY.Gold :
		case fcE_SHOPITEM_CATEGORY.Resource:
		case fcE_SHOPITEM_CATEGORY.Etc :
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
				string strResult = string.Empty;
				
				long remainTime = fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey);
				int count = fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey);
				
				if(_info.m_eType == fcE_SHOPITEM_TYPE.NoviceRandomHero)
				{
					// No free buys are left. The description shows either the not-reset notice or
					// the countdown to the free-count reset, and the paid price from _resultPrice
					// comes back. When the reset time has already passed, the description is
					// empty.
					if(_info.m_iFreeBuyCountMax - count <= 0)//무료 구매 갯수가 없을때.
					{
						if(_info.m_bResetDailyCount == false)
						{
							strResult = fcSingleton<fcGameText>.Instance.GetText("NoticeHeroRandomResetDescNotReset");
						}
						else
						{
							TimeSpan interval = fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime - DateTime.Now;
							if(interval.TotalSeconds > 0)
							{
								int hour, minute, second, millisecond;
								fcFormula.ConvertTimeInfoSeconds((int)interval.TotalSeconds, out hour, out minute, out second, out millisecond);
								strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("NoviceHeroRandomResetDesc"), hour, minute, second, millisecond, true);
							}
						}

						fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
						fcSingleton<fcUIManager>.Instance.SetActive(_scBuyType.gameObject, true);
						fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
						fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);
						_scPrice.text = fcGAME_TYPE.ConvertNumberToString(_resultPrice);
					}

					else if( remainTime <= 0 ||
						_info.m_iBuyTimeTerm == 0)//무료 구매갯수, 시간이 됬음.
					{
						strResult = fcSingleton<fcGameText>.Instance.GetText("NoviceHeroRandomCount");
						strResult = strResult.Replace("{count}", (_info.m_iFreeBuyCountMax - count).ToString());
						strResult = strResult.Replace("{maxcount}", _info.m_iFreeBuyCountMax.ToString());

						fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
						fcSingleton<fcUIManager>.Instance.SetActive(_scBuyType.gameObject, false);
						fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);

						_scInactivePrice.text = fcSingleton<fcGameText>.Instance.GetText("NoviceHeroRandomCost");

					}
					else//무료 구매쿨타임
					{
						int remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond;
						fcFormula.ConvertTimeInfoSeconds((int)remainTime, out remindTime_Hour, out remindTime_Minute, out remindTime_Second, out remindTime_Millisecond);
						strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTimeDsec3"), remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond, true);
						strResult += "\n";
						strResult += fcSingleton<fcGameText>.Instance.GetText("NoviceHeroRandomCount");
						strResult = strResult.Replace("{count}", (_info.m_iFreeBuyCountMax - count).ToString());
						strResult = strResult.Replace("{maxcount}", _info.m_iFreeBuyCountMax.ToString());
						
						fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
						fcSingleton<fcUIManager>.Instance.SetActive(_scBuyType.gameObject, true);
						fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
						fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);
						_scPrice.text = fcGAME_TYPE.ConvertNumberToString(_resultPrice);

						
					}
				}
				
				_scDesc.text = strResult;
			}
			break;
		default:
			CancelInvoke("_UpdateFreeBuyCountTypeStatus");
			break;
		}
	}

	
	/// <summary>
	/// Each tick, while the daily cap is reached, the price is replaced by the inactive label.
	/// While the item is off cooldown, the price is refreshed. During the cooldown, the countdown
	/// appears in the inactive label. It cancels itself when there is no daily cap or the category
	/// is not one it handles.
	/// </summary>
	private void _UpdateDailyBuyCountTypeStatus()
	{
		if(_info.m_iDailyBuyCountMax <= 0)
		{
			CancelInvoke("_UpdateDailyBuyCountTypeStatus");
			return;
		}
		
		switch(_info.m_eShopPart)
		{
		case fcE_SHOPITEM_CATEGORY.Hero :
		case fcE_SHOPITEM_CATEGORY.Equipment :
		case fcE_SHOPITEM_CATEGORY.Gold :
		case fcE_SHOPITEM_CATEGORY.Resource:
		case fcE_SHOPITEM_CATEGORY.Etc :
				
			fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
			string strResult = string.Empty;
				
			long remainTime = fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey);
			int count = fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey);
				
			if(_info.m_iDailyBuyCountMax - count <= 0)//무료 구매 갯수가 없을때.
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);

				// The reset countdown appears only for counts that reset. The inactive label
				// always shows the not-reset text.
				if(_info.m_bResetDailyCount)
				{
					TimeSpan interval = fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime - DateTime.Now;
					if(interval.TotalSeconds > 0)
					{
						int hour, minute, second, millisecond;
						fcFormula.ConvertTimeInfoSeconds((int)interval.TotalSeconds, out hour, out minute, out second, out millisecond);
						strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("DailyBuyCountResetDesc"), hour, minute, second, millisecond, true);
					}

				}
				_scInactivePrice.text = fcSingleton<fcGameText>.Instance.GetText("ShopDailyCountResetDescNotReset");
			}
			else if(remainTime <= 0 ||
			        _info.m_iBuyTimeTerm == 0 )//무료 구매갯수, 구매제한시간이 있어서가능
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);

				if(_info.m_iBuyTimeTerm > 0)
				{
					int remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond;
					fcFormula.ConvertTimeInfoSeconds(_info.m_iBuyTimeTerm, out remindTime_Hour, out remindTime_Minute, out remindTime_Second, out remindTime_Millisecond);
					strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTimeDsec2"), remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond, true);
					strResult += "\n";
				}
				strResult += fcSingleton<fcGameText>.Instance.GetText("ShopDailyCountDesc");
				strResult = strResult.Replace("{count}", (_info.m_iDailyBuyCountMax - count).ToString());
				strResult = strResult.Replace("{maxcount}", _info.m_iDailyBuyCountMax.ToString());
				// The price is recomputed on every tick and written into _info, replacing the
				// value SetData set. Items using the other cost table are priced for the next
				// purchase, count + 1. For example, after 2 buys the cost is for the 3rd.
				if(_info.m_bUseOtherTypeCostData)
				{
					_info.m_iPrice = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaterialBuyCost(_info.m_iParam2, count + 1);
				}
				else
				{
					_info.m_iPrice = _info.m_iOrginalPrice;
				}
				
				_scPrice.text = fcGAME_TYPE.ConvertNumberToString(_info.m_iPrice);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);

				//전시간.
				int remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond;
				fcFormula.ConvertTimeInfoSeconds(_info.m_iBuyTimeTerm, out remindTime_Hour, out remindTime_Minute, out remindTime_Second, out remindTime_Millisecond);
				strResult = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTimeDsec2"), remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond, true);
				strResult += "\n";
				strResult += fcSingleton<fcGameText>.Instance.GetText("ShopDailyCountDesc");
				strResult = strResult.Replace("{count}", (_info.m_iDailyBuyCountMax - count).ToString());
				strResult = strResult.Replace("{maxcount}", _info.m_iDailyBuyCountMax.ToString());

                //구매시간
				fcFormula.ConvertTimeInfoSeconds((int)remainTime, out remindTime_Hour, out remindTime_Minute, out remindTime_Second, out remindTime_Millisecond);

				string str = fcSingleton<fcGameText>.Instance.GetText("UI_CaratShop_BuyTerm_RemainTime");
				str = str.Replace("{time}", fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), remindTime_Hour, remindTime_Minute, remindTime_Second, remindTime_Millisecond, false));

				_scInactivePrice.text = str;
				_scInactivePrice.overflowMethod = UILabel.Overflow.ResizeFreely;

			}
			_scDesc.text = strResult;
			break;
		default:
			CancelInvoke("_UpdateDailyBuyCountTypeStatus");
			break;
		}
	}

	//연금인지 봐준다.. _UpdatePensionProductStatus
	public void _UpdatePensionProductStatus()
	{
		// Each tick switches between the days-left label and the price, depending on whether a
		// pension period is running. It cancels itself only for non-carat info, so otherwise it
		// runs until the next SetData.
		fcUIM_Shop_Carat dataInfo = _info as fcUIM_Shop_Carat;
		if(dataInfo == null)
		{
			CancelInvoke("_UpdatePensionProductStatus");
			return;
		}

		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iPensionCaratPeriodDay > 0)
			{
				string strResult = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_PeriodDay");
				strResult = strResult.Replace("{Value}", fcSingleton<fcPlayerInfo>.Instance.m_iPensionCaratPeriodDay.ToString());
				_scInactivePrice.text = strResult;
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, false);
			}
		}
	}

    /// <summary>
    /// Without loaded shop info, shows the loading state and asks the server. With it, fills in the
    /// legend panel, then shows either the price of the next hero or the sold-out state.
    /// </summary>
    public void RefreshRandomShpoInfo()
    {
        if (_info.m_eType != fcE_SHOPITEM_TYPE.LegendRandomHero) return;

        LegendRandomShopInfo shopinfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
        if (shopinfo == null)
        {
                _goItemLoading.SetActive(true);
                _scBuyType.gameObject.SetActive(false);
                _scPrice.text = fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomPriceDesc_LoadingShop");

                //서버에 요청을 보낸다.
                RequestLegendShopInfo();
            return;
        }

        _goItemLoading.SetActive(false);
        _scBuyType.gameObject.SetActive(true);
        _scLegendHeroInfo.gameObject.SetActive(_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero);
       
        //정보 갱신
        _scLegendHeroInfo.SetData(shopinfo, _info);

        //구매 불가능일때 SoldOut, Inactive
        _goSoldOut.SetActive(shopinfo.IsPossibleBuyHero() == false);
        if (shopinfo.IsPossibleBuyHero())
        {
            int nCost = 0;
            // The cost is looked up for the next purchase index, buy_cnt + 1. For example, 2
            // heroes bought means the cost of the 3rd. When no cost is found, the label is blank
            // and m_iPrice keeps its old value.
            if (fcSingleton<fcDataManager>.Instance.m_OtherData.GetLegendRandomHeroBuyCost(shopinfo.buy_cnt + 1, ref nCost))
            {
                _scPrice.text = fcGAME_TYPE.ConvertNumberToString(nCost);
                // Written into the info so that the carat check in OnClick and the price in
                // ConfirmBuy use this cost.
                _info.m_iPrice = nCost;
            }
            else
            {
                _scPrice.text = string.Empty;
            }
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_scPrice.gameObject, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_scInactiveBG.gameObject, true);
            fcSingleton<fcUIManager>.Instance.SetActive(_scInactivePrice.gameObject, true);
            // Once buying is no longer possible, the inactive label replaces the price and the
            // sold-out overlay is already showing.
            _scInactivePrice.text = fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomPriceDesc_BuyHeroMax");
        }
        fcSingleton<fcUIManager>.Instance.SetActive(_scItemToolTip.gameObject, true);
    }

    private void _ResetLegendRandomHeroShopInfo(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // The state is checked again here because it may have changed while the box was open. The
        // cost is then recomputed from the current reset_cnt instead of the one shown in the
        // message.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            //Reset 할수 없는 상태.
            LegendRandomShopInfo shopInfo = fcSingleton<fcPlayerInfo>.Instance.GetLegendRandomShopInfo(_info.m_iKey);
            if (shopInfo == null)
            {
                return;
            }

            if (shopInfo.IsPossibleBuyHero() == false)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ResetLegendHeroRandomError_BuyCountMax"),
                    fcE_MESSAGEBOX_TYPE.OK,
                    null,
                    isShowShopBuyCountResetTime: true
                    );

                return;
            }

            int nCarat = shopInfo.reset_cnt * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iLegendRandomHeroResetCaratPlus;

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ResetLegendHeroRandomShopReq(_info.m_iKey, nCarat);
        }
    }

    /// <summary>
    /// True only when the cooldown is over and fewer than the maximum free buys are used. For
    /// example, a maximum of 3, 2 used and 0 seconds left gives true. The novice random hero is
    /// checked even when its maximum is 0, in which case the result is false.
    /// </summary>
    private bool _IsEnableFreeBuyCount()
    {
        if (_info.m_eType == fcE_SHOPITEM_TYPE.NoviceRandomHero)
        {
            return (fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey) <= 0 && fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey) < _info.m_iFreeBuyCountMax);
        }

        if (_info.m_iFreeBuyCountMax > 0)
        {
            return (fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(_info.m_iKey) <= 0 && fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(_info.m_iKey) < _info.m_iFreeBuyCountMax);
        }

        return false;
    }

    private void RequestLegendShopInfo()
    {
        if (_info.m_eType == fcE_SHOPITEM_TYPE.LegendRandomHero)
        {
            // The request is made only for the legend random hero item.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetLegendHeroRandomShopReq(_info.m_iKey);
        }
    }

    #region ShopEvent
    /// <summary>
    /// Runs every 0.1 s for carat items. It collects the descriptions of the events that are
    /// currently active and not used up, all of one event type.
    /// </summary>
    public void RefreshShopEventInfo()
    {
        _shopEventItemDesc = string.Empty;

        fcUIM_Shop_Carat carat = _info as fcUIM_Shop_Carat;
        if(carat == null)
            return;

        // The event list is looked up by the carat key minus one.
        List<ShopEventInfo> productTB = fcSingleton<fcPlayerInfo>.Instance.GetShopEventInfoList(carat.m_iKey - 1);
        if(productTB == null)
            return;

        int eventType = 0;
        string eventDesc = string.Empty;
        foreach(ShopEventInfo eventInfo in productTB)
        {
            // Events outside their time window are skipped.
            if(eventInfo.IsEnableEventTime(true) == false)
                continue;

            // Type 1 events apply only while the product has never been bought in that season.
            // Type 2 events apply until the buy count reaches max_buy_cnt. For example, a maximum
            // of 3 with 3 bought is skipped.
            if((eventInfo.event_type == 1 && fcSingleton<fcPlayerInfo>.Instance.GetShopEventHistoryBuyCount((int)eventInfo.product_no, (int)eventInfo.event_no, (int)eventInfo.season_no) != 0)
               || (eventInfo.event_type == 2 && fcSingleton<fcPlayerInfo>.Instance.GetShopEventHistoryBuyCount((int)eventInfo.product_no, (int)eventInfo.event_no, (int)eventInfo.season_no) >= (int)eventInfo.max_buy_cnt))
                continue;

            //If we didn't assign eventType value yet, assign events type to this item
            if(eventType == 0)
                eventType = (int)eventInfo.event_type;
            else if(eventType != eventInfo.event_type)
                continue;

            eventDesc = eventInfo.GetEventDesc();
            // Descriptions are joined with newlines, so there is no leading line break.
            if(_shopEventItemDesc.Length > 0)
                _shopEventItemDesc += "\n";
            _shopEventItemDesc += eventDesc;
        }

        // This runs every 0.1 s; only when an event applies does it show _scDesc with the event
        // text, else the description SetCaratData set stays.
        if(_shopEventItemDesc.Length == 0)
            return;
        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
        // The bottom pivot, font size 15 and outline are applied on every tick that shows event
        // text.
        _scDesc.pivot = UIWidget.Pivot.Bottom;
        _scDesc.fontSize = 15;
        _scDesc.effectStyle = UILabel.Effect.Outline;
        _scDesc.text = _shopEventItemDesc;
    }
    #endregion
}
