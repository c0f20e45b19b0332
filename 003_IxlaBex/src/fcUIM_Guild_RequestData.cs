/*
 * Holds one guild join request: the applicant's account number, name and level, as given to the
 * constructor.
 */
using UnityEngine;

public class fcUIM_Guild_RequestData
{
    public ulong _ulAccountNo;
    public string _strName;
    public int _iLevel;

    public fcUIM_Guild_RequestData(ulong AccountNo, string Name, int Level)
    {
        _ulAccountNo = AccountNo;
        _strName = Name;
        _iLevel = Level;
    }
}
