/*
 * Component whose Awake and SetData are both empty; it keeps no state.
 */
using UnityEngine;

public class fcUIM_Guild_Member_DragItem : MonoBehaviour 
{
    void Awake()
    {

    }

    public void SetData(fcUIM_GuildMemberInfo info)
    {

    }
}
