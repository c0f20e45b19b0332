/*
 * Declares a data class with no fields and a drag item component whose SetData accepts it.
 */
using UnityEngine;

public class fcUIM_GuildSearchInfo
{
    public fcUIM_GuildSearchInfo()
    {
    }
}

public class fcUIM_Guild_Search_DragItem : MonoBehaviour
{
    void Awake()
    {
    }
    public void SetData(fcUIM_GuildSearchInfo info)
    {

    }
}
