/*
 * Keeps one record per notification kind (a deadline in ticks, a key and an enabled flag), saves
 * the records in NotificationInfo.dat, and schedules Android local notifications from them. Init
 * builds the platform wrapper, sizes the record array from the enum, loads the saved file and
 * cancels every ID it may have scheduled before. Game code supplies deadlines through the setters
 * and the hero revive calls. SetNotificationList then turns each future deadline into a delay in
 * seconds, clears expired ones and saves the array. Every public member returns early until Init
 * has created the wrapper.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class fcNotificationManager : fcSingleton<fcNotificationManager>
{
    /// <summary>
    /// The enum order fixes three things: the array index, the record order in the save file, and
    /// the notification ID (index + 100). HERO is 0, and SERVER1 through SERVER6 are 7 to 12, so
    /// there are 13 records. Reordering the members would misread saved files. The server entries
    /// must stay contiguous because code offsets from SERVER1.
    /// </summary>
    private enum fcE_Notification_ID
    {
        HERO,                           // 英雄復活
        STAMINA,                        // 體力恢復
        ENERGY,                         // 能量恢復
		WORLDBOSS,						// 世界王
        FREECARAT,                      // 免費鑽石
        EXPEDITION_ARRIVE,              // 遠征到達目的地
        EXPEDITION_COOLEND,             // 遠征冷卻結束
        FREE_NOVICE_SUMMONHERO_SERVER1, // 伺服器選角免費十抽
        FREE_NOVICE_SUMMONHERO_SERVER2,
        FREE_NOVICE_SUMMONHERO_SERVER3,
        FREE_NOVICE_SUMMONHERO_SERVER4,
        FREE_NOVICE_SUMMONHERO_SERVER5,
        FREE_NOVICE_SUMMONHERO_SERVER6,
    }

    /// <summary>
    /// m_dbCheckValue holds a DateTime tick count stored as a double, and zero means no pending
    /// deadline. Only HERO uses m_iCheckKey, where it holds a hero uid.
    /// </summary>
    class fcNotificationAddInfo
    {
        public UInt64 m_iCheckKey;
        public double m_dbCheckValue;
        /// <summary>
        /// Defaults to enabled. It is overwritten from user config only when _bReadContfig is set.
        /// </summary>
        public bool m_bActive = true;

        public fcNotificationAddInfo()
        {
        }

        /// <summary>
        /// Leaves m_bActive alone, so the user's on/off choice survives when a timer expires or is
        /// cleared.
        /// </summary>
        public void Reset()
        {
            m_iCheckKey = 0;
            m_dbCheckValue = 0;
        }
    }

    /// <summary>
    /// Pairs a hero uid with its revive completion time in ticks.
    /// </summary>
    class fcHeroReviveInfo
    {
        public UInt64 m_iUid;
        public double m_dbCompleteTime;
        public fcHeroReviveInfo(UInt64 iUid, double dbCompleteTime)
        {
            m_iUid = iUid;
            m_dbCompleteTime = dbCompleteTime;
        }
    }

    private fcNotificationBase _Notification;
    private fcNotificationAddInfo[] _arrayNotificationAddInfo;
    private int _iNotificationAddCount;
    /// <summary>
    /// When true, stamina and energy deadlines are recomputed from live player data. When false,
    /// the deadline that was saved earlier is reused.
    /// </summary>
    bool _bNetworkSetStamina;
    /// <summary>
    /// Keyed by uid, so each hero has at most one pending revive time.
    /// </summary>
    private Dictionary<UInt64, fcHeroReviveInfo> _mapHeroReviveInfo = new Dictionary<ulong, fcHeroReviveInfo>();
    /// <summary>
    /// When true, each scheduling method copies the matching user config alarm flag into m_bActive
    /// before it decides to schedule.
    /// </summary>
    private bool _bReadContfig = false;
	//-------------------------------------------------------
    public bool p_bSetStamina { set { _bNetworkSetStamina = value; } }
    public bool p_bReadContfig { set { _bReadContfig = value; } }
    /// <summary>
    /// These setters only store a deadline in ticks, because it is compared with
    /// DateTime.Now.Ticks. Nothing is scheduled until SetNotificationList runs.
    /// </summary>
    public double p_dbWorldBossTime
    {
        set
        {
            if (_Notification == null)
                return;
            _arrayNotificationAddInfo[(int)fcE_Notification_ID.WORLDBOSS].m_dbCheckValue = value;
        }
    }
    public double p_dbFreeCaratTime
    {
        set
        {
            if (_Notification == null)
                return;
            _arrayNotificationAddInfo[(int)fcE_Notification_ID.FREECARAT].m_dbCheckValue = value;
        }
    }
    public double p_dbExpeditionArriveTime
    {
        set
        {
            if (_Notification == null)
                return;
            _arrayNotificationAddInfo[(int)fcE_Notification_ID.EXPEDITION_ARRIVE].m_dbCheckValue = value;
        }
    }
    public double p_dbExpeditionCoolEndTime
    {
        set
        {
            if (_Notification == null)
                return;
            _arrayNotificationAddInfo[(int)fcE_Notification_ID.EXPEDITION_COOLEND].m_dbCheckValue = value;
        }
    }
    /// <summary>
    /// Looks up the player's current server in the server list and writes the deadline to slot
    /// SERVER1 plus that position. For example, a server third in the list (i = 2) writes index 9,
    /// which is SERVER3. The loop does not stop at the first match, so duplicate names write
    /// several slots.
    /// </summary>
    public double p_dbFreeNoviceSummonHeroTime
    {
        set
        {
            if (_Notification == null)
                return;
            if (fcSingleton<fcResourceManager>.Instance.p_listServerInfo.Count == 0)
                return;

            // 使用SFS回傳的數值
            for (int i = 0; i < fcSingleton<fcResourceManager>.Instance.p_listServerInfo.Count; i++)
            {
                if (fcSingleton<fcResourceManager>.Instance.p_listServerInfo[i].m_strServerName ==
                    fcSingleton<fcPlayerInfo>.Instance.m_strServerName)
                {
                    // Servers past the sixth give an index of 13 or more and are ignored.
                    if (i + (int)fcE_Notification_ID.FREE_NOVICE_SUMMONHERO_SERVER1 < _arrayNotificationAddInfo.Length)
                    {
                        _arrayNotificationAddInfo[i + (int)fcE_Notification_ID.FREE_NOVICE_SUMMONHERO_SERVER1].m_dbCheckValue = value;
                    }
                }
            }
        }
    }

    //-------------------------------------------------------
    public void Init()
    {
        // Runs once: later calls find the wrapper already set and do nothing. The records are
        // loaded before the cancel, so stale alarms from the last run are dropped but their
        // deadlines remain and can be rescheduled.
        if (_Notification == null)
        {
            _Notification = new fcNotificationAndroid();

            if (_Notification == null)
                return;

			_Notification.Init();

            // 13 here, which is one slot per enum member.
            _iNotificationAddCount = Enum.GetValues(typeof(fcE_Notification_ID)).Length;
            _arrayNotificationAddInfo = new fcNotificationAddInfo[_iNotificationAddCount];
            for (int i = 0; i < _iNotificationAddCount; i++)
            {
                _arrayNotificationAddInfo[i] = new fcNotificationAddInfo();
            }

            _LoadNotificationInfo();

            RemoveNotification();
        }
    }

    /// <summary>
    /// Cancels IDs 100 up to 100 + count - 1 (100 to 112). This covers every ID the scheduling
    /// methods use.
    /// </summary>
    public void RemoveNotification()
    {
        if (_Notification == null)
            return;

        int[] iRemoveIndex = new int[_iNotificationAddCount];
        for (int i = 0; i < _iNotificationAddCount; i++)
        {
            iRemoveIndex[i] = 100 + i;
        }
        _Notification.RemoveNotification(iRemoveIndex);
    }

    /// <summary>
    /// Replacing an existing entry means the newest completion time for a uid wins. Loading the
    /// save file also calls this for the HERO record.
    /// </summary>
    public void AddHeroReviveInfo(UInt64 iUid, double dbCompleteTime)
    {
        if (_Notification == null)
            return;

        if (_mapHeroReviveInfo.ContainsKey(iUid))
            _mapHeroReviveInfo.Remove(iUid);

        _mapHeroReviveInfo.Add(iUid, new fcHeroReviveInfo(iUid, dbCompleteTime));
    }

    /// <summary>
    /// Does nothing when the uid is absent.
    /// </summary>
    public void RemoveHeroReviveInfo(UInt64 iUid)
    {
        if (_Notification == null)
            return;

        if (_mapHeroReviveInfo.ContainsKey(iUid))
            _mapHeroReviveInfo.Remove(iUid);
    }

    /// <summary>
    /// Each kind is rescheduled from its record, and the array is then written to disk. This lets
    /// deadlines, including those just cleared as expired, survive a restart.
    /// </summary>
    public void SetNotificationList()
    {
        if (_Notification == null)
            return;

        _SetStaminaNotification();
        _SetEnergyNotification();
		_SetWorldBossNotification();
        _SetExpeditionArriveNotification();
        _SetExpeditionCoolEndNotification();
        _SetFreeCaratNotification();
        _SetNotificationFreeNoviceSummonHero();
        _SaveNotificationInfo();
    }

    /// <summary>
    /// Disables every record in memory and deletes the save file. It does not clear deadlines or
    /// cancel alarms already scheduled. Later scheduling stays off unless _bReadContfig restores
    /// the flags from config.
    /// </summary>
    public void ResetNotification()
    {
        if (_Notification == null)
            return;

        foreach (fcNotificationAddInfo info in _arrayNotificationAddInfo)
        {
            info.m_bActive = false;
        }
        string dataPath = Application.persistentDataPath + "/NotificationInfo.dat";
        if (File.Exists(dataPath))
            File.Delete(dataPath);
    }

    /// <summary>
    /// Removes expired revives, then schedules a single notification for the latest completion time
    /// (sorted ascending, last element), so it fires once every hero has revived. For example, a
    /// completion 5 s ahead gives 50,000,001 ticks after the +1, so TotalSeconds is about
    /// 5.0000001, which casts to 5.
    /// </summary>
    private void _SetHeroReviveNotification()
    {
        if (_Notification == null)
            return;

        // Expired uids are collected first because a Dictionary cannot be changed while foreach
        // walks it.
        List<UInt64> listRemoveHeroReviveInfo = new List<ulong>();
        List<fcHeroReviveInfo> listHeroReviveInfo = new List<fcHeroReviveInfo>();
        // Ticks of local time, in 100 ns units. Every deadline in this class uses the same unit.
        double dbNow = DateTime.Now.Ticks;
        foreach (KeyValuePair<UInt64, fcHeroReviveInfo> pair in _mapHeroReviveInfo)
        {
            fcHeroReviveInfo info = pair.Value;
            if (dbNow > info.m_dbCompleteTime)
            {
                listRemoveHeroReviveInfo.Add(pair.Key);
            }
            else
            {
                listHeroReviveInfo.Add(info);
            }
        }

        foreach (UInt64 iUid in listRemoveHeroReviveInfo)
        {
            _mapHeroReviveInfo.Remove(iUid);
        }

        fcNotificationAddInfo heroInfo = _arrayNotificationAddInfo[(int)fcE_Notification_ID.HERO];
        // Cleared before rebuilding, so the record stays zero when no revive is pending.
        heroInfo.Reset();

        if (_bReadContfig)
            heroInfo.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmRevive;

        if (listHeroReviveInfo.Count > 0)
        {
            listHeroReviveInfo.Sort(delegate(fcHeroReviveInfo p1, fcHeroReviveInfo p2)
            {
                return p1.m_dbCompleteTime.CompareTo(p2.m_dbCompleteTime);
            }
            );

            fcHeroReviveInfo latestReviveInfo = listHeroReviveInfo[listHeroReviveInfo.Count - 1];
            double dbDiff = latestReviveInfo.m_dbCompleteTime - dbNow + 1;
            TimeSpan timeSpan = new TimeSpan((long)dbDiff);

            // The latest uid and time are kept in the record so that saving and loading can
            // restore them into the map.
            heroInfo.m_iCheckKey = latestReviveInfo.m_iUid;
            heroInfo.m_dbCheckValue = latestReviveInfo.m_dbCompleteTime;
            if (heroInfo.m_bActive)
            {
                _Notification.AddNotification((int)timeSpan.TotalSeconds, fcSingleton<fcResourceManager>.Instance.GetText("Notification_Revive"),
                    (int)fcE_Notification_ID.HERO + 100);
            }
        }
    }

    /// <summary>
    /// Has two paths. Offline, it reuses the stored deadline. With network data, it derives the
    /// delay from current and maximum stamina and the per-point recovery time.
    /// </summary>
    private void _SetStaminaNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.STAMINA];

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina;

        if (!_bNetworkSetStamina)
        {
            // Zero means nothing is pending. The refreshed flag is still saved by
            // SetNotificationList.
            if (info.m_dbCheckValue == 0)
                return;

            // A deadline that has passed is cleared, so it is saved as zero and skipped next time.
            if (DateTime.Now.Ticks >= info.m_dbCheckValue)
            {
                info.Reset();
            }
            else if (info.m_bActive)
            {
                double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
                TimeSpan timeSpan = new TimeSpan((long)dbDiff);
                _Notification.AddNotification(
                    (int)timeSpan.TotalSeconds, fcSingleton<fcResourceManager>.Instance.GetText("Notification_Stamina"),
                    (int)fcE_Notification_ID.STAMINA + 100);
            }
        }
        else
        {
            // Full stamina needs no reminder.
            if (fcSingleton<fcPlayerInfo>.Instance.m_iStamina >= fcSingleton<fcPlayerInfo>.Instance.m_iMaxStamina)
            {
                info.Reset();
                return;
            }

            TimeSpan timeSpan = fcSingleton<fcPlayerInfo>.Instance.m_dtStaminaTime - DateTime.Now;
            // The delay is (max - cur) * T - (T - secondsToNextPoint). For example, max 100, cur
            // 97, T 300 and next point in 120 s give 900 - 180 = 720 s, which is 120 s plus 2 *
            // 300 s.
            int cosTime = (fcSingleton<fcPlayerInfo>.Instance.m_iMaxStamina - fcSingleton<fcPlayerInfo>.Instance.m_iStamina) *
                fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStaminaTime -
                (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStaminaTime - (int)timeSpan.TotalSeconds);
            DateTime setTime = DateTime.Now.AddSeconds(cosTime);
            // The deadline is stored so the offline path can reschedule it on a later run.
            info.m_dbCheckValue = setTime.Ticks;
            if (info.m_bActive)
            {
                _Notification.AddNotification(cosTime,
                    fcSingleton<fcResourceManager>.Instance.GetText("Notification_Stamina"), (int)fcE_Notification_ID.STAMINA + 100);
            }
        }
    }

    /// <summary>
    /// Mirrors stamina but uses the energy fields and energy recovery time. It reads the same
    /// m_bAlarmStamina flag, so one setting governs both.
    /// </summary>
    private void _SetEnergyNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.ENERGY];

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina;

        if (!_bNetworkSetStamina)
        {
            if (info.m_dbCheckValue == 0)
                return;

            if (DateTime.Now.Ticks >= info.m_dbCheckValue)
            {
                info.Reset();
            }
            else if (info.m_bActive)
            {
                double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
                TimeSpan timeSpan = new TimeSpan((long)dbDiff);
                _Notification.AddNotification(
                    (int)timeSpan.TotalSeconds, fcSingleton<fcResourceManager>.Instance.GetText("Notification_Energy"),
                    (int)fcE_Notification_ID.ENERGY + 100);
            }
        }
        else
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_iEnergy >= fcSingleton<fcPlayerInfo>.Instance.m_iMaxEnergy)
            {
                info.Reset();
                return;
            }

            TimeSpan timeSpan = fcSingleton<fcPlayerInfo>.Instance.m_dtEnergyTime - DateTime.Now;
            int cosTime = (fcSingleton<fcPlayerInfo>.Instance.m_iMaxEnergy - fcSingleton<fcPlayerInfo>.Instance.m_iEnergy) *
                fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnergyTime -
                (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnergyTime - (int)timeSpan.TotalSeconds);
            DateTime setTime = DateTime.Now.AddSeconds(cosTime);
            info.m_dbCheckValue = setTime.Ticks;
            if (info.m_bActive)
            {
                _Notification.AddNotification(cosTime,
                    fcSingleton<fcResourceManager>.Instance.GetText("Notification_Energy"), (int)fcE_Notification_ID.ENERGY + 100);
            }
        }
    }

    /// <summary>
    /// This pattern is shared by world boss, free carat and both expedition timers. A zero deadline
    /// is skipped before the config is read. A past deadline is cleared. Otherwise the remaining
    /// time is truncated to whole seconds, so 90.7 s becomes 90.
    /// </summary>
    private void _SetWorldBossNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.WORLDBOSS];
        if (info.m_dbCheckValue == 0)
            return;

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmWorldboss;

        if (info.m_dbCheckValue <= DateTime.Now.Ticks)
        {
            info.Reset();
            return;
        }

        if (info.m_bActive)
        {
            double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
            TimeSpan timeSpan = new TimeSpan((long)dbDiff);
            _Notification.AddNotification((int)timeSpan.TotalSeconds,
                fcSingleton<fcResourceManager>.Instance.GetText("Notification_WorldBoss"), (int)fcE_Notification_ID.WORLDBOSS + 100);
        }
    }

    /// <summary>
    /// Same pattern, driven by p_dbFreeCaratTime and the m_bAlarmFreeCarat flag.
    /// </summary>
    private void _SetFreeCaratNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.FREECARAT];
        if (info.m_dbCheckValue == 0)
            return;

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeCarat;

        if (info.m_dbCheckValue <= DateTime.Now.Ticks)
        {
            info.Reset();
            return;
        }

        if (info.m_bActive)
        {
            double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
            TimeSpan timeSpan = new TimeSpan((long)dbDiff);
            _Notification.AddNotification((int)timeSpan.TotalSeconds,
                fcSingleton<fcResourceManager>.Instance.GetText("Notification_FreeCarat"), (int)fcE_Notification_ID.FREECARAT + 100);
        }
    }

    /// <summary>
    /// Same pattern for expedition arrival. It shares the m_bAlarmExpedition flag with the cooldown
    /// timer.
    /// </summary>
    private void _SetExpeditionArriveNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.EXPEDITION_ARRIVE];
        if (info.m_dbCheckValue == 0)
            return;

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition;

        if (info.m_dbCheckValue <= DateTime.Now.Ticks)
        {
            info.Reset();
            return;
        }

        if (info.m_bActive)
        {
            double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
            TimeSpan timeSpan = new TimeSpan((long)dbDiff);
            _Notification.AddNotification((int)timeSpan.TotalSeconds,
                fcSingleton<fcResourceManager>.Instance.GetText("Notification_Expedition_Arrive"), (int)fcE_Notification_ID.EXPEDITION_ARRIVE + 100);
        }
    }

    /// <summary>
    /// Same pattern for the expedition cooldown. It uses the same m_bAlarmExpedition flag as
    /// arrival.
    /// </summary>
    private void _SetExpeditionCoolEndNotification()
    {
        if (_Notification == null)
            return;

        fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)fcE_Notification_ID.EXPEDITION_COOLEND];
        if (info.m_dbCheckValue == 0)
            return;

        if (_bReadContfig)
            info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition;

        if (info.m_dbCheckValue <= DateTime.Now.Ticks)
        {
            info.Reset();
            return;
        }

        if (info.m_bActive)
        {
            double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
            TimeSpan timeSpan = new TimeSpan((long)dbDiff);
            _Notification.AddNotification((int)timeSpan.TotalSeconds,
                fcSingleton<fcResourceManager>.Instance.GetText("Notification_Expedition_CoolEnd"), (int)fcE_Notification_ID.EXPEDITION_COOLEND + 100);
        }
    }

    /// <summary>
    /// Walks the six server slots in order. Each slot's server name is taken from the server list
    /// at the same offset and replaces {Server} in the text. It stays empty when the list is
    /// shorter.
    /// </summary>
    private void _SetNotificationFreeNoviceSummonHero()
    {
        if (_Notification == null)
            return;

        for (fcE_Notification_ID id = fcE_Notification_ID.FREE_NOVICE_SUMMONHERO_SERVER1; id <= fcE_Notification_ID.FREE_NOVICE_SUMMONHERO_SERVER6; id++)
        {
            fcNotificationAddInfo info = _arrayNotificationAddInfo[(int)id];
            if (info.m_dbCheckValue == 0)
                continue;

            if (_bReadContfig)
                info.m_bActive = fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeNoviceSummonHero;

            if (info.m_dbCheckValue <= DateTime.Now.Ticks)
            {
                info.Reset();
            }
            else if (info.m_bActive)
            {
                int iNum = (int)id - (int)fcE_Notification_ID.FREE_NOVICE_SUMMONHERO_SERVER1;
                string strServerName = string.Empty;
                if (fcSingleton<fcResourceManager>.Instance.p_listServerInfo.Count > iNum)
                {
                    strServerName = fcSingleton<fcResourceManager>.Instance.p_listServerInfo[iNum].m_strServerName;
                }

                double dbDiff = info.m_dbCheckValue - DateTime.Now.Ticks;
                TimeSpan timeSpan = new TimeSpan((long)dbDiff);
                // HERO + 100 + id equals 100 + the enum index, so SERVER1 becomes 107. That falls
                // inside the range RemoveNotification cancels.
                _Notification.AddNotification((int)timeSpan.TotalSeconds,
                    fcSingleton<fcResourceManager>.Instance.GetText("Notification_FreeNoviceSummonHero").Replace("{Server}", strServerName), 
                    (int)fcE_Notification_ID.HERO + 100 + (int)id);
            }
        }
    }

    /// <summary>
    /// Writes 17 bytes per record in enum order: an 8-byte key, an 8-byte double deadline and a
    /// 1-byte flag. That makes 221 bytes for 13 records. FileMode.Create replaces any existing
    /// file.
    /// </summary>
    private void _SaveNotificationInfo()
    {
        if (_Notification == null)
            return;

        string dataPath = Application.persistentDataPath + "/NotificationInfo.dat";

        using (Stream stream = new FileStream(dataPath, FileMode.Create))
        {
            using (BinaryWriter bw = new BinaryWriter(stream))
            {
                foreach (fcNotificationAddInfo info in _arrayNotificationAddInfo)
                {
                    bw.Write(info.m_iCheckKey);
                    bw.Write(info.m_dbCheckValue);
                    bw.Write(info.m_bActive);
                }

                bw.Close();
                stream.Close();
            }
        }
    }

    /// <summary>
    /// Reads records in the same order and layout as the save. It stops early at end of file, so
    /// any records left over keep their defaults. A read failure, such as a record cut short,
    /// deletes the file and leaves the records read so far in place.
    /// </summary>
    private void _LoadNotificationInfo()
    {
        if (_Notification == null)
            return;

        string dataPath = Application.persistentDataPath + "/NotificationInfo.dat";
        if (!File.Exists(dataPath))
            return;

        try
        {
            using (Stream stream = new FileStream(dataPath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(stream))
                {
                    int iNum = 0;
                    foreach (fcNotificationAddInfo info in _arrayNotificationAddInfo)
                    {
                        info.m_iCheckKey = br.ReadUInt64();
                        info.m_dbCheckValue = br.ReadDouble();
                        info.m_bActive = br.ReadBoolean();

                        switch ((fcE_Notification_ID)iNum)
                        {
                            case fcE_Notification_ID.HERO:
                                // A HERO record with a zero key and time also lands in the map as
                                // uid 0. _SetHeroReviveNotification drops it later as expired.
                                AddHeroReviveInfo(info.m_iCheckKey, info.m_dbCheckValue);
                                break;
                        }

                        iNum++;
                        if (br.BaseStream.Position >= br.BaseStream.Length)
                            break;
                    }

                    br.Close();
                    stream.Close();
                }
            }
        }
        catch
        {
            File.Delete(dataPath);
        }
    }
}
