/// <summary>
/// Holds a generic data row with two ints, a string and a float. Load runs the base load, then
/// reads Name, Int1, Int2, String1 and Float1 in that order. The first column that GetData cannot
/// read makes the load return Fail, and fields read before it keep their new values. m_strName is
/// not declared here, so it is inherited from fcDataInfoBase.
/// </summary>
public class fcDataInfoOtherData : fcDataInfoBase {
	public int m_iData1;
	public int m_iData2;
	public string m_strData1;
	public float m_fData1;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet) {
		var rc = base.Load(dataSheet);
		if (rc != fcE_DATA_LOAD_RESULT.Ok) return rc;

		if (dataSheet.GetData("Name", ref this.m_strName) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Int1", ref this.m_iData1) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Int2", ref this.m_iData2) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("String1", ref this.m_strData1) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("Float1", ref this.m_fData1) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
