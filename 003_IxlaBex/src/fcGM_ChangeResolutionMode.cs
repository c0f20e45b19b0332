/// <summary>
/// Adjusts stage-object alpha fading after a resolution mode change, but only while scene index 4
/// is loaded. A vertical mode always turns fading off. Otherwise fading is on unless the active
/// battle manager has battle status Move. The tutorial manager decides which battle manager is
/// active: the tutorial one or the regular one. Update always returns false.
/// </summary>
public class fcGM_ChangeResolutionMode : fcGameMessage
{
	private bool _bVertical;

	public fcGM_ChangeResolutionMode(bool bVertical)
	{
		this._bVertical = bVertical;
	}

	public override bool Update()
	{
		if (UnityEngine.Application.loadedLevel == 4)
		{
			if (this._bVertical)
			{
				fcSingleton<fcStageManager>.Instance.SetStageObjectAlphaFade(false);
			}
			else
			{
				fcBattleManagerBase selectedBattleManager;
				if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
				{
					selectedBattleManager = fcTutorialBattleManager.Instance;
				}
				else
				{
					selectedBattleManager = fcBattleManager.Instance;
				}
				fcBattleManagerBase battleManager = selectedBattleManager;
				if (battleManager.p_eBattleStatus == fcE_BATTLE_STATUS.Move)
				{
					fcSingleton<fcStageManager>.Instance.SetStageObjectAlphaFade(false);
				}
				else
				{
					fcSingleton<fcStageManager>.Instance.SetStageObjectAlphaFade(true);
				}
			}
		}
		return false;
	}
}
