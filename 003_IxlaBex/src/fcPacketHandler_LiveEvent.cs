/*
 * Applies live game event and event dungeon notifications from the server to fcGameEventManager
 * and fcBattleManager. The game event messages add a list of events, add one activated event, or
 * remove a deactivated event by number. The two active dungeon list messages differ only in their
 * ack type. In SetData they record the season numbers of unfinished dungeons and the dark raid
 * winner name. In Update they rebuild the manager's dungeon list, carrying over completion counts
 * already stored. The completion count messages write counts straight into that list in SetData,
 * so they only affect dungeons the list already holds.
 */
using System;
using System.Collections.Generic;
using IxlaBex;

public class fcGM_Net_NotifyActiveGameEventListToPlayerAck : fcGameMessage
{
    /// <summary>
    /// Copies of the packet's events, sized to event_count; Update adds them in order.
    /// </summary>
    private IxlaBex.GameEventInfo[] _eventInfoList;
    /// <summary>
    /// Update clears all stored events before adding only when this is 0.
    /// </summary>
    private int _iSequence = -1;

    public fcGM_Net_NotifyActiveGameEventListToPlayerAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyActiveGameEventListToPlayerAck");

        NotifyActiveGameEventListToPlayerAck ack = new NotifyActiveGameEventListToPlayerAck();
        ack.ByteToPacket(pData);

        // An event_count of 0 gives an empty array, so Update adds nothing.
        _eventInfoList = new IxlaBex.GameEventInfo[ack.event_count];
        for (int i = 0; i < ack.event_count; i++)
        {
            _eventInfoList[i] = new IxlaBex.GameEventInfo();
            _eventInfoList[i] = ack.events[i];
        }
    }

    public override bool Update()
    {
        if (_iSequence == 0)
        {
            fcGameEventManager.Instance.AllClear();
        }

        for (int i = 0; i < _eventInfoList.Length; i++)
        {
            fcGameEventManager.Instance.AddGameEvent(_eventInfoList[i]);
        }
        return false;

    }
}

public class fcGM_Net_NotifyGameEventActivatedAck : fcGameMessage
{
    /// <summary>
    /// SetData replaces this with ack.event_info, and Update passes it to AddGameEvent.
    /// </summary>
    private IxlaBex.GameEventInfo _eventInfo = new IxlaBex.GameEventInfo();

    public fcGM_Net_NotifyGameEventActivatedAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyGameEventActivatedAck");

        NotifyGameEventActivatedAck ack = new NotifyGameEventActivatedAck();
        ack.ByteToPacket(pData);

        _eventInfo = ack.event_info;
    }

    public override bool Update()
    {
        fcGameEventManager.Instance.AddGameEvent(_eventInfo);
        
        return false;

    }
}

public class fcGM_Net_NotifyGameEventDeactivatedAck : fcGameMessage
{
    private int _event_no = 0;
    private int _event_type = 0;

    public fcGM_Net_NotifyGameEventDeactivatedAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyGameEventDeactivatedAck");

        NotifyGameEventDeactivatedAck ack = new NotifyGameEventDeactivatedAck();
        ack.ByteToPacket(pData);

        // Only the event number is kept, because RemoveGameEvent works by that number.
        _event_no = ack.event_no;
    }

    public override bool Update()
    {
        fcGameEventManager.Instance.RemoveGameEvent(_event_no);

        return false;

    }
}

public class fcGM_Net_NotifyActiveEventDungeonListAck : fcGameMessage
{
    private int _DungeonCount = 0;
    /// <summary>
    /// Room for 10 dungeons and their finish times. SetData indexes these arrays by the packet's
    /// count, so a count above 10 throws IndexOutOfRangeException.
    /// </summary>
    private IxlaBex.EventDungeonInfo[] _active_event_dungeons = new IxlaBex.EventDungeonInfo[10];
    private DateTime[] _dt = new DateTime[10];

    public fcGM_Net_NotifyActiveEventDungeonListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyActiveEventDungeonListAck");

        NotifyActiveEventDungeonListAck ack = new NotifyActiveEventDungeonListAck();
        ack.ByteToPacket(pData);

        string strEventDungeonSeasonNo = String.Empty;

        _DungeonCount = ack.active_event_dungeon_count;
        for (int i = 0; i < _DungeonCount; i++)
        {
            _active_event_dungeons[i] = ack.active_event_dungeons[i];
            _dt[i] = fcGlobalObject.ConvertDateTime(ack.active_event_dungeons[i].finish_time);

            // Season numbers of dungeons whose finish time has not passed are appended as text
            // with no separator; seasons 3 and 12 give "312". The result overwrites
            // m_strEventDungeonSeasonNo.
            if (_dt[i] >= DateTime.Now)
            {
                strEventDungeonSeasonNo += _active_event_dungeons[i].season_no;
            }
        }

        fcBattleManager.Instance.m_strEventDungeonSeasonNo = strEventDungeonSeasonNo;

        fcBattleManager.Instance.m_strDarkRaidWinnerName = fcNetManager.ConvertString(ack._dark_raid_winner_name);

    }

    public override bool Update()
    {
        // The new list is built in a temporary list first, so every GetEventDungeonInfo lookup
        // runs before m_EventDungeonInfoList is cleared.
        List<fcEventDungeonInfo> _temp_fcEventDungeonInfo = new List<fcEventDungeonInfo>();

        for (int i = 0; i < _DungeonCount; i++)
        {
            fcEventDungeonInfo _fcEventDungeonInfo = new fcEventDungeonInfo();

            _fcEventDungeonInfo.m_iSeasonNo = _active_event_dungeons[i].season_no;
            _fcEventDungeonInfo.m_iMapKey = _active_event_dungeons[i].planet_no;
            _fcEventDungeonInfo.m_FinishTime = _dt[i];

            // The finish time is checked against the clock again here, so a dungeon that expired
            // between SetData and Update is also dropped.
            if (_fcEventDungeonInfo.m_FinishTime < DateTime.Now)
                continue;

            // A dungeon matched by season and planet keeps its stored completion count; a dungeon
            // with no match starts at 0.
            fcEventDungeonInfo _EventDungeonInfo = fcGameEventManager.Instance.GetEventDungeonInfo(_active_event_dungeons[i].season_no, _active_event_dungeons[i].planet_no);
            if (_EventDungeonInfo == null)
            {
                _fcEventDungeonInfo.m_iCount = 0;
            }
            else
            {
                _fcEventDungeonInfo.m_iCount = _EventDungeonInfo.m_iCount;
            }

            _temp_fcEventDungeonInfo.Add(_fcEventDungeonInfo);
        }

        // The list is emptied even when no dungeon is left to add, and then stays empty.
        fcGameEventManager.Instance.m_EventDungeonInfoList.Clear();

        for (int i = 0; i < _temp_fcEventDungeonInfo.Count; i++)
        {
            fcGameEventManager.Instance.m_EventDungeonInfoList.Add(_temp_fcEventDungeonInfo[i]);
        }

        return false;
    }
}

/// <summary>
/// Handled the same way as fcGM_Net_NotifyActiveEventDungeonListAck, except that the winner name is
/// read from dark_raid_winner_name on its own ack type.
/// </summary>
public class fcGM_Net_NotifyActiveEventDungeonListToPlayerAck : fcGameMessage
{
    private int _DungeonCount = 0;
    private IxlaBex.EventDungeonInfo[] _active_event_dungeons = new IxlaBex.EventDungeonInfo[10];
    private DateTime[] _dt = new DateTime[10];

    public fcGM_Net_NotifyActiveEventDungeonListToPlayerAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyActiveEventDungeonListToPlayerAck");

        NotifyActiveEventDungeonListToPlayerAck ack = new NotifyActiveEventDungeonListToPlayerAck();
        ack.ByteToPacket(pData);

        string strEventDungeonSeasonNo = String.Empty;

        _DungeonCount = ack.active_event_dungeon_count;
        for (int i = 0; i < _DungeonCount; i++)
        {
            _active_event_dungeons[i] = ack.active_event_dungeons[i];
            _dt[i] = fcGlobalObject.ConvertDateTime(ack.active_event_dungeons[i].finish_time);

            if (_dt[i] >= DateTime.Now)
            {
                strEventDungeonSeasonNo += _active_event_dungeons[i].season_no;
            }
        }

        fcBattleManager.Instance.m_strEventDungeonSeasonNo = strEventDungeonSeasonNo;

        fcBattleManager.Instance.m_strDarkRaidWinnerName = fcNetManager.ConvertString(ack.dark_raid_winner_name);
    }

    public override bool Update()
    {
        List<fcEventDungeonInfo> _temp_fcEventDungeonInfo = new List<fcEventDungeonInfo>();

        for (int i = 0; i < _DungeonCount; i++)
        {
            fcEventDungeonInfo _fcEventDungeonInfo = new fcEventDungeonInfo();

            _fcEventDungeonInfo.m_iSeasonNo = _active_event_dungeons[i].season_no;
            _fcEventDungeonInfo.m_iMapKey = _active_event_dungeons[i].planet_no;
            _fcEventDungeonInfo.m_FinishTime = _dt[i];

            if (_fcEventDungeonInfo.m_FinishTime < DateTime.Now)
                continue;

            fcEventDungeonInfo _EventDungeonInfo = fcGameEventManager.Instance.GetEventDungeonInfo(_active_event_dungeons[i].season_no, _active_event_dungeons[i].planet_no);
            if (_EventDungeonInfo == null)
            {
                _fcEventDungeonInfo.m_iCount = 0;
            }
            else
            {
                _fcEventDungeonInfo.m_iCount = _EventDungeonInfo.m_iCount;
            }

            _temp_fcEventDungeonInfo.Add(_fcEventDungeonInfo);
        }

        fcGameEventManager.Instance.m_EventDungeonInfoList.Clear();

        for (int i = 0; i < _temp_fcEventDungeonInfo.Count; i++)
        {
            fcGameEventManager.Instance.m_EventDungeonInfoList.Add(_temp_fcEventDungeonInfo[i]);
        }

        return false;

    }
}

public class fcGM_Net_NotifyCompleteEventDungeonCountAck : fcGameMessage
{
    public fcGM_Net_NotifyCompleteEventDungeonCountAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyCompleteEventDungeonCountAck");

        NotifyCompleteEventDungeonCountAck ack = new NotifyCompleteEventDungeonCountAck();
        ack.ByteToPacket(pData);

        int _list_count = ack.complete_event_dungeon_count_count;

        int i = 0;
        while (i < _list_count)
        {
            // Each count entry updates the first stored dungeon whose m_iMapKey equals its
            // planet_no; the season is not compared. Entries with no match are ignored.
            fcEventDungeonInfo _dungeon_info = fcGameEventManager.Instance.m_EventDungeonInfoList.Find(item => item.m_iMapKey == ack.complete_event_dungeon_counts[i].planet_no);
            if (_dungeon_info != null)
            {
                _dungeon_info.m_iCount = ack.complete_event_dungeon_counts[i].complete_count;
            }

            i++;
        }
    }

    /// <summary>
    /// All the work is done in SetData, so Update only returns false.
    /// </summary>
    public override bool Update()
    {

        return false;
    }
}

public class fcGM_Net_NotifyCompleteEventDungeonAck : fcGameMessage
{
    public fcGM_Net_NotifyCompleteEventDungeonAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyCompleteEventDungeonAck");

        NotifyCompleteEventDungeonAck ack = new NotifyCompleteEventDungeonAck();
        ack.ByteToPacket(pData);

        // Updates a single dungeon the same way, matched by planet number only. Nothing changes
        // when no stored dungeon has that map key.
        fcEventDungeonInfo _dungeon_info = fcGameEventManager.Instance.m_EventDungeonInfoList.Find(item => item.m_iMapKey == ack.complete_event_dungeon_count.planet_no);
        if (_dungeon_info != null)
        {
            _dungeon_info.m_iCount = ack.complete_event_dungeon_count.complete_count;
        }
    }

    public override bool Update()
    {

        return false;
    }
}
