/// <summary>
/// Steps of the prologue battle tutorial, in the order they are played: each step moves on to
/// the next with m_iTutorialStep++, and Intro is the step 0 that SetRun starts from.
/// </summary>
public enum fcE_TUTORIAL_SCRIPT_STEP
{
	Intro,
	PrologueBattle_Ready,
	PrologueBattle_Start,
	PrologueBattle_1_StartSector,
	PrologueBattle_1_MonsterDie,
	PrologueBattle_2_StartSector,
	PrologueBattle_2_Player_Die,
	PrologueBattle_PlayerTeamCreate,
	PrologueBattle_Player_Appear,
	PrologueBattle_SpecialWeapon_Create,
	PrologueBattle_Color_Skill_gear,
	PrologueBattle_Color_Skill,
	PrologueBattle_Color_Appear,
	PrologueBattle_PlayerHeroDie,
	PrologueBattle_ControlSkill_Choice,
	PrologueBattle_ControlSkill_Button,
	PrologueBattle_ControlSkill_Voltix,
	PrologueBattle_ControlSkill_Appear,
	PrologueBattle_BossPhaseStart,
	PrologueBattle_BossPhaseEnd,
	PrologueBattle_DLG_GO_SOLO,
	PrologueBattle_End,
}
