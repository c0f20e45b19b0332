using UnityEngine;

/// <summary>
/// Base of every data sheet row. Load reads the row's key and service; rows of another service
/// than Global or the running one are skipped, and fcDataManager lets a service row replace the
/// Global row of the same key.
/// </summary>
public class fcDataInfoBase
{
	public int					m_iKey			= 0;
	public string				m_strName		= string.Empty;
	public fcE_SERVICE_TYPE		m_eServiceType	= fcE_SERVICE_TYPE.GLOBAL;

	public string p_strDataName
	{
		get { return m_strName; }
	}

	public virtual fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		// Key가 없으면 실패
		if(!dataSheet.GetData<int>("Key", ref m_iKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strService = string.Empty;
		if(!dataSheet.GetData<string>("Service", ref strService))
			return fcE_DATA_LOAD_RESULT.Fail;

		m_eServiceType = fcDataType.GetServiceType(strService);

		// 다른 서비스의 데이터는 건너뛴다.
		if(m_eServiceType != fcE_SERVICE_TYPE.GLOBAL && m_eServiceType != fcGameServiceInfo.SERVICE_TYPE)
			return fcE_DATA_LOAD_RESULT.Skip;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public virtual bool DoAfterLoad()
	{
		return true;
	}

	public void PrintError(string strError)
	{
		fcDebug.LogError("[" + GetType().Name + "] key(" + m_iKey.ToString() + ") " + strError, "None");
	}
}
