/*
 * Plain data holder for a hero's resource name, position, name, level, grade and height. It has no
 * behaviour.
 */
using UnityEngine;


public class fcUIM_Main_HeroNameInfo
{
    public  string          m_strResName;               // 파일 로드할때 필요
    public  Vector3         m_vPos;
    public  string          m_strName;
    public  int             m_iLevel;
    public  fcE_GRADE_TYPE  m_eGrade;
    public  float           m_fHeight;
}
