/*
 * Handles the server's answer to opening a mail present. SetData copies the result code and the
 * player's updated values. On result 0, Update finds the present in the mail UI by its number,
 * reports the gain according to the present type, writes the server values into the player info
 * singleton, and removes the present from the list. Result codes 6 to 11 each show their own
 * message, and every other nonzero code shows a generic failure message. The amount shown comes
 * from the locally listed present, while the stored values come from the packet.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_Packet_OpenPresentAck : fcGameMessage
{
    byte _result;
    /// <summary>
    /// Update assigns these result fields directly to the player's values rather than adding them,
    /// so they act as new totals.
    /// </summary>
    int _iResult_Carat_reward;
    int _iResult_Carat_purchase;
    int _iResult_Honor;
    int _iResult_Gold;
    /// <summary>
    /// The present number from the packet, used to find and then delete the matching entry in the
    /// mail UI.
    /// </summary>
    ulong _iDelete_no;
    int _iResult_Stamina;
    int _iResult_Energy;
    int _iHeroKey;
    int _iItemKey;
    /// <summary>
    /// One material value serves every material present type; the present type decides in Update
    /// which m_iMaterial slot receives it.
    /// </summary>
    int _result_material_value;
    int _result_item_piece_value;

    public fcGM_Net_Packet_OpenPresentAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_OpenPresentAck ", "None");
        OpenPresentAck packet = new OpenPresentAck();
        packet.ByteToPacket(pData);
        _result = packet.result;
        _iResult_Carat_reward = packet.result_carat_reward;
        _iResult_Carat_purchase = packet.result_carat_purchase;
        _iResult_Honor = packet.result_honor;
        // result_gold and result_item_piece_value are converted with explicit casts, unlike the
        // other copied fields.
        _iResult_Gold = (int)packet.result_gold;
        _iHeroKey = packet.hero_key;
        _iDelete_no = packet.present_no;
        _iItemKey = packet.item_key;
        _iResult_Stamina = packet.result_stamina;
        _iResult_Energy = packet.result_energy;
        _result_material_value = packet.result_material_value;
        _result_item_piece_value = (int)packet.result_item_piece_value;
    }

    public override bool Update()
    {
        if (_result == 0)
        {
            // If the present is no longer listed, Update returns before any message, state change
            // or delete.
            fcUIM_Mail_GiftDragItemInfo giftinfo = fcUIManager.m_MailUI.GetGiftItemInfo(_iDelete_no);
            if (giftinfo == null)
            {
                return false;
            }
            // Switches on the type stored with the locally listed present, not on anything carried
            // in this packet.
            switch (giftinfo.p_info.m_eType)
            {
                case fcE_PRESENT_TYPE.Honor:
                    string strUseMsg = fcSingleton<fcGameText>.Instance.GetText("Honor_Obtain");
                    // {Value} uses the present's own amount, so a present of 50 honor shows 50
                    // while the stored honor becomes the server's value.
                    strUseMsg = strUseMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
                    // 유저정보 갱신
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strUseMsg, fcE_MESSAGEBOX_TYPE.OK);
                    // The info bar receives the new honor together with the unchanged max honor.
                    fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor = _iResult_Honor;
                    fcUIManager.m_InfoUI.SetHonor(_iResult_Honor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
                    break;
                case fcE_PRESENT_TYPE.Gold:
                    // 유저 정보 업데이트
                    string strUseMsgGold = fcSingleton<fcGameText>.Instance.GetText("Gold_Obtain");
                    strUseMsgGold = strUseMsgGold.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
                    // 유저정보 갱신
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strUseMsgGold, fcE_MESSAGEBOX_TYPE.OK);
                    fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _iResult_Gold;
                    fcUIManager.m_InfoUI.SetGold(_iResult_Gold);
                    break;
                // Three carat present types share one message; both the reward and the purchase
                // carat balances are overwritten from the packet before SetCarat is called.
                case fcE_PRESENT_TYPE.Carat:
                case fcE_PRESENT_TYPE.CaratReward:
				case fcE_PRESENT_TYPE.PT_CaratPresent:
                    // 유저 정보 업데이트
                    string strUseMsg2 = fcSingleton<fcGameText>.Instance.GetText("Carat_Obtain");
                    strUseMsg2 = strUseMsg2.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
                    // 유저정보 갱신
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strUseMsg2, fcE_MESSAGEBOX_TYPE.OK);
                    fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResult_Carat_reward;
                    fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResult_Carat_purchase;
                    fcUIManager.m_InfoUI.SetCarat();
                    break;
                case fcE_PRESENT_TYPE.Stamina:
                    // 유저 정보 업데이트
                    string strUseMsgStamina = fcSingleton<fcGameText>.Instance.GetText("Stamina_Obtain");
                    strUseMsgStamina = strUseMsgStamina.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
                    // 유저정보 갱신
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strUseMsgStamina, fcE_MESSAGEBOX_TYPE.OK);
                    // Stamina and energy are written to fields on the player info itself rather
                    // than to m_BaseData, and their info bar setters get 0 as the second argument.
                    fcSingleton<fcPlayerInfo>.Instance.m_iStamina = _iResult_Stamina;
                    fcUIManager.m_InfoUI.SetStamina(_iResult_Stamina, 0);
                    break;
                case fcE_PRESENT_TYPE.Energy:
                    // 유저 정보 업데이트
                    string strUseMsgEnergy = fcSingleton<fcGameText>.Instance.GetText("Energy_Obtain");
                    strUseMsgEnergy = strUseMsgEnergy.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
                    // 유저정보 갱신
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(strUseMsgEnergy, fcE_MESSAGEBOX_TYPE.OK);
                    fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = _iResult_Energy;
                    fcUIManager.m_InfoUI.SetEnergy(_iResult_Energy, 0);
                    break;
                // Every hero-giving present type shows a hero reward effect for the packet's hero
                // key; no message box is shown and no stored value changes here.
                case fcE_PRESENT_TYPE.HeroKey:
                case fcE_PRESENT_TYPE.HeroGrade:
                case fcE_PRESENT_TYPE.RewardHero:
                case fcE_PRESENT_TYPE.PT_CaratHeroKey:
                case fcE_PRESENT_TYPE.PT_CaratHeroListKey:
                case fcE_PRESENT_TYPE.MisisonHeroKey:
                case fcE_PRESENT_TYPE.PT_CollectionHeroKey:
                    fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, _iHeroKey);
                    break;
                // Item-giving types likewise show an item reward effect for the packet's item key.
                case fcE_PRESENT_TYPE.ItemKey:
                case fcE_PRESENT_TYPE.ItemGrade:
                case fcE_PRESENT_TYPE.MissionItemKey:
                    fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, _iItemKey);
                    break;
                // Shows a generic receive message and then requests a change to the hero scene,
                // passing 1 as the second argument.
                case fcE_PRESENT_TYPE.RandomBox:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_Gift_Receive"), fcE_MESSAGEBOX_TYPE.OK);
                    fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.HERO, 1);
                    break;
				// The material cases differ only in the text key for the material name and in
				// which m_iMaterial slot receives _result_material_value.
				case fcE_PRESENT_TYPE.HardniumDark:
					{
						// 메시지창
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("HardniumDark"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						// Only this slot is written; the other material slots keep their values.
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.HARDNIUM_DARK] = _result_material_value;
					}
					break;
				case fcE_PRESENT_TYPE.HardniumGreen:
					{
						// 메시지창
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("HardniumGreen"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.HARDNIUM_GREEN] = _result_material_value;
					}
					break;
				case fcE_PRESENT_TYPE.PT_StrongPromotionStone:
					{
						// 메시지창
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("StrongPromotionStone"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.STRONG] = _result_material_value;
					}
					break;
				case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone:
					{
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("UnknownPrmotionStone"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.UNKNOWN] = _result_material_value;
					}
					break;
				case fcE_PRESENT_TYPE.PT_TranscendentalersStone:
					{
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("TranscendStone"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.TRANSCEND] = _result_material_value;
					}
					break;
				case fcE_PRESENT_TYPE.PT_DarkCoin:
					{// 메시지창
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("Material_Obtain");
						strMsg = strMsg.Replace("{Material}", fcSingleton<fcGameText>.Instance.GetText("DarkCoin"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.DARK_COIN] = _result_material_value;
					}
					break;
				// Both legend piece types share one branch, and the legend slot of m_ItemPiece
				// gets the packet's piece value.
				case fcE_PRESENT_TYPE.MissionLegendItemPiece:
				case fcE_PRESENT_TYPE.PT_LegendItemPiece:
					{
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemPiece_Obtain");
						strMsg = strMsg.Replace("{ItemPiece}", fcSingleton<fcGameText>.Instance.GetText("RewardType_LegendItemPiece"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						// m_ItemPiece sits on the player info itself, unlike materials, which live
						// in m_BaseData.
						fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Legend] = _result_item_piece_value;
					}
					break;
				// The same pattern for unique pieces, writing the unique slot instead.
				case fcE_PRESENT_TYPE.MissionUniqueItemPiece:
				case fcE_PRESENT_TYPE.PT_UniqueItemPiece:
					{
						string strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemPiece_Obtain");
						strMsg = strMsg.Replace("{ItemPiece}", fcSingleton<fcGameText>.Instance.GetText("RewardType_UniqueItemPiece"));
						strMsg = strMsg.Replace("{Value}", giftinfo.p_info.m_iValue.ToString());
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Unique] = _result_item_piece_value;
					}
					break;
            }
            
            // Runs after every case, and also for present types with no case, so the present
            // leaves the list whenever the result is 0 and the lookup succeeded.
            fcUIManager.m_MailUI.DeleteItem(_iDelete_no, false);
        }
		else if (_result == 6)
		{
			// Codes 6 to 11 each map to a dedicated message key; for any nonzero result nothing is
			// deleted and no player value changes.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_HeroSlotMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (_result == 7)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_ItemSlotMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (_result == 8)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_LegendItemPieceMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (_result == 9)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_UniqueItemPieceMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (_result == 10)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_StaminaMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if (_result == 11)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_EnergyMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			// Every remaining code, including 1 to 5 and anything above 11, falls back to the
			// generic failure text.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
		}
        return false;
    }
}
