/// <summary>
/// Exposes one shared fcBattleManager, created when the class initializes, through Instance.
/// </summary>
public class fcBattleManager : fcBattleManagerBase
{
	public static fcBattleManager Instance {
		get {
			return s_Instance;
		}
	}	
	
	private static readonly fcBattleManager s_Instance = new fcBattleManager();
}
