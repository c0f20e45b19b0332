/*
 * Contract for local notifications scheduled by a delay in seconds and an index, and removed by an
 * array of indexes.
 */
using UnityEngine;

public interface fcNotificationBase
{
    void Init();
    void AddNotification(int iTimeSecond, string strContent, int iIndex);
    void RemoveNotification(int[] iIndexs);
}
