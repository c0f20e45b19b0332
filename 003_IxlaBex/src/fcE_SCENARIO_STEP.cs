/// <summary>
/// Scenario (cut scene dialogue) numbers of the prologue battle, in the order they are played;
/// passed as the stage of fcUIB_Battle_Scenario.CollectScenario, whose stages count from 1.
/// </summary>
public enum fcE_SCENARIO_STEP
{
	START_LERITORIA_CREATE_COIN = 1,
	SECTOR1_END,
	UNKNOWN_APPEAR,
	LPLAYER_TEAM_APPEAR,
	START_DAMIEN_HOPE_GUNS,
	START_SITUATION_OR_END_DIALOGUE,
	START_LAL_ISAND_ALONSO_GLORY,
	UNKNOWN_KILLING,
	DAMIEN_ENDING_DIALOGUE,
}
