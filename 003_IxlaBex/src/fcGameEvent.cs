/*
 * Holds one server-defined game event. Its loop settings, period and daily activation times are
 * copied from an IxlaBex.GameEventInfo, and each of its event sets becomes a category-specific
 * fcGameEventSet subclass. GetDesc and Release only have something to work on after SetData.
 * SetData appends to _EventSet without clearing it, so a second call adds more sets.
 */
using System.Collections.Generic;

public class fcGameEvent
{
    public int m_iLoopType;
    public int m_iLoopValue;

    public int m_iEventNo;

    public System.DateTime m_dtPeriodStart;
    public System.DateTime m_dtPeriodEnd;

    public int m_iActiveHour;
    public int m_iActiveMinute;
    public int m_iDeactiveHour;
    public int m_iDeactiveMinute;

    public bool m_bFirstBuyEvent = false;
    public bool m_bCaratBuyEvent = false;

    protected List<fcGameEventSet> _EventSet = new List<fcGameEventSet>();
    
    public List<fcGameEventSet> p_EventSetList { get { return _EventSet; } }

    public void SetData(IxlaBex.GameEventInfo eventInfo)
    {
        m_iEventNo = eventInfo.no;

        m_iLoopType = eventInfo.loop_type;
        m_iLoopValue = eventInfo.loop_value;

        m_dtPeriodStart = fcGlobalObject.ConvertDateTime(eventInfo.period_begin_time);
        m_dtPeriodEnd = fcGlobalObject.ConvertDateTime(eventInfo.period_end_time);

        m_iActiveHour = eventInfo.activating_hour;
        m_iActiveMinute = eventInfo.activating_minute;
        m_iDeactiveHour = eventInfo.deactivating_hour;
        m_iDeactiveMinute = eventInfo.deactivating_minute;

        // Only the first event_set_count entries are read, and null entries are skipped.
        for (int i = 0; i < eventInfo.event_set_count; ++i)
        {
            if (eventInfo.event_sets[i] != null)
            {
                AllocEventSet(eventInfo.event_sets[i]);
            }
        }
    }

    private void AllocEventSet(IxlaBex.GameEventSet eventSet)
    {
        fcGameEventSet set = null;

        // The raw category number is cast straight to the enum. A value with no case leaves set
        // null, which is logged and dropped.
        fcE_GAME_EVENT_CATEGORY_TYPE type = (fcE_GAME_EVENT_CATEGORY_TYPE)eventSet.category;

        switch(type)
        {
            case fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION : set = new fcGameEventSet_MapMission(); break;
            case fcE_GAME_EVENT_CATEGORY_TYPE.NO_CONDITION : set = new fcGameEventSet(); break;
            case fcE_GAME_EVENT_CATEGORY_TYPE.HERO_GRADE_LESS_EQUAL : set = new fcGameEvent_HeroGrade(); break;
            case fcE_GAME_EVENT_CATEGORY_TYPE.HERO_GRADE_MAP : set = new fcGameEvent_GradeMap(); break;
            case fcE_GAME_EVENT_CATEGORY_TYPE.MAP_RANDOM_CHANCE : set = new fcGameEventSet_RandomBox(); break;
            case fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP : 
            {
                set = new fcGameEventSet_CashShop(); 
                // These flags are raised as soon as the matching category appears, before the
                // set's SetData decides whether it is kept.
                m_bCaratBuyEvent = true;
                break;
            }
            case fcE_GAME_EVENT_CATEGORY_TYPE.CASH_SHOP_FIRST_BUY : 
            {
                set = new fcGameEventSet_CashShop_FirstBuy(); 
                m_bFirstBuyEvent = true;
                break;
            }
            case fcE_GAME_EVENT_CATEGORY_TYPE.SHOP : set = new fcGameEventSet_Shop(); break;
        }

        if (set == null)
        {
            fcDebug.LogError("Failed Alloc Game Event Set[" + type.ToString() + "]");
            return;
        }

        // The set's own SetData can decline the data by returning false, and such a set is
        // discarded.
        bool bRealAlloc = set.SetData(eventSet);

        if (bRealAlloc)
            _EventSet.Add(set);
    }

    public string GetDesc()
    {
        string strDesc = string.Empty;
        for (int i = 0; i < _EventSet.Count; ++i)
        {
            strDesc += _EventSet[i].GetDesc();
            // Sets are separated by a newline, with none after the last one.
            if (i != _EventSet.Count - 1)
                strDesc += "\n";
        }
        return strDesc;
    }

    /// <summary>
    /// Releases each set but leaves it in _EventSet.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < _EventSet.Count; ++i)
        {
            _EventSet[i].Release();
        }
    }
}
