/// <summary>
/// Holds guild details received as separate values. fcGuildInfo.SetGuildInfo copies them into
/// fields for any guild. When the number matches the guild manager's current guild, it also
/// advances the notice state on the manager's own fcGuildInfo, updates the manager's raid planet
/// and sets its raid cool-time. fcRequestGuildInfo keeps a smaller set through a setter that only
/// copies values.
/// </summary>
public class fcGuildInfo {
	public string _strNotice;
	public ulong _ulNo = 0;
	public string _strName;
	public int _iLevel;
	public int _iMemberCount;
	public string _strMasterName;
	public string _strIntroduction;
	public byte _byJoinType;	
	public bool _myGuild = false;

	public int m_iJoinLimitLevel = 0;
	public int m_iPoint = 0;
	public int m_iRanking = 0;
    // 공지에 대해서 //1:show, 2:none (must show), 3:done
    public int m_iShowNotice = 0;

	public fcGuildInfo() {
	}

	public void SetGuildInfo(string strNotice, ulong No, string Name, int Level, int MemberCount, string MasterName, string Introduction, byte JoinType, bool myGuild, int iJoinLimitLevel, int Point, int Ranking, int planetGrade, int Planet_index, long raid_expire_sec) {
		if (No == fcSingleton<fcGuildManager>.Instance._ulGuildNo) {
			if(!string.IsNullOrEmpty(strNotice)) {
                // The state read and written here belongs to the manager's _cGuildInfo, not to
                // this object. At 0, only this object's flag becomes 1. At 2, the notice goes to
                // guild chat and the manager's state becomes 3, so it is posted once. Values 1 and
                // 3 change nothing.
                if (fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice == 0) {
					m_iShowNotice = 1;
				}
				else if (fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice == 2) {
					string strChat = fcSingleton<fcGameText>.Instance.GetText("Guild_Notice");
					strChat = strChat.Replace("{msg}", strNotice);
					fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strChat, string.Empty,  fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
					fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice = 3;
				} 
			}

            // If both values are zero, the manager keeps its previous raid planet.
            if (planetGrade != 0 || Planet_index != 0) {
                fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(Planet_index, (fcE_MISSION_GRADE_TYPE)planetGrade);
            }

                // This runs on every call for the player's own guild. For example, 600 sets the
                // end ten minutes from now, and 0 sets it to the current time.
                fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime = System.DateTime.Now.AddSeconds(raid_expire_sec);//cool time이라서 +를 사용한다
        }

		// The planet and raid arguments are not stored on this object.
		_strNotice = strNotice;
		_ulNo = No;
		_strName = Name;
		_iLevel = Level;
		_iMemberCount = MemberCount;
		_strMasterName = MasterName;
		_strIntroduction = Introduction;
		_byJoinType = JoinType;
		_myGuild = myGuild;
		m_iJoinLimitLevel = iJoinLimitLevel;
		m_iPoint = Point;
		m_iRanking = Ranking;
	}
}

public class fcRequestGuildInfo {
	public string _strNotice;
	public ulong _ulNo = 0;
	public string _strName;
	public int _iLevel;
	public int _iMemberCount;
	public string _strMasterName;
	public string _strIntroduction;
	public byte _byJoinType;	
    public int _iPoint = 0;

    public fcRequestGuildInfo() {
    }

    public void SetGuildInfo(string strNotice, ulong No, string Name, int Level, int MemberCount, string MasterName, string Introduction, byte JoinType, int Point) {
		_strNotice = strNotice;
		_ulNo = No;
		_strName = Name;
		_iLevel = Level;
		_iMemberCount = MemberCount;
		_strMasterName = MasterName;
		_strIntroduction = Introduction;
		_byJoinType = JoinType;
        _iPoint = Point;
	}
}
