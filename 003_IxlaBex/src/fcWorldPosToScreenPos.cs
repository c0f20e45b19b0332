/*
 * Maps a point through the first camera's viewport into the second camera's world space, with z
 * set to 0.
 */
using UnityEngine;

public static class fcWorldPosToScreenPos 
{
    public static Vector3 GetWP2SP(Camera WC, Camera UIC, Vector3 targetPos)
    {
        Vector3 pos = WC.WorldToViewportPoint(targetPos);
        pos = UIC.ViewportToWorldPoint(pos);
        pos.z = 0;

        return pos;
    }

}
