/*
 * Turns server-supplied GameEventSet records into in-game event objects with player-facing
 * description text, and applies event rewards to shared game state. Each event class's SetData
 * copies the category and scans the first three conditions for the values it needs. It then hands
 * each of the first reward_count rewards to the base class's AllocReward. GetDesc later fills a
 * localized fcGameText template and, for most events, splices in the base class's reward text.
 * Many reward classes write a flag or value into the fcGameEventManager singleton in SetData and
 * reset it in Release, so SetData must run before GetDesc and Release.
 */
using System;
using IxlaBex;

// 맵 이벤트
public class fcGameEventSet_MapMission : fcGameEventSet
{
    /// <summary>
    /// Planet key from the Value_Map condition. Positive values are looked up as planets, while 0,
    /// -1, -2, -3 and -4 each select a group text in GetDesc. If no map condition exists, the
    /// default 0 is treated as the all-event-dungeon case.
    /// </summary>
    public int  m_iMapKey;
    /// <summary>
    /// Stage bounds come from the stage conditions. Both stay 0 when absent, so the stage text then
    /// reads "0".
    /// </summary>
    public int  m_iStageStart;
    public int  m_iStageEnd;

    public fcGameEventSet_MapMission()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        // A null record fails setup before any field is touched.
        if( eventSet == null ) return false;

        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        // Exactly three condition slots are read, so conditions must hold at least three entries.
        // When several slots carry the same type, the last one wins.
        for( int i=0; i<3; ++i )
        {
            if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Map )
            {
                m_iMapKey = eventSet.conditions[i].value;

                // Keys 0 and -1 raise the event-dungeon badge without a lookup. Any other key,
                // including -2 to -4, goes through the planet lookup, and only a planet in Event
                // or DarkDungeon mode picks a badge. A missing planet or any other mode leaves
                // None.
                fcE_NOTIFYUI eNotify = fcE_NOTIFYUI.None;
                if( m_iMapKey == -1 || m_iMapKey == 0 ) // 전체 이벤트 던전
                {
                    eNotify = fcE_NOTIFYUI.Battle_EventDungeon_Event;
                }
                else
                {
                    fcDataInfoPlanet cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>( m_iMapKey, fcE_DATAINFO_TYPE.Planet );
                    if( cInfo != null )
                    {
                        if( cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event )
                        {
                            eNotify = fcE_NOTIFYUI.Battle_EventDungeon_Event;
                        }
                        else if( cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon )
                        {
                            eNotify = fcE_NOTIFYUI.Battle_DarkDungeon_Event;
                        }
                    }  
                }
                
                // The chosen badge is remembered in m_iNotify and switched on in fcPlayerInfo.
                // With None, neither happens.
                if( eNotify != fcE_NOTIFYUI.None )
                {
                    m_iNotify = (int)eNotify;
                    fcPlayerInfo.Instance.SetNotify( eNotify, true );
                }
            }
            else if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Stage_Start )
            {
                m_iStageStart = eventSet.conditions[i].value;
            }
            else if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Stage_End )
            {
                m_iStageEnd = eventSet.conditions[i].value;
            }
        }

        // 보상 생성
        for( int i=0; i<eventSet.reward_count; ++i )
        {
            // rewards must hold at least reward_count entries. A count of zero allocates nothing
            // and still returns true.
            AllocReward( eventSet.rewards[i] );
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        // GameEvent_Drop is the default template. It is kept for positive keys whose planet is in
        // Normal or another unlisted mode, and for keys below -4.
        string strDesc = fcGameText.Instance.GetText( "GameEvent_Drop" );
        if( m_iMapKey > 0 )
        {
            fcDataInfoPlanet cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>( m_iMapKey, fcE_DATAINFO_TYPE.Planet );
            // An unknown planet returns an empty string at once, so no stage or reward text is
            // built.
            if( cInfo == null )
                return string.Empty;

            string strMapName = cInfo.m_strName;

            // 난이도에 따라서 맵이름 추가
            if( cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell )
            {
                // Example: a Hell planet named X becomes "X-" followed by the hell grade text, and
                // the template switches to GameEvent_Drop_Hell.
                string strGrade = fcGameText.Instance.GetText( "Mission_Name_Hell" );
                strMapName += "-" + strGrade;

                // 드롭 이벤트 내용 변경
                strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            }
            else if( cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event )
            {
                string strGrade = fcGameText.Instance.GetText( "Mission_Name_EventDungeon" );
                strMapName += "-" + strGrade;

                // 드롭 이벤트 내용 변경
                strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            }
            // This is a separate if, not an else-if. DarkDungeon switches to its own template and
            // keeps the bare planet name, because neither suffix branch matched.
            if( cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon )
            {
                strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_DarkDungeon" );
            }
            strDesc = strDesc.Replace( "{map}", strMapName );
        }
        else if( m_iMapKey == 0 ) // 전체 이벤트 던전
        {
            // Each group key uses the GameEvent_Drop_Hell template and differs only in the text
            // that replaces {map}.
            string strMapName = fcGameText.Instance.GetText( "GameEvent_AllEventDungeon" );
            strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            strDesc = strDesc.Replace( "{map}", strMapName );
        }
        else if( m_iMapKey == -1 ) // 전체 그레이드
        {
            // Key -1 joins the all-grade text and the all-event-dungeon text with a single space.
            string strMapName = fcGameText.Instance.GetText( "GameEvnet_AllGrade" ) + " " + fcGameText.Instance.GetText( "GameEvent_AllEventDungeon" );
            strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            strDesc = strDesc.Replace( "{map}", strMapName );
        }
        else if( m_iMapKey == -2 ) // 전체 노멀
        {
            string strMapName = fcGameText.Instance.GetText( "GameEvnet_AllNormalGrade" );
            strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            strDesc = strDesc.Replace( "{map}", strMapName );
        }
        else if( m_iMapKey == -3 ) // 전체 다크
        {
            string strMapName = fcGameText.Instance.GetText( "GameEvnet_AllDarkGrade" );
            strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            strDesc = strDesc.Replace( "{map}", strMapName );
        }
        else if( m_iMapKey == -4 ) // 전체 프로즌
        {
            string strMapName = fcGameText.Instance.GetText( "GameEvent_AllFrozenGrade" );
            strDesc = fcGameText.Instance.GetText( "GameEvent_Drop_Hell" );
            strDesc = strDesc.Replace( "{map}", strMapName );
        }

        // Example: start 3 and end 7 give "3~7", while start 5 and end 5 give "5". This runs for
        // every branch, after {map} is filled.
        strDesc = strDesc.Replace("{stage}", (m_iStageStart != m_iStageEnd) ? m_iStageStart.ToString() + "~" + m_iStageEnd.ToString() : m_iStageStart.ToString());

        // Reward text is inserted last, so no brace placeholder inside it is touched by the
        // earlier replacements.
        string strReward = base.GetDesc();
        strDesc = strDesc.Replace( "{reward}", strReward );

        return strDesc;
    }
}

// 초병소환 시 영웅의 그레이드 이벤트
public class fcGameEvent_HeroGrade : fcGameEventSet
{
    /// <summary>
    /// Grade from the Value_HeroGrade condition. It stays 0 if no such condition exists, and that 0
    /// is still written to the manager.
    /// </summary>
    int _HeroGrade = 0;

    // 생성자
    public fcGameEvent_HeroGrade()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if (eventSet == null) return false;
        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        // Same three-slot scan as the other events; the last matching slot wins.
        for (int i = 0; i < 3; ++i)
        {
            if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_HeroGrade)
                _HeroGrade = eventSet.conditions[i].value;
        }

        // Publishes the grade on fcGameEventManager for other code to read, and Release puts -1
        // back. A later event of this type overwrites the value.
        fcSingleton<fcGameEventManager>.Instance.m_iGameEventReinforcementHeroGrade = _HeroGrade;

        // 보상 생성
        for (int i = 0; i < eventSet.reward_count; ++i)
        {
            AllocReward(eventSet.rewards[i]);
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        string strDesc = fcGameText.Instance.GetText("GameEvent_Hero_Grade");

        // {s1} gets the grade name and {main} the grade string with its flag set to true, both
        // taken from the same stored grade.
        strDesc = strDesc.Replace("{s1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)_HeroGrade));
        strDesc = strDesc.Replace("{main}", fcGAME_TYPE.GetGradeString((fcE_GRADE_TYPE)_HeroGrade, true));


        string strReward = base.GetDesc();
        strDesc = strDesc.Replace("{reward}", strReward);

        return strDesc;
    }

    // 이벤트 종료
    public override void Release()
    {
        // base.Release runs first, then the shared grade is reset to -1.
        base.Release();

        fcSingleton<fcGameEventManager>.Instance.m_iGameEventReinforcementHeroGrade = -1;
    }
}

/// <summary>
/// 그레이드에 따른 다른 맵 보상
/// fcE_GAME_EVENT_CONDITION_TYPE = Value_Grade
/// </summary>
public class fcGameEvent_GradeMap : fcGameEventSet
{
    /// <summary>
    /// Planet key and grade come from Value_Map and Value_Grade. Unlike the map mission, this event
    /// raises no notify badge.
    /// </summary>
    int _MapKey = 0;
    int _HeroGrade = 0;

    public fcGameEvent_GradeMap()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if (eventSet == null) return false;
        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        // Three slots are scanned; a later slot of the same type overwrites an earlier one.
        for (int i = 0; i < 3; ++i)
        {
            if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Map)
                _MapKey = eventSet.conditions[i].value;
            else if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Grade)
                _HeroGrade = eventSet.conditions[i].value;
        }

        // 보상 생성
        for (int i = 0; i < eventSet.reward_count; ++i)
        {
            AllocReward(eventSet.rewards[i]);
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        string strDesc = fcGameText.Instance.GetText("GameEvent_Grade_Map");

        if (_MapKey > 0)
        {
            fcDataInfoPlanet cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(_MapKey, fcE_DATAINFO_TYPE.Planet);
            // An unknown planet returns an empty string, skipping the grade and reward text.
            if (cInfo == null) return string.Empty;

            string strMapName = cInfo.m_strName;

            // 난이도에 따라서 맵이름 추가
            if (cInfo.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Normal)
            {
                // Every non-Normal mode, Event and DarkDungeon included, gets the hell grade
                // suffix. Only Normal planets keep the bare name.
                string strGrade = fcGameText.Instance.GetText("Mission_Name_Hell");
                strMapName += "-" + strGrade;
            }

            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (_MapKey == 0) // 전체 이벤트 던전
        {
            string strMapName = fcGameText.Instance.GetText("GameEvent_AllEventDungeon");
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (_MapKey == -1) // 전체 
        {
            // Here -1 selects the all-maps text. In the drop events, -1 selects the all-grade
            // event-dungeon text.
            strDesc = strDesc.Replace("{map}", fcGameText.Instance.GetText("GameEvent_AllMap"));
        }
        else if (_MapKey == -2) // 전체 노멀
        {
            string strMapName = fcGameText.Instance.GetText("GameEvnet_AllNormalGrade");
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (_MapKey == -3) // 전체 다크
        {
            string strMapName = fcGameText.Instance.GetText("GameEvnet_AllDarkGrade");
            strDesc = strDesc.Replace("{map}", strMapName);
        }

        // {grade} receives the grade name, then the grade string, then the literal "[-]". All of
        // this happens before the reward text is spliced in.
        strDesc = strDesc.Replace("{grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)_HeroGrade) + fcGAME_TYPE.GetGradeString((fcE_GRADE_TYPE)_HeroGrade, true) + "[-]");

        string strReward = base.GetDesc();
        strDesc = strDesc.Replace("{reward}", strReward);

        return strDesc;
    }

    // 이벤트 종료
    public override void Release()
    {
        // Only defers to the base class, since this event writes no manager state of its own.
        base.Release();
    }
}

// 상자소환 이벤트
public class fcGameEventSet_RandomBox : fcGameEventSet
{
    /// <summary>
    /// Filled the same way as in fcGameEventSet_MapMission, including the notify badge for keys 0
    /// and -1 and for event or dark dungeon planets.
    /// </summary>
    public int m_iMapKey;
    public int m_iStageStart;
    public int m_iStageEnd;

    public fcGameEventSet_RandomBox()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if (eventSet == null) return false;

        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        // Condition handling matches the map mission: three slots, last match wins, and the badge
        // is kept in both m_iNotify and fcPlayerInfo.
        for (int i = 0; i < 3; ++i)
        {
            if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Map)
            {
                m_iMapKey = eventSet.conditions[i].value;

                fcE_NOTIFYUI eNotify = fcE_NOTIFYUI.None;
                if (m_iMapKey == -1 || m_iMapKey == 0) // 전체 이벤트 던전
                {
                    eNotify = fcE_NOTIFYUI.Battle_EventDungeon_Event;
                }
                else
                {
                    fcDataInfoPlanet cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(m_iMapKey, fcE_DATAINFO_TYPE.Planet);
                    if (cInfo != null)
                    {
                        if (cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)
                        {
                            eNotify = fcE_NOTIFYUI.Battle_EventDungeon_Event;
                        }
                        else if (cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
                        {
                            eNotify = fcE_NOTIFYUI.Battle_DarkDungeon_Event;
                        }
                    }
                }

                if (eNotify != fcE_NOTIFYUI.None)
                {
                    m_iNotify = (int)eNotify;
                    fcPlayerInfo.Instance.SetNotify(eNotify, true);
                }
            }
            else if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Stage_Start)
            {
                m_iStageStart = eventSet.conditions[i].value;
            }
            else if (eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Value_Stage_End)
            {
                m_iStageEnd = eventSet.conditions[i].value;
            }
        }

        // 보상 생성
        for (int i = 0; i < eventSet.reward_count; ++i)
        {
            AllocReward(eventSet.rewards[i]);
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        string strDesc = fcGameText.Instance.GetText("GameEvent_Drop");
        if (m_iMapKey > 0)
        {
            fcDataInfoPlanet cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(m_iMapKey, fcE_DATAINFO_TYPE.Planet);
            // An unknown planet returns an empty string outright.
            if (cInfo == null)
                return string.Empty;

            string strMapName = cInfo.m_strName;

            // 난이도에 따라서 맵이름 추가
            if (cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
            {
                // Normal planets get the fixed stage text "1~10" inside the GameEvent_Drop
                // template. Hell and Event planets switch to GameEvent_Drop_Hell with a suffixed
                // name. DarkDungeon and other modes keep GameEvent_Drop with the bare name.
                strDesc = strDesc.Replace("{stage}", "1~10");
            }
            else if (cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell)
            {
                string strGrade = fcGameText.Instance.GetText("Mission_Name_Hell");
                strMapName += "-" + strGrade;

                // 드롭 이벤트 내용 변경
                strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            }
            else if (cInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)
            {
                string strGrade = fcGameText.Instance.GetText("Mission_Name_EventDungeon");
                strMapName += "-" + strGrade;

                // 드롭 이벤트 내용 변경
                strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            }
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (m_iMapKey == 0) // 전체 이벤트 던전
        {
            // Group keys 0 to -3 use the same template and map texts as in the map mission.
            string strMapName = fcGameText.Instance.GetText("GameEvent_AllEventDungeon");
            strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (m_iMapKey == -1) // 전체 그레이드
        {
            string strMapName = fcGameText.Instance.GetText("GameEvnet_AllGrade") + " " + fcGameText.Instance.GetText("GameEvent_AllEventDungeon");
            strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (m_iMapKey == -2) // 전체 노멀
        {
            string strMapName = fcGameText.Instance.GetText("GameEvnet_AllNormalGrade");
            strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            strDesc = strDesc.Replace("{map}", strMapName);
        }
        else if (m_iMapKey == -3) // 전체 다크
        {
            string strMapName = fcGameText.Instance.GetText("GameEvnet_AllDarkGrade");
            strDesc = fcGameText.Instance.GetText("GameEvent_Drop_Hell");
            strDesc = strDesc.Replace("{map}", strMapName);
        }

        // Reward text goes in last, after {map}.
        string strReward = base.GetDesc();
        strDesc = strDesc.Replace("{reward}", strReward);

        return strDesc;
    }
}

// 캐시샵 이벤트
public class fcGameEventSet_CashShop : fcGameEventSet
{
    /// <summary>
    /// Product key from the Cash condition; it stays 0 when none is present.
    /// </summary>
    public int m_iProdutKey;

    public fcGameEventSet_CashShop()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if( eventSet == null ) return false;

        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        for( int i=0; i<3; ++i )
        {
            if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Cash )
            {
                m_iProdutKey = eventSet.conditions[i].value;
            }
        }

        // 보상 생성
        for( int i=0; i<eventSet.reward_count; ++i )
        {
            AllocReward( eventSet.rewards[i] );
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        // Builds the text only from the rewards, one line each. Example: rewards A, B and C give
        // "A\nB\nC" with no trailing newline, and an empty list gives an empty string. A reward
        // with empty text, such as a coupon, still gets its separator, so two coupons give "\n".
        string strDesc = string.Empty;

        // 보상 설명
        for( int i=0; i<_rewardList.Count; ++i )
        {
            strDesc += _rewardList[i].GetDesc();
            if( i != _rewardList.Count-1 )
            {
                strDesc += "\n";
            }
        }
        return strDesc;
    }

    // 이벤트 종료
    public override void Release()
    {
        base.Release();
    }
}

// 첫구매 가격할인 이벤트
public class fcGameEventSet_CashShop_FirstBuy : fcGameEventSet
{
    /// <summary>
    /// Set only for a product that passes the first-buy check.
    /// </summary>
    public int m_iProdutKey;

    public fcGameEventSet_CashShop_FirstBuy()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if( eventSet == null ) return false;

        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        for( int i=0; i<3; ++i )
        {
            // Each Cash condition's value is checked through fcPlayerInfo. An ineligible product
            // returns false before any reward is allocated and before the first-buy flag is set,
            // though p_eType is already assigned. With no Cash condition at all, the event still
            // succeeds with key 0.
            if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Cash )
            {
                // fcGameEvent이 시작할 때는 반드시 플레이 정보가 Load가 되어 있기 때문에 첫 구매만 확인 할 수 있다.
                if( fcPlayerInfo.Instance.IsEnableFirstbuyCaratEvent( eventSet.conditions[i].value ) )
                {
                    m_iProdutKey = eventSet.conditions[i].value;
                }
                else
                {
                    return false;   // 이벤트 실패
                }
            }
        }

        // 보상 생성
        for( int i=0; i<eventSet.reward_count; ++i )
        {
            // Rewards are allocated only after every Cash condition has passed. The first-buy flag
            // on fcGameEventManager is raised right after this loop, and Release clears it.
            AllocReward( eventSet.rewards[i] );
        }

        // 첫 구매 가격할인 이벤트 설정
        fcGameEventManager.Instance.m_bGameEventFirstBuy = true;

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        // Same one-line-per-reward text as the cash shop event, with no template.
        string strDesc = string.Empty;

        // 보상 설명
        for( int i=0; i<_rewardList.Count; ++i )
        {
            strDesc += _rewardList[i].GetDesc();
            if( i != _rewardList.Count-1 )
            {
                strDesc += "\n";
            }
        }
        return strDesc;
    }

    // 첫 구매 가격할인 이벤트
    public override void Release()
    {
        // The flag is cleared before base.Release runs, the reverse of the hero grade event's
        // order.
        fcGameEventManager.Instance.m_bGameEventFirstBuy = false;

        base.Release();
    }
}

// 캐시샵 이벤트
public class fcGameEventSet_Shop : fcGameEventSet
{
    /// <summary>
    /// Product key from the Cash condition, as in the cash shop event. This class keeps the base
    /// Release.
    /// </summary>
    public int m_iProdutKey;

    public fcGameEventSet_Shop()
    {
    }

    // 데이터 설정
    public override bool SetData(GameEventSet eventSet)
    {
        if( eventSet == null ) return false;

        p_eType = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;
        for( int i=0; i<3; ++i )
        {
            if( eventSet.conditions[i].type == (int)fcE_GAME_EVENT_CONDITION_TYPE.Cash )
            {
                m_iProdutKey = eventSet.conditions[i].value;
            }
        }

        // 보상 생성
        for( int i=0; i<eventSet.reward_count; ++i )
        {
            AllocReward( eventSet.rewards[i] );
        }

        return true;
    }

    // 이벤트 설명 텍스트
    public override string GetDesc()
    {
        // Joins reward texts with newlines between them and none after the last.
        string strDesc = string.Empty;

        // 보상 설명
        for( int i=0; i<_rewardList.Count; ++i )
        {
            strDesc += _rewardList[i].GetDesc();
            if( i != _rewardList.Count-1 )
            {
                strDesc += "\n";
            }
        }
        return strDesc;
    }
}

// 이벤트 보상 (상품별로 새로 작성)
public class fcGEReward
{
    // 생성자
    public fcGEReward()
    {
    }

    // 데이터 설정
    public virtual void SetData( int iData )
    { 
    }

    // Desc
    public virtual string GetDesc()
    { 
        // Default reward text is empty, and SetData and Release default to doing nothing.
        return string.Empty;
    }

    // 이벤트 종료
    public virtual void Release()
    {
    }
}

// 보상별 스크랩트 (보상 종류별로 작성해야 됨)
// 유닛소환 확률 추가 이벤트 보상
public class fcGEReward_Hero_Drop_Rate : fcGEReward
{
    /// <summary>
    /// The rate is kept only in this object and shown through ConvertRateByPercent. Nothing shared
    /// is written, so the base no-op Release is enough.
    /// </summary>
    int     _iRate = 0;

    // 생성자
    public fcGEReward_Hero_Drop_Rate()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
    }


    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_HeroDrop" );
        str = str.Replace( "{rate}", fcGAME_TYPE.ConvertRateByPercent(_iRate) );
        return str;
    }
}

// 아이템드랍 확률 추가 이벤트 보상
public class fcGEReward_Item_Drop_Rate : fcGEReward
{
    /// <summary>
    /// Same pattern as the hero drop reward, using the item drop text.
    /// </summary>
    int     _iRate = 0;

    // 생성자
    public fcGEReward_Item_Drop_Rate()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_ItemDrop" );
        str = str.Replace( "{rate}", fcGAME_TYPE.ConvertRateByPercent(_iRate) );
        return str;
    }
}

// 골드드랍 확률 추가 이벤트 보상
public class fcGEReward_Gold_Drop_Rate : fcGEReward
{
    /// <summary>
    /// Same pattern as the hero drop reward, using the gold drop text.
    /// </summary>
    int     _iRate = 0;

    // 생성자
    public fcGEReward_Gold_Drop_Rate()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_GoldDrop" );
        str = str.Replace( "{rate}", fcGAME_TYPE.ConvertRateByPercent(_iRate) );
        return str;
    }
}

// 상점 전스킬 유닛 n명 추가 확률 이벤트 보상
public class fcGEReward_RareHeroOneMore : fcGEReward
{
    // 생성자
    public fcGEReward_RareHeroOneMore()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // The count goes straight into fcGameEventManager and is not kept here. This class has no
        // Release override, so nothing here resets it.
        fcGameEventManager.Instance.m_iGameEventRareHeroOneMore = iData;
    }


    // Desc
    public override string GetDesc()
    {
        string strDesc = fcGameText.Instance.GetText( "GameEvent_Reward_RARE_HERO_ONE_MORE_IN_SHOP" );
        // The text reads the shared manager value, so it shows whatever was written last rather
        // than this reward's own data.
        return strDesc.Replace( "{n}", fcGameEventManager.Instance.m_iGameEventRareHeroOneMore.ToString() );
    }
}

// 쿠폰 지급 이벤트 보상
public class fcGEReward_Coupon : fcGEReward
{
    // 생성자
    public fcGEReward_Coupon()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
    }

    // Desc
    public override string GetDesc()
    {
        // The coupon reward stores nothing and contributes empty text.
        return string.Empty;
    }
}

// 명예의 전당 가격 할인 이벤트 보상
public class fcGEReward_HonorPriceDiscount : fcGEReward
{
    /// <summary>
    /// Kept locally so the text shows this reward's own value. The same value goes into the manager
    /// for discount code to read.
    /// </summary>
    int     _iRate = 0;

    // 생성자
    public fcGEReward_HonorPriceDiscount()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        fcGameEventManager.Instance.m_iGameEventHonorDiscountValue = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_Honor_Price_Discount" );
        // {rate} gets the raw integer, unlike the drop rewards that use ConvertRateByPercent; 20
        // shows as "20".
        str = str.Replace( "{rate}", _iRate.ToString() );

        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        // Resets the shared value to 0 whatever value it holds, even one written by another reward
        // of this type.
        fcGameEventManager.Instance.m_iGameEventHonorDiscountValue = 0;
    }
}

// 병종교체 가격 할인 이벤트 보상
public class fcGEReward_ChangeHeroPriceDiscount : fcGEReward
{
    int     _iRate = 0;

    // 생성자
    public fcGEReward_ChangeHeroPriceDiscount()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        // Writes the shared hero-change discount; Release sets it back to 0.
        fcGameEventManager.Instance.m_iGameEventChangeHeroPriceDiscount = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_Hero_Change_Discount" );
        // The raw integer is shown, as in the honor discount.
        str = str.Replace( "{rate}", _iRate.ToString() );

        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventChangeHeroPriceDiscount = 0;
    }
}

// 성장(장비 강화) 가격 할인 이벤트 보상
public class fcGEReward_AccessoryPriceDiscount : fcGEReward
{
    int     _iRate = 0;

    // 생성자
    public fcGEReward_AccessoryPriceDiscount()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        // Writes the shared accessory discount; Release sets it back to 0.
        fcGameEventManager.Instance.m_iGameEventAccessoryPriceDiscount = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_Accessory_Discount" );
        str = str.Replace( "{rate}", _iRate.ToString() );

        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventAccessoryPriceDiscount = 0;
    }
}

// 강화포인트 추가 이벤트 보상
public class fcGEReward_AddReinforcementPoint : fcGEReward
{
    int     _ReinforcementPoint = 0;

    // 생성자
    public fcGEReward_AddReinforcementPoint()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _ReinforcementPoint = iData;
        // The point value is kept locally for the text and also published to the manager.
        fcGameEventManager.Instance.m_iGameEventAddReinforcementPoint = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_Hero_Reinforcement_Add" );
        // The point is formatted through ConvertRateByPercent, like the drop rates.
        str = str.Replace( "{n}", fcGAME_TYPE.ConvertRateByPercent(_ReinforcementPoint) );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventAddReinforcementPoint = 0;
    }
}

// 강화확률을 강화포인트로 활용 이벤트 보상
public class fcGEReward_SetReinforcementRateAsPoint : fcGEReward
{
    // 생성자
    public fcGEReward_SetReinforcementRateAsPoint()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // iData is ignored; the reward only switches the manager flag on, and Release switches it
        // off.
        fcGameEventManager.Instance.m_bGameEventReinforcementRatePoint = true;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_Hero_Reinforcement_Rate" );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventReinforcementRatePoint = false;
    }
}

// 스테미나 소비량 감소 이벤트 보상
public class fcGEReward_ReduceConsumeStamina : fcGEReward
{
    // 생성자
    public fcGEReward_ReduceConsumeStamina()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // iData is ignored and the reduction is set to 1, so the text shows 1 unless other code
        // changes the shared value. Release puts 0 back.
        fcGameEventManager.Instance.m_iGameEventReduceStamina = 1;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_ReduceConsumeStamina" );
        str = str.Replace( "{n}", fcGameEventManager.Instance.m_iGameEventReduceStamina.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventReduceStamina = 0;
    }
}

// 일일에너지 소비량 감소 이벤트 보상
public class fcGEReward_ReduceConsumeEnergy : fcGEReward
{
    // 생성자
    public fcGEReward_ReduceConsumeEnergy()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // Same as the stamina reward: iData is ignored, the value is set to 1 and later reset to
        // 0.
        fcGameEventManager.Instance.m_iGameEventReduceEnergy = 1;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_ReduceConsumeEnergy" );
        str = str.Replace( "{n}", fcGameEventManager.Instance.m_iGameEventReduceEnergy.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventReduceEnergy = 0;
    }
}

// 유닛 경험치 추가 획득 이벤트 보상
public class fcGEReward_IncreaseHeroExp : fcGEReward
{
    // 생성자
    public fcGEReward_IncreaseHeroExp()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // The value lives only in the manager; the text reads it back through
        // ConvertRateByPercent.
        fcGameEventManager.Instance.m_iGameEventIncreaseHeroExp = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_Reward_IncreaseHeroExp" );
        str = str.Replace( "{n}", fcGAME_TYPE.ConvertRateByPercent(fcGameEventManager.Instance.m_iGameEventIncreaseHeroExp) );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_iGameEventIncreaseHeroExp = 0;
    }
}

// 유닛 합성 이벤트 보상
public class fcGEReward_HeroFusing : fcGEReward
{
    // 생성자
    public fcGEReward_HeroFusing()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
    }

    // Desc
    public override string GetDesc()
    {
        // This reward stores nothing and contributes empty text.
        return string.Empty;
    }

    // 이벤트 종료
    public override void Release()
    {
    }
}

// 1일 1회 합성
public class fcGEReward_HeroFusingOnce : fcGEReward
{
    // 생성자
    public fcGEReward_HeroFusingOnce()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
    }

    // Desc
    public override string GetDesc()
    {
        // Constant text with no placeholders; SetData and Release do nothing.
        return fcGameText.Instance.GetText("GameEVent_Reward_HeroFusingOnce");
    }

    // 이벤트 종료
    public override void Release()
    {
    }
}

// 유닛 1명 더 소환 이벤트 보상
public class fcGEReward_EnableHero : fcGEReward
{
    /// <summary>
    /// Character data key used only to look up the name for the text.
    /// </summary>
    int     _HeroIndex = 0;

    // 생성자
    public fcGEReward_EnableHero()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _HeroIndex = iData;
    }

    // Desc
    public override string GetDesc()
    {
        fcDataInfoCharacter cInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>( _HeroIndex, fcE_DATAINFO_TYPE.Character );
        // An unknown character gives empty text, which still occupies a line in joined reward
        // text.
        if( cInfo == null ) return string.Empty;

        string str = fcGameText.Instance.GetText( "GameEVent_Reward_HeroWithCarat" );
        str = str.Replace( "{hero}", cInfo.m_strName );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
    }
}

// 상자소환 확률 추가 이벤트 보상
public class fcGEReward_RandomBox_Drop_Rate : fcGEReward
{
    int     _iRate = 0;

    // 생성자
    public fcGEReward_RandomBox_Drop_Rate()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        // Same pattern as the other drop rates, using the random box text.
        _iRate = iData;
    }


    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEVent_Reward_RandomBox_Drop_Rate" );
        str = str.Replace( "{rate}", fcGAME_TYPE.ConvertRateByPercent(_iRate) );
        return str;
    }
}

// 명예교환 보상 증가 이벤트 보상
public class fcGEReward_AddHonorExchangeBonus : fcGEReward
{
    int     _iBonus = 0;
    /// <summary>
    /// Read-only access to the bonus for other code. The bonus is never written to the manager and
    /// has no Release reset.
    /// </summary>
    public int p_iBonus { get { return _iBonus; } }

    // 생성자
    public fcGEReward_AddHonorExchangeBonus()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iBonus = iData;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEVent_Reward_HonorExchangeBonus" );
        str = str.Replace( "{Value}", _iBonus.ToString() );
        return str;
    }
}

// 캐럿 추가
public class fcGEReward_Add_Carat : fcGEReward
{
    int     _iBonusCarat = 0;

    // 생성자
    public fcGEReward_Add_Carat()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iBonusCarat = iData;
        // The amount stays local for the text; only the on/off flag is shared, and Release clears
        // it.
        fcGameEventManager.Instance.m_bGameEventAddCarat = true;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText( "GameEvent_CashShop_AddCarat" );
        str = str.Replace( "{Value}", _iBonusCarat.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddCarat = false;
    }
}

/// <summary>
/// 캐럿 구매시 보너스 멤버가 표시할 보상정보
/// </summary>
public class fcGEReward_Notify_Add_Carat : fcGEReward
{
    int _iBonusCarat = 0;

    public fcGEReward_Notify_Add_Carat()
    {
    }

    /// <summary>
    /// Uses the same text key and {Value} as fcGEReward_Add_Carat but never touches
    /// fcGameEventManager, so it supplies display text only.
    /// </summary>
    public override void SetData(int iData)
    {
        _iBonusCarat = iData;
    }

    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText("GameEvent_CashShop_AddCarat");
        str = str.Replace("{Value}", _iBonusCarat.ToString());
        return str;
    }
}

// 유닛 레어 상 확률 증가
public class fcGEReward_AddHero_Rate_Legend : fcGEReward
{
    int     _iRate = 0;
    float   _fRate = 0.0f;

    // 생성자
    public fcGEReward_AddHero_Rate_Legend()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        // Float division gives a multiplier: 50 gives 0.5 + 1 = 1.5, 25 gives 1.25, and 0 gives 1.
        _fRate = _iRate / 100.0f + 1.0f;

        // Only the flag reaches the manager; the multiplier is kept here and used only for the
        // text.
        fcGameEventManager.Instance.m_bGameEventAddHeroRateLegend = true;
    }

    // Desc
    public override string GetDesc()
    {
        string strLegend = fcGAME_TYPE.GetGradeName( fcE_GRADE_TYPE.Legend );
        // The grade name is prepended with no separator.
        string str = strLegend + fcGameText.Instance.GetText( "GameEvent_Reward_AddHero_Rate_Legend" );
        // float.ToString follows the current culture, so 1.5 may appear as "1,5".
        str = str.Replace( "{Value}", _fRate.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddHeroRateLegend = false;
    }
}

// 유닛 레어 하 확률 증가
public class fcGEReward_AddHero_Rate_Unique : fcGEReward
{
    int     _iRate = 0;
    float   _fRate = 0.0f;

    // 생성자
    public fcGEReward_AddHero_Rate_Unique()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        // Same multiplier formula: 100 gives 2.
        _fRate = _iRate / 100.0f + 1.0f;

        // Only the unique-grade flag is shared; Release clears it.
        fcGameEventManager.Instance.m_bGameEventAddHeroRateUnique = true;
    }

    // Desc
    public override string GetDesc()
    {
        string strUnique = fcGAME_TYPE.GetGradeName( fcE_GRADE_TYPE.Unique );
        string str = strUnique + fcGameText.Instance.GetText( "GameEvent_Reward_AddHero_Rate_Unique" );
        str = str.Replace( "{Value}", _fRate.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddHeroRateUnique = false;
    }
}

// 유닛 레어 중 확률 증가
public class fcGEReward_AddHero_Rate_EPIC : fcGEReward
{
    int     _iRate = 0;
    float   _fRate = 0.0f;

    // 생성자
    public fcGEReward_AddHero_Rate_EPIC()
    {
    }

    // 데이터 설정
    public override void SetData( int iData )
    {
        _iRate = iData;
        // Same multiplier formula as the other grade rewards.
        _fRate = _iRate / 100.0f + 1.0f;

        // Only the epic-grade flag is shared; Release clears it.
        fcGameEventManager.Instance.m_bGameEventAddHeroRateEpic = true;
    }

    // Desc
    public override string GetDesc()
    {
        string strEpic = fcGAME_TYPE.GetGradeName( fcE_GRADE_TYPE.Epic );
        string str = strEpic + fcGameText.Instance.GetText( "GameEvent_Reward_AddHero_Rate_Epic" );
        str = str.Replace( "{Value}", _fRate.ToString() );
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddHeroRateEpic = false;
    }
}

// 유닛 키 확률 증가
public class fcGEReward_AddHero_Rate_KEY : fcGEReward
{
    int _iRate = 0;

    // 생성자
    public fcGEReward_AddHero_Rate_KEY()
    {
    }

    // 데이터 설정
    public override void SetData(int iData)
    {
        // Unlike the grade rewards, no multiplier is derived; the raw rate is shown as is.
        _iRate = iData;

        // The key-rate flag is shared with the manager, and Release clears it.
        fcGameEventManager.Instance.m_bGameEventAddHeroRateKey = true;
    }

    // Desc
    public override string GetDesc()
    {
        string str = fcGameText.Instance.GetText("GameEvent_Reward_AddHero_Rate_Key");
        str = str.Replace("{Value}", _iRate.ToString());
        return str;
    }

    // 이벤트 종료
    public override void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddHeroRateKey = false;
    }
}
