/*
 * Holds one guild member row as plain public fields. The constructor copies its arguments and also
 * derives _dtTime from the last login value through fcGlobalObject.ConvertDateTime.
 */
using UnityEngine;

public class fcUIM_Guild_GuildMemberData
{
    public ulong _ulAccountNo;
    public string _strName;
    public int _iLevel;
    public int _iGrade;
    public string _strMessage;
    public bool _bOnline;
    public ulong _ulLastLoginTime;

    public int _Number;
    public System.DateTime _dtTime;
    public ulong m_GuildNo;
    public int m_iPoint;

    public fcUIM_Guild_GuildMemberData(ulong AccountNo, string Name, int Level,int Grade,string Message,bool Online,ulong LastLoginTime,int Number,ulong GuildNo,int Point)
    {
        _ulAccountNo = AccountNo;
        _strName = Name;
        _iLevel = Level;
        _iGrade = Grade;
        _strMessage = Message;
        _bOnline = Online;
        _ulLastLoginTime = LastLoginTime;
        _Number = Number;
        // The unchecked ulong-to-long cast keeps the bits, so values above long.MaxValue arrive
        // negative.
        _dtTime = fcGlobalObject.ConvertDateTime((long)_ulLastLoginTime);
        m_GuildNo = GuildNo;
        m_iPoint = Point;
    }
}
