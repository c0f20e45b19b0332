/// <summary>
/// Holds a level's attack, defense and HP values; Load runs the base load first, then reads the
/// Attack, Defense and HP float columns in that order and returns Fail at the first column GetData
/// cannot read.
/// </summary>
public class fcDataInfoLevelStat : fcDataInfoBase {
	public float m_fAttack;
	public float m_fDefense;
	public float m_fHP;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet) {
		var rc = base.Load(dataSheet);
		if (rc != fcE_DATA_LOAD_RESULT.Ok) return rc;

		if (dataSheet.GetData("Attack", ref this.m_fAttack) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Defense", ref this.m_fDefense) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("HP", ref this.m_fHP) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
