/*
 * Keeps the set of live server game events and answers the shop, map, hero and description queries
 * that UI and gameplay code make about them. Events enter through AddGameEvent and leave through
 * RemoveGameEvent or AllClear, each keyed by its event number in one dictionary. Almost every
 * query walks every stored event and every event set inside it, filtering by category and reward
 * type. The public reward fields are shared state: the reward classes raise and lower some of the
 * flags in their SetData and Release, and the query methods read them. The counter of events that
 * are not first-buy or carat-buy events decides whether the event UI counts as active.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcGameEventManager : fcSingleton<fcGameEventManager>
{
    public fcGameEventManager()
    {
        
    }

    // Event Reward Data
    public bool m_bFirstPurchaseEvent;
    /// <summary>
    /// Honor discount amount; IsDiscountHonor treats any value above zero as an active discount.
    /// </summary>
    public int m_iGameEventHonorDiscountValue;
    public int m_iGameEventChangeHeroPriceDiscount;
    public int m_iGameEventAccessoryPriceDiscount;
    public int m_iGameEventAddReinforcementPoint;
    public bool m_bGameEventReinforcementRatePoint;
    /// <summary>
    /// Stamina and energy reductions; GetPlanetUseValue returns these values once it finds a
    /// matching event set, not a value read from the set.
    /// </summary>
    public int m_iGameEventReduceStamina;
    public int m_iGameEventReduceEnergy;
    public int m_iGameEventIncreaseHeroExp;
    public int m_iGameEventRareHeroOneMore;
    /// <summary>
    /// The only reward field given a start value other than zero or false.
    /// </summary>
    public int m_iGameEventReinforcementHeroGrade = -1;

    /// <summary>
    /// The gold, hero and random-box flags are raised by the non-Notify reward classes' SetData and
    /// lowered by their Release. IsCaratShopEvent reads all four flags in this group.
    /// </summary>
    public bool m_bGameEventAddCarat;
    public bool m_bGameEventAddGold;
    public bool m_bGameEventAddHero;
    public bool m_bGameEventAddRandomBox;
    public bool m_bGameEventFirstBuy;
    /// <summary>
    /// Hero rate flags; IsHeroShopEvent is true when any of the four is set, and IsLegendHeroEvent
    /// reads only the first.
    /// </summary>
    public bool m_bGameEventAddHeroRateLegend;
    public bool m_bGameEventAddHeroRateUnique;
    public bool m_bGameEventAddHeroRateEpic;
    public bool m_bGameEventAddHeroRateKey;

    /// <summary>
    /// Number of stored events that are neither first-buy nor carat-buy events. AddGameEvent raises
    /// it, RemoveGameEvent lowers it, AllClear resets it, and IsActiveGameEvent compares it with
    /// zero.
    /// </summary>
    public int m_iExceptForFirstBuyEventCount;


    /// <summary>
    /// Live events keyed by the event number from the server data.
    /// </summary>
    Dictionary<int, fcGameEvent> _mapGameEvent = new Dictionary<int, fcGameEvent>();
    /// <summary>
    /// Fixed 30-entry array. The property hands out the array itself, so a caller that writes into
    /// it changes this manager's copy.
    /// </summary>
    IxlaBex.CheckAttendanceData[] _AttendanceEventReward = new IxlaBex.CheckAttendanceData[30];
    public IxlaBex.CheckAttendanceData[] p_AttendanceEventReward{get{return _AttendanceEventReward;}}

    /// <summary>
    /// Searched linearly by GetEventDungeonInfo.
    /// </summary>
    public List<fcEventDungeonInfo> m_EventDungeonInfoList = new List<fcEventDungeonInfo>();

    /// <summary>
    /// Stores an event under its number, building an fcGameEvent from the server info. If the event
    /// is neither first-buy nor carat-buy, the UI counter also goes up.
    /// </summary>
    public void AddGameEvent(IxlaBex.GameEventInfo eventInfo)
    {
        // A second event with the same number drops the stored one, so the dictionary holds one
        // event per number and Add cannot throw on a duplicate key.
        if (_mapGameEvent.ContainsKey(eventInfo.no))
        {
            _mapGameEvent.Remove(eventInfo.no);
        }

        fcGameEvent gameEvent = new fcGameEvent();
        gameEvent.SetData(eventInfo);

        _mapGameEvent.Add(eventInfo.no, gameEvent);

        // new ui update event
        if(!gameEvent.m_bFirstBuyEvent && !gameEvent.m_bCaratBuyEvent)
        {
            // Only events that are neither first-buy nor carat-buy count toward the active-event
            // UI. RemoveGameEvent applies the same test when it decrements.
            m_iExceptForFirstBuyEventCount += 1;
        }
    }

    /// <summary>
    /// Unknown keys do nothing. A known event is released, removed, and, if it passes the same test
    /// used in AddGameEvent, taken off the counter.
    /// </summary>
    public void RemoveGameEvent(int iKey)
    {
        if (_mapGameEvent.ContainsKey(iKey))
        {
            fcGameEvent gameEvent = null;

            _mapGameEvent.TryGetValue(iKey, out gameEvent);
            
            // Release runs before the entry leaves the map, so reward flags raised by this event's
            // rewards are lowered.
            gameEvent.Release();

            _mapGameEvent.Remove(iKey);

            // new ui update event
            if (!gameEvent.m_bFirstBuyEvent && !gameEvent.m_bCaratBuyEvent)
            {
                m_iExceptForFirstBuyEventCount -= 1;
            }
        }
    }

    /// <summary>
    /// Releases every event, empties the map and zeroes the counter, so afterwards
    /// IsActiveGameEvent returns false.
    /// </summary>
    public void AllClear()
    {
        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            gameEvent.Release();
        }
        _mapGameEvent.Clear();

        m_iExceptForFirstBuyEventCount = 0;
    }

    /// <summary>
    /// Joins the descriptions of all events that have no CASH_SHOP or CASH_SHOP_FIRST_BUY set, one
    /// per line. Cash-shop events are described by the carat-buy methods instead.
    /// </summary>
    public string GetEventDesc()
    {
        string szDesc = string.Empty;
        int iDescLineCount = 0;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            bool bPassFlag = false;
            // One cash-shop set anywhere in the event is enough to skip the whole event.
            foreach(fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {   
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP_FIRST_BUY ||
                    gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP)
                {
                    bPassFlag = true;
                }
            }

            if (bPassFlag) continue;

            // The post-increment adds a newline before every entry except the first. For example,
            // two kept events A and B give "A\nB" with no trailing newline.
            if (iDescLineCount++ > 0)
            {   szDesc += "\n";
            }

            szDesc += gameEvent.GetDesc();
        }

        return szDesc;
    }

    /// <summary>
    /// Gathers the descriptions of every set of the given category across all events. Entries are
    /// separated by newlines.
    /// </summary>
    public string GetEventDescByEventCategory(fcE_GAME_EVENT_CATEGORY_TYPE eType)
    {
        string szDesc = string.Empty;
        int iDescLineCount = 0;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == eType)
                {
                    if (iDescLineCount++ > 0)
                    {   szDesc += "\n";
                    }

                    szDesc += gameEventSet.GetDesc();
                    // The replace runs on the whole text gathered so far, not only the new entry,
                    // so every ", " in the result ends up as a line break.
                    szDesc = szDesc.Replace(", ", "\n");
                }
            }
        }

        return szDesc;
    }

    /// <summary>
    /// Builds the carat-purchase bonus text for each set of the given category. The text is
    /// assembled from the CaratBuy1 text, the first-buy text when the category is
    /// CASH_SHOP_FIRST_BUY, and the CaratBuy2 text. The {Carat} placeholder becomes the base carat
    /// count and {AddCarat} becomes the set's own description.
    /// </summary>
    public string GetEventDescByCaratBuy(fcE_GAME_EVENT_CATEGORY_TYPE eCategoryType)
    {
        string szDesc = string.Empty;
        string szText = string.Empty;

        int iDescLineCount = 0;
        int iCarat = 0;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == eCategoryType)
                {   
                    iCarat = 0;

                    if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP_FIRST_BUY)
                    {
                        fcGameEventSet_CashShop_FirstBuy eventInfo = (fcGameEventSet_CashShop_FirstBuy)gameEventSet;
                        // A first-buy set is described only while the player can still use that
                        // product's first-buy carat event.
                        if (fcSingleton<fcPlayerInfo>.Instance.IsEnableFirstbuyCaratEvent(eventInfo.m_iProdutKey) == false)
                            continue;
                        // The carat shop count lookup is passed the product key minus one.
                        iCarat = fcSingleton<fcDataManager>.Instance.GetCaratshopItemCaratCount(eventInfo.m_iProdutKey - 1);
                    
                    }else
                    {
                        // A CASH_SHOP set is always described. For any other category, the set is
                        // skipped while the first-buy carat event is still available for its
                        // product.
                        fcGameEventSet_CashShop eventInfo = (fcGameEventSet_CashShop)gameEventSet;

                        // first item pass
                        if (gameEventSet.p_eType != fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP
                            && fcSingleton<fcPlayerInfo>.Instance.IsEnableFirstbuyCaratEvent(eventInfo.m_iProdutKey)) 
                            continue;

                        iCarat = fcSingleton<fcDataManager>.Instance.GetCaratshopItemCaratCount(eventInfo.m_iProdutKey - 1);
                    }
                    
               
                    if (iDescLineCount++ > 0)
                    {   szDesc += "\n";
                    }

                    // The text is built again for each set, so placeholders from one entry never
                    // leak into the next.
                    szText= fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event_CaratBuy1");
                    if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP_FIRST_BUY)
                    {
                        szText += fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event_CaratFirstBuy");
                    }

                    szText += fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event_CaratBuy2");
                    szText = szText.Replace("{Carat}",iCarat.ToString());
                    szText = szText.Replace("{AddCarat}", gameEventSet.GetDesc());

                    szDesc += szText;
                }
            }
        }

        return szDesc;
    }

    /// <summary>
    /// Lists shop bonus text for every product in the player's shop event dictionary, filtered to
    /// one event set type. Each product with at least one matching live event adds a title line and
    /// then one line per event, followed by an extra newline.
    /// </summary>
    public string GetEventDescByCaratBuy(fcE_ShopEventSetType shopEventType)
    {
        //팝업에서 보여줄 텍스트
        //x캐럿을 구매하시면 추가 캐럿증정!
        //x부스트를 2배 구매하시면 ?부스트 추가 증정!
        //x스테미너 구매시 ~ 스테미너 추가증정!
        //x에너지를 구매시 ~에너지 추가증정!

        string szResouceDesc = string.Empty;
        foreach (int productId in fcSingleton<fcPlayerInfo>.Instance.p_dicShopEventInfo.Keys)
        {
            // Here the product id is passed with plus one to reach the carat shop item. A product
            // with no data or no event list is skipped.
            fcDataInfoCaratShopItem carat = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCaratShopItem>(productId + 1, fcE_DATAINFO_TYPE.CaratShopItem);
            if (carat == null)
                continue;

            List<IxlaBex.ShopEventInfo> eventList = fcSingleton<fcPlayerInfo>.Instance.GetShopEventInfoList(productId);
            if (eventList == null)
                continue;

            string szResouceDetail = string.Empty;
            string szResourceTitle = string.Empty;

            foreach (IxlaBex.ShopEventInfo eventInfo in eventList)
            {
                // Events outside their active time are skipped without ending the scan.
                if (!eventInfo.IsEnableEventTime(true))
                {
                    continue;
                }

                // The scan of this product's list stops at the first live event whose type differs
                // from the requested one. Events after it are not read, even if their type
                // matches.
                if ((long)((ulong)eventInfo.event_type) != (int)shopEventType)
                    break;

                szResouceDetail += eventInfo.GetEventDesc() + fcSingleton<fcGameText>.Instance.GetText("UI_ShopEventInfo_BonusDesc");
                szResouceDetail += "\n";
            }

            // Products with no matching live event add nothing, not even a title.
            if(szResouceDetail.Length == 0)
                continue;

            // The title's {carat} placeholder is filled with the item's carat count, formatted by
            // ConvertNumberToString.
            szResourceTitle = fcSingleton<fcGameText>.Instance.GetText("UI_ShopEventInfo_BonusTitleDesc").Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(carat.m_iCaratCount));
            szResourceTitle += fcSingleton<fcGameText>.Instance.GetText("UI_ShopEventInfo_TypeDesc");
            szResourceTitle += "\n";

            szResouceDesc += szResourceTitle + szResouceDetail;
            szResouceDesc += "\n";
        }

        return szResouceDesc;

    }

    /// <summary>
    /// Review mode always reports no active event. Otherwise at least one counted event must be
    /// stored.
    /// </summary>
    public bool IsActiveGameEvent()
    {
        if (fcSingleton<fcResourceManager>.Instance.p_bReviewMode) return false;
        return m_iExceptForFirstBuyEventCount > 0;
    }

    public bool IsHeroShopEvent()
    {
        if (m_bGameEventAddHeroRateLegend ||
            m_bGameEventAddHeroRateUnique ||
            m_bGameEventAddHeroRateEpic ||
            m_bGameEventAddHeroRateKey)
        {
            return true;
        }
        return false;
    }

    public bool IsLegendHeroEvent() 
    {
        return m_bGameEventAddHeroRateLegend;
    }

    public bool IsDiscountHonor()
    {
        if (m_iGameEventHonorDiscountValue > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when either novice random hero items or term items are currently purchasable.
    /// </summary>
    public bool IsSpecialNewShopItem()
    {
        if (GetCountEnableNoviceRandomHeroShopItem() > 0 ||
            GetCountEnableTermRemainShopItem() > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts NoviceRandomHero shop items that are out of their term and still have free purchases
    /// left. Every entry in the ShopItem table is cast to fcDataInfoShopItem.
    /// </summary>
    public int GetCountEnableNoviceRandomHeroShopItem()
    {
        fcDataInfoShopItem dataInfo = null;

        int iRes = 0;
        foreach (fcDataInfoBase dataInfoBase in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.ShopItem].Values)
        {
            dataInfo = (fcDataInfoShopItem)dataInfoBase;

            if (dataInfo.m_eShopItemType != fcE_SHOPITEM_TYPE.NoviceRandomHero)
                continue;

            // Both conditions must hold. A remaining term time of zero or less means the term has
            // run out, and the term buy count must be below the free buy count. For example, a
            // free buy count of 1 with 0 buys counts the item, while 1 buy does not.
            if (fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(dataInfo.m_iKey) <= 0
                && fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermBuyCount(dataInfo.m_iKey) < dataInfo.m_iFreeBuyCount)
            {
                iRes++;
            }
        }
        return iRes;
    }

    /// <summary>
    /// Counts term-limited paid items whose term has run out. Items with no term and items with
    /// free or daily purchase limits are left out.
    /// </summary>
    public int GetCountEnableTermRemainShopItem()
    {
        fcDataInfoShopItem dataInfo = null;

        int iRes = 0;
        foreach (fcDataInfoBase dataInfoBase in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.ShopItem].Values)
        {
            dataInfo = (fcDataInfoShopItem)dataInfoBase;

            // not check term remain item
            if (dataInfo.m_iTerm == 0)
                continue;

            // free buy item
            if (dataInfo.m_iFreeBuyCount > 0 || dataInfo.m_iDailyBuyCount > 0)
                continue;

            if (fcSingleton<fcPlayerInfo>.Instance.GetShopProductTermRemainTime(dataInfo.m_iKey) <= 0)
            {
                iRes++;
            }
        }
        return iRes;
    }

    /// <summary>
    /// Checks four sources in order and returns true at the first hit: any carat item with a
    /// description, a big-sale end time still in the future, any of three carat shop event types,
    /// or one of the server reward flags.
    /// </summary>
    public bool IsCaratShopEvent()
    {
        //프리미엄 할인상품
        foreach (fcDataInfoBase dataInfoBase in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.CaratShopItem].Values)
        {
            fcDataInfoCaratShopItem carat = (fcDataInfoCaratShopItem)dataInfoBase;
            if (carat.m_strDesc.Length > 0)
                return true;
        }

        //캐럿샾 빅세일
        if ((fcSingleton<fcPlayerInfo>.Instance.m_dtRemainBigSaleShopTime - System.DateTime.Now).TotalSeconds > 0)
            return true;

        //신상품
        if (fcSingleton<fcPlayerInfo>.Instance.IsEnableCaratShopEvent(fcE_ShopEventSetType.SET_FIRST_BUY) ||
            fcSingleton<fcPlayerInfo>.Instance.IsEnableCaratShopEvent(fcE_ShopEventSetType.SET_COUNT) ||
            fcSingleton<fcPlayerInfo>.Instance.IsEnableCaratShopEvent(fcE_ShopEventSetType.SET_KEEP))
            return true;

        // 서버 이벤트
        if (m_bGameEventAddCarat || 
            m_bGameEventAddGold || 
            m_bGameEventAddHero || 
            m_bGameEventAddRandomBox)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Finds the first MAP_MISSION set whose map key equals iMapKey exactly and returns it through
    /// refInfo. The return value equals the key for the special keys -1 to -4 and is 0 for any
    /// other key, for example 0 for a matched key 1203 and -3 for a matched -3. If nothing matches,
    /// it returns -255 with refInfo null.
    /// </summary>
    public int GetEventSetInfo(int iMapKey, ref fcGameEventSet_MapMission refInfo)
    {
        refInfo = null;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION)
                {
                    fcGameEventSet_MapMission temp = (fcGameEventSet_MapMission)gameEventSet;

                    if (temp.m_iMapKey == iMapKey)
                    {
                        refInfo = (fcGameEventSet_MapMission)gameEventSet;

                        if (iMapKey == -1)  // 차원포텔
                            return -1;
                        if (iMapKey == -2)  // 노말
                            return -2;
                        if (iMapKey == -3)  // 하드
                            return -3;
                        if (iMapKey == -4)  // 극한
                            return -4;

                        return 0;
                    }
                }
            }
        }
       
        return -255;
    }

    /// <summary>
    /// Returns the first CASH_SHOP set for the product key through refInfo, with true on success.
    /// Otherwise refInfo is null and the method returns false.
    /// </summary>
    public bool GetEventSetInfo(int iProductKey, ref fcGameEventSet_CashShop refInfo)
    {
        refInfo = null;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP)
                {
                    fcGameEventSet_CashShop product = (fcGameEventSet_CashShop)gameEventSet;

                    if (product.m_iProdutKey == iProductKey)
                    {
                        refInfo = (fcGameEventSet_CashShop)gameEventSet;
                        return true; 
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same search as the CASH_SHOP overload, but over CASH_SHOP_FIRST_BUY sets.
    /// </summary>
    public bool GetEventSetInfo(int iProductKey, ref fcGameEventSet_CashShop_FirstBuy refInfo)
    {
        refInfo = null;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP_FIRST_BUY)
                {
                    fcGameEventSet_CashShop_FirstBuy product = (fcGameEventSet_CashShop_FirstBuy)gameEventSet;

                    if (product.m_iProdutKey == iProductKey)
                    {
                        refInfo = (fcGameEventSet_CashShop_FirstBuy)gameEventSet;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same search and return codes as the MAP_MISSION overload, applied to MAP_RANDOM_CHANCE sets.
    /// </summary>
    public int GetEventSetInfo(int iMapKey, ref fcGameEventSet_RandomBox refInfo)
    {
        refInfo = null;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_RANDOM_CHANCE)
                {
                    fcGameEventSet_RandomBox randomBoxSet = (fcGameEventSet_RandomBox)gameEventSet;

                    if (randomBoxSet.m_iMapKey == iMapKey)
                    {
                        refInfo = (fcGameEventSet_RandomBox)gameEventSet;

                        if (iMapKey == -1)  // 차원포텔
                            return -1;
                        if (iMapKey == -2)  // 노말
                            return -2;
                        if (iMapKey == -3)  // 하드
                            return -3;
                        if (iMapKey == -4)  // 극한
                            return -4;

                        return 0;
                    }
                }
            }
        }

        if (refInfo != null)
        {
            return refInfo.m_iMapKey;
        }

        return -255;
    }
    /// <summary>
    /// Tells whether any map event applies to the map. A MAP_MISSION set applies when its key is
    /// this map, 0 or -1, and a MAP_RANDOM_CHANCE set applies when its key is this map, -1 or 0.
    /// Sets keyed -2 to -4 count here only when iMapKey itself equals that key.
    /// </summary>
    public bool GetEventSetInfo(int iMapKey)
    {
        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION)
                {
                    fcGameEventSet_MapMission temp = (fcGameEventSet_MapMission)gameEventSet;
                    if (temp.m_iMapKey == iMapKey)
                    {
                        return true;
                    }
                    else if (temp.m_iMapKey == 0 || temp.m_iMapKey == -1)
                    {
                        return true;
                    }
                }
                else if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_RANDOM_CHANCE)
                {
                    fcGameEventSet_RandomBox temp = (fcGameEventSet_RandomBox)gameEventSet;
                    if (temp.m_iMapKey == iMapKey || temp.m_iMapKey == -1)
                    {
                        return true;
                    }
                    else if (temp.m_iMapKey == 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Lists the hero rate reward sets of category NO_CONDITION, one per line.
    /// </summary>
    public string GetEventDescForHero()
    {
        string szDesc = string.Empty;
        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.NO_CONDITION)
                {
                    if (gameEventSet.p_eRewardType == fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_LEGEND ||
                        gameEventSet.p_eRewardType == fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_UNIQUE ||
                        gameEventSet.p_eRewardType == fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_EPIC ||
                        gameEventSet.p_eRewardType == fcE_GAME_EVENT_REWARD_TYPE.ADD_HERO_RATE_BY_KEY) 
                    {
                        // The separator depends on the text built so far, not on a counter, so a
                        // set with an empty description adds no line break.
                        if (szDesc != string.Empty)
                        {
                            szDesc += "\n";
                        }
                        szDesc += gameEventSet.GetDesc();
                    }
                }
            }
        }
        return szDesc;
    }

    /// <summary>
    /// Lists every MAP_MISSION and MAP_RANDOM_CHANCE set that applies to the planet, each followed
    /// by a newline. A planet missing from the data gives an empty string. A set applies in these
    /// cases: its key is this map; its key is 0 and the planet is in Event mode; its key is -1,
    /// which applies to every planet; its key is -2, the grade value is 0 and the mode is not
    /// Event; its key is -3 with the DARK grade; or its key is -4 with the FROZEN grade.
    /// </summary>
    public string GetEventDesc(int iMapKey)
    {
        string szDesc = string.Empty;
        fcDataInfoPlanet dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iMapKey, fcE_DATAINFO_TYPE.Planet);
        if (dataInfo == null)
        {
            return string.Empty;
        }

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION)
                {
                    fcGameEventSet_MapMission temp = (fcGameEventSet_MapMission)gameEventSet;
                    if (temp.m_iMapKey == iMapKey)
                    {
                        szDesc += temp.GetDesc();
                        szDesc += "\n";
                    }
                    else if (temp.m_iMapKey == 0)
                    {
                        if (dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -1)
                    {
                        szDesc += temp.GetDesc();
                        szDesc += "\n";
                    }
                    else if (temp.m_iMapKey == -2)
                    {
                        // Compares the grade's numeric value with 0 and excludes Event-mode
                        // planets. For example, an Event-mode planet with grade value 0 gets -2
                        // sets only through key 0.
                        if ((int)dataInfo.m_eMissionGrade == 0 && dataInfo.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Event)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -3)
                    {
                        if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_DARK)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -4)
                    {
                        if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                }
                else if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_RANDOM_CHANCE)
                {
                    // The random-chance branch applies the same key rules as the map-mission
                    // branch above.
                    fcGameEventSet_RandomBox temp = (fcGameEventSet_RandomBox)gameEventSet;
                    if (temp.m_iMapKey == iMapKey)
                    {
                        szDesc += temp.GetDesc();
                        szDesc += "\n";
                    }
                    else if (temp.m_iMapKey == 0)
                    {
                        if (dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -1)
                    {
                        szDesc += temp.GetDesc();
                        szDesc += "\n";
                    }
                    else if (temp.m_iMapKey == -2)
                    {
                        if ((int)dataInfo.m_eMissionGrade == 0 && dataInfo.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Event)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -3)
                    {
                        if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_DARK)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                    else if (temp.m_iMapKey == -4)
                    {
                        if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN)
                        {
                            szDesc += temp.GetDesc();
                            szDesc += "\n";
                        }
                    }
                }
            }
        }

        return szDesc;
    }

    /// <summary>
    /// Returns the first dungeon info matching both the season and the map, or null.
    /// </summary>
    public fcEventDungeonInfo GetEventDungeonInfo(long iSeasonNo, int iMapKey)
    {
        foreach (fcEventDungeonInfo eventInfo in m_EventDungeonInfoList)
        {
            if (eventInfo.m_iSeasonNo == iSeasonNo &&
                eventInfo.m_iMapKey == iMapKey)
            {
                return eventInfo; 
            }
        }

        return null;
    }

    /// <summary>
    /// Merges the notify values of all sets with bitwise OR, so each bit is set when any set
    /// reports it.
    /// </summary>
    public int GetNotify()
    {
        int iNotify = 0;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                iNotify |= gameEventSet.GetNotify();
            }
        }

        return iNotify;
    }

    /// <summary>
    /// Returns the consumption reduction for entering a planet. The first matching set wins, and
    /// the method returns 0 when the planet is unknown or no set applies. With bUseStamina set,
    /// only MAP_MISSION stamina-reduction sets are checked. With bUseStamina clear, only
    /// NO_CONDITION energy-reduction sets are checked.
    /// </summary>
    public int GetPlanetUseValue(int iMapKey, bool bUseStamina)
    {
        fcDataInfoPlanet dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iMapKey, fcE_DATAINFO_TYPE.Planet);
        if (dataInfo == null)
        {
            return 0;
        }

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION)
                {
                    fcGameEventSet_MapMission temp = (fcGameEventSet_MapMission)gameEventSet;
                    if (temp != null)
                    {
                        switch (gameEventSet.p_eRewardType)
                        {
                            case fcE_GAME_EVENT_REWARD_TYPE.REDUCE_CONSUME_STAMINA_MINUS_1:
                                {
                                    if (bUseStamina)
                                    {
                                        switch (temp.m_iMapKey)
                                        {
                                            case 0:
                                                {
                                                    if (dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)
                                                    {
                                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                    }
                                                }
                                                break;
                                            case -1:
                                                {
                                                    return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                }
                                            case -2:
                                                {
                                                    // Unlike GetEventDesc, keys -2 to -4 here require
                                                    // Normal mission mode as well as the grade.
                                                    if ((int)dataInfo.m_eMissionGrade == 0 && dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
                                                    {
                                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                    }
                                                }
                                                break;
                                            case -3:
                                                {
                                                    if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_DARK && dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
                                                    {
                                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                    }
                                                }
                                                break;
                                            case -4:
                                                {
                                                    if (dataInfo.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN && dataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
                                                    {
                                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                    }
                                                }
                                                break;
                                            // Any other key must equal the planet's own key.
                                            default:
                                                {
                                                    if (temp.m_iMapKey == dataInfo.m_iKey)
                                                    {
                                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceStamina;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                else if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.NO_CONDITION)
                {
                    fcGameEventSet temp = gameEventSet;
                    if (temp != null)
                    {
                        switch (gameEventSet.p_eRewardType)
                        {
                            case fcE_GAME_EVENT_REWARD_TYPE.REDUCE_CONSUME_ENERGY_MINUS_1:
                                {
                                    if (!bUseStamina)
                                    {
                                        return fcSingleton<fcGameEventManager>.Instance.m_iGameEventReduceEnergy;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        // Zero means no reduction applies.
        return 0; 
    }

    /// <summary>
    /// Adds up the p_iBonus of every reward in every NO_CONDITION set whose reward type is
    /// ADD_HONOR_EXCHANGE_BONUS. For example, two such rewards with bonuses 10 and 5 give 15.
    /// </summary>
    public int GetEventExchangeHonorBonus()
    {
        int iBonus = 0;

        foreach (fcGameEvent gameEvent in _mapGameEvent.Values)
        {
            foreach (fcGameEventSet gameEventSet in gameEvent.p_EventSetList)
            {
                if (gameEventSet.p_eType == fcE_GAME_EVENT_CATEGORY_TYPE.NO_CONDITION)
                {
                    fcGameEventSet temp = gameEventSet;
                    if (temp.p_eRewardType == fcE_GAME_EVENT_REWARD_TYPE.ADD_HONOR_EXCHANGE_BONUS)
                    {
                        foreach (fcGEReward reward in temp.p_RewardList)
                        {
                            // The direct cast assumes every reward in such a set is an
                            // fcGEReward_AddHonorExchangeBonus.
                            fcGEReward_AddHonorExchangeBonus ExchangeBonus = (fcGEReward_AddHonorExchangeBonus)reward;
                            if (ExchangeBonus != null)
                            {
                                iBonus += ExchangeBonus.p_iBonus;
                            }
                        }
                    }
                }
            }
        }

        return iBonus; 
    }
};
