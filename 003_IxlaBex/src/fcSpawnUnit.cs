/// <summary>
/// Scene component that stores a team number and a position index, both -1 until assigned.
/// </summary>
public class fcSpawnUnit : UnityEngine.MonoBehaviour
{
    public int          m_iTeam = -1;
    public int          m_iPositionIndex = -1;
}
