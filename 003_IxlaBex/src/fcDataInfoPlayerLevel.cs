/*
 * Holds one row of a per-level table: five integer stats plus three present slots, each with a
 * type and a value. The constructor creates all three slots before Load runs, because Load writes
 * into the slots by index. Load reads the base columns, then each named column in turn, and
 * returns Fail at the first column the sheet cannot supply.
 */
using UnityEngine;

public class fcDataInfoPlayerLevel : fcDataInfoBase
{	
	public int	m_iExp			= 0;
	public int	m_iStamina		= 0;
	public int	m_iEnergy		= 0;
	public int	m_iItemSlot		= 0;
	public int	m_iMultiDeck	= 0;

	/// <summary>
	/// Present is a struct, so each slot lives inside the array itself. Load's writes to
	/// m_arrayPresent[i]._eType and ref m_arrayPresent[i]._iValue therefore change the stored
	/// element.
	/// </summary>
	public struct Present
	{
		public fcE_PRESENT_TYPE _eType;
		public int _iValue;

		public Present(fcE_PRESENT_TYPE eType, int iValue)
		{
			_eType = eType;
			_iValue = iValue;
		}
	}

	public Present[] m_arrayPresent = null;

	public fcDataInfoPlayerLevel()
	{
		// Three slots match the three PresentType/PresentValue column pairs. Slots that are not
		// reached keep Unknown and 0.
		m_arrayPresent = new Present[3];
		m_arrayPresent[0] = new Present(fcE_PRESENT_TYPE.Unknown, 0);
		m_arrayPresent[1] = new Present(fcE_PRESENT_TYPE.Unknown, 0);
		m_arrayPresent[2] = new Present(fcE_PRESENT_TYPE.Unknown, 0);
	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		// Each failed lookup returns at once, so fields read before it keep their new values and
		// the rest keep their defaults.
		if(!dataSheet.GetData("Exp", ref m_iExp))
			return fcE_DATA_LOAD_RESULT.Fail;
			
		if(!dataSheet.GetData("Stamina", ref m_iStamina))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Energy", ref m_iEnergy))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("ItemSlot", ref m_iItemSlot))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("MultiDeck", ref m_iMultiDeck))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strTemp = string.Empty;
		// One string buffer is reused for all three type columns. Each type is converted to the
		// enum right after it is read.
		if(!dataSheet.GetData("PresentType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_arrayPresent[0]._eType = fcDataType.GetPresentType(strTemp);

		if(!dataSheet.GetData("PresentType2", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_arrayPresent[1]._eType = fcDataType.GetPresentType(strTemp);

		if(!dataSheet.GetData("PresentType3", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_arrayPresent[2]._eType = fcDataType.GetPresentType(strTemp);

		if(!dataSheet.GetData("PresentValue", ref m_arrayPresent[0]._iValue))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PresentValue2", ref m_arrayPresent[1]._iValue))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PresentValue3", ref m_arrayPresent[2]._iValue))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
