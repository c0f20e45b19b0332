/*
 * Gates spending of gold, carat, energy and stamina against the amounts held on
 * fcPlayerInfo.Instance. Each Check method returns true when the cost is affordable. When it is
 * not, the method shows a localized message box and returns false: guests get an OK-only text, and
 * other players get an OK/Cancel box whose matching Confirm callback switches scene on OK. Callers
 * must treat false as a stop, because the Confirm callbacks run later, after the user answers, and
 * only change scene without retrying the spend.
 */
using UnityEngine;

public static class fcPaymentConfirm 
{
	
	/// <summary>
	/// Equal amounts pass: with 100 gold and a cost of 100, the test 100 &lt; 100 is false, so it
	/// returns true.
	/// </summary>
	public static bool CheckGold( int iGold )
	{
		 int iTotalGold = fcPlayerInfo.Instance.m_BaseData.m_iGold;
		
		if(iTotalGold < iGold)
		{
			if(fcPlayerInfo.Instance.m_iKakaoGuestLogin == 1)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotEnoughGold_Guest"), fcE_MESSAGEBOX_TYPE.OK, null);
				return false;
			}
			
			string strText = fcGameText.Instance.GetText("NotEnoughGold");
			// Gold and carat amounts go through ConvertNumberToString before filling the
			// placeholders, while energy and stamina use plain ToString.
			strText = strText.Replace("{CostGold}", fcGAME_TYPE.ConvertNumberToString(iGold));
			strText = strText.Replace("{HaveGold}", fcGAME_TYPE.ConvertNumberToString(iTotalGold));
			
			fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmGold);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Passed as the OK/Cancel callback; Cancel or any other result does nothing.
	/// </summary>
	public static void ConfirmGold( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcUIManager.Instance.ChangeScene(1, 3);
		}		
	}
	
	public static bool CheckCarat( int iCarat )
	{
		 int iTotalCarat = fcPlayerInfo.Instance.m_BaseData.p_iCarat;
		
		if(iTotalCarat < iCarat)
		{
			
			if(fcPlayerInfo.Instance.m_iKakaoGuestLogin == 1)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotEnoughCarat_Guest"), fcE_MESSAGEBOX_TYPE.OK, null);
				return false;
			}
			
			string strText = fcGameText.Instance.GetText("NotEnoughCarat");
			strText = strText.Replace("{CostCarat}", fcGAME_TYPE.ConvertNumberToString(iCarat));
			strText = strText.Replace("{HaveCarat}", fcGAME_TYPE.ConvertNumberToString(iTotalCarat));
			
			fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmCarat);
			return false;
		}
		
		return true;
	}
	
	public static void ConfirmCarat( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// When m_bLimitCash is set in the user config, a notice is shown instead of the scene
			// change.
			if(fcUserConfig.Instance.m_bLimitCash)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Shop_LimitCash"), fcE_MESSAGEBOX_TYPE.OK, null);				
			}
			else
				fcUIManager.Instance.ChangeScene(1, 2);
		}
	}

	/// <summary>
	/// Passing bCheck as false forces the failure path whatever the amounts. For example, with 50
	/// energy and a cost of 10 it still shows the message and returns false.
	/// </summary>
	public static bool CheckEnergy( int iEnergy, bool bCheck = true )
	{
		int iEnergyCount =  fcPlayerInfo.Instance.m_iEnergy;
		
		if(iEnergyCount < iEnergy || false == bCheck )
		{
			// The OK-only guest text is also used whenever fcUIManager.m_BattleUI is non-null, so
			// no scene change is offered then. Its key is built as NotEnoughEnergy_Guest.
			if(	fcPlayerInfo.Instance.m_iKakaoGuestLogin == 1
				||	null != fcUIManager.m_BattleUI )
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotEnoughEnergy" + "_Guest"), fcE_MESSAGEBOX_TYPE.OK, null);
				return false;
			}
			
						
			string strText = fcGameText.Instance.GetText("NotEnoughEnergy");
			strText = strText.Replace("{CostEnergy}", iEnergy.ToString());
			strText = strText.Replace("{HaveEnergy}", iEnergyCount.ToString());

			fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmEnergy);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Energy and stamina shortages both lead to the same target, ChangeScene(1, 4).
	/// </summary>
	public static void ConfirmEnergy( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcUIManager.Instance.ChangeScene(1, 4);
		}		
	}	

	/// <summary>
	/// Mirrors CheckEnergy against m_iStamina, including the bCheck override and the battle-UI rule
	/// for the guest message.
	/// </summary>
	public static bool CheckStamina( int iStamina, bool bCheck = true )
	{
		int iStaminaCount =  fcPlayerInfo.Instance.m_iStamina;
		
		if(iStaminaCount < iStamina || false == bCheck )
		{
			if(	fcPlayerInfo.Instance.m_iKakaoGuestLogin == 1
				||	null != fcUIManager.m_BattleUI )
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotEnoughStamina" + "_Guest"), fcE_MESSAGEBOX_TYPE.OK, null);
				return false;
			}

			string strText = fcGameText.Instance.GetText("NotEnoughStamina");
			strText = strText.Replace("{CostStamina}", iStamina.ToString());
			strText = strText.Replace("{HaveStamina}", iStaminaCount.ToString());

			fcUIManager.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmStamina);
			return false;
		}
		
		return true;
	}
	
	public static void ConfirmStamina( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcUIManager.Instance.ChangeScene(1, 4);
		}		
	}	
}
