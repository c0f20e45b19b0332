/*
 * Holds an empty Guild Member component with no-op Awake and Event_Click, plus
 * fcUIM_GuildMemberInfo, a plain field bag nothing here reads.
 */
using UnityEngine;

//================================================================
//Guild Member 정보.
public class fcUIM_Guild_Member : MonoBehaviour {

    void Awake()
    {
    }

    void Event_Click(string strObjectName)
    {

    }
}

public class fcUIM_GuildMemberInfo
{
    public ulong _ulNo;
    public string _strName;
    public int _iLevel;
    public int _iGrade;
    public string _strBuddyMessage;
    public bool _bIsOnline;
    public ulong _ulLastLoginDate;
}
