/// <summary>
/// Nickname length limits; the maximum depends on the service (fcGameManager.p_MaxNickNameSize).
/// </summary>
public enum fcE_NICKNAME_SIZE
{
	MIN_SIZE = 2,
}
