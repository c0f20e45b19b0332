/*
 * Sends an admin command request. Each Update sends one request and lowers the count. It returns
 * true with a 0.5 second delay until the count reaches zero. A count of 0 or less still sends
 * once.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_SendAdminOrder : fcGameMessage
{
	private AdminCommandReq.fcE_ADMIN_COMMAND _eAdminType = AdminCommandReq.fcE_ADMIN_COMMAND.NONE;
	private int _iParam1;
	private int _iParam2;

	private int _iCount;
	
	public fcGM_SendAdminOrder(AdminCommandReq.fcE_ADMIN_COMMAND eAdminType, int iParam1, int iParam2, int iCount)
	{
		_eAdminType = eAdminType;
		_iParam1 = iParam1;
		_iParam2 = iParam2;
		_iCount = iCount;
		_fDelayTime = 0.1f;
	}

	public override bool Update()
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Admin.Packet_AdminReq(_eAdminType, _iParam1, _iParam2);
		_iCount--;
		if (_iCount <= 0)
			return false;

		_fDelayTime = 0.5f;
		return true;
	}
}
