/*
 * Holds eleven integer status values in a fixed array that Reset zeroes in place.
 */
using UnityEngine;

public class fcBattleStatus
{
    public int[] m_iStatus  = new int[11];

    public fcBattleStatus()
    {
    }

    public void Reset()
    {
        for (int i = 0; i < 11; i++)
        {
            m_iStatus[i]    = 0;
        }
    }
}
