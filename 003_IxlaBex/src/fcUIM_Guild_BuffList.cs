/*
 * Holds one guild buff's key and its remaining duration and cooldown, both as the seconds passed
 * in and as end times computed from the local clock at construction.
 */
using System;


public class fcUIM_Guild_BuffList 
{
    public int m_iBuffKey;

    public DateTime m_dtRemainTime;
    public DateTime m_dtRemainCoolTime;

    public float m_fRemainTime;
    public float m_fRemainCoolTime;
   

    public fcUIM_Guild_BuffList(int BuffKey, int RemainTime, int RemainCoolTime)
    {
        m_iBuffKey = BuffKey;

        m_fRemainTime = RemainTime;
        m_fRemainCoolTime = RemainCoolTime;        

        m_dtRemainTime = DateTime.Now.AddSeconds((float)RemainTime);
        m_dtRemainCoolTime = DateTime.Now.AddSeconds((float)RemainCoolTime);       
    }   
}
