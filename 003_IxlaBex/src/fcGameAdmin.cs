/*
 * Handles chat lines that start with '@' as admin commands. The text is split on spaces into a
 * command name and arguments, and the name is matched against AdminCommandReq.fcE_ADMIN_COMMAND.
 * The parsed numbers are then either sent directly through fcNetManager's admin packet handler or
 * queued as a fcGM_SendAdminOrder message in fcGameMessageManager. The speed command is handled
 * locally by toggling m_bShowSpeedButton. ProcessAdmin returns false for every '@' line, whether
 * or not it named a command, and true for ordinary chat.
 */
using UnityEngine;

using IxlaBex;

public class fcGameAdmin : fcSingleton<fcGameAdmin>
{
    #region constant
    const int BUTTON_COUNT = 4;
    const int BUTTON_WIDTH = 80;
    const int BUTTON_HEIGHT = 40;
    const int BUTTON_HEIGHT_SPAN = 10;
    #endregion

    #region GUI
    public bool m_bShowSpeedButton = false;

    public bool ProcessAdmin(string strChat)
    {
        if (strChat.Length > 0 && strChat[0] == '@')
        {
            AdminCommandReq.fcE_ADMIN_COMMAND adminCommand = AdminCommandReq.fcE_ADMIN_COMMAND.NONE;
            string strCommand = string.Empty;
            int iIndex = 0;
            int iAmount = 0;
            int iNum = 0;
            string strIndex = string.Empty;
            string strAmount = string.Empty;
            string strName = string.Empty;

            // @commnad 숫자
            // @commnad 숫자 숫자
            strChat = strChat.Replace("@", string.Empty);

            char[] blank = { ' ' };
            // Splitting on a single space keeps empty tokens, so a double space shifts later
            // arguments by one slot. Token 0 is the command, token 1 the index and token 2 the
            // amount. strName rejoins tokens 1 onward with single spaces for hero name lookups.
            string[] chats = strChat.Split(blank);
            for (int i = 0; i < chats.Length; ++i)
            {
                switch (i)
                {
                    case 0: strCommand = chats[0];
                        break;
                    case 1: strIndex = chats[1];
                            strName = strIndex;
                        break;
                    case 2: strAmount = chats[2];
                            strName = strName + " " + strAmount;
                        break;
                    default: strName = strName + " " + chats[i];
                        break;
                }
            }

            for (int i = 0; i < (int)AdminCommandReq.fcE_ADMIN_COMMAND.MAX; i++)
            {
                AdminCommandReq.fcE_ADMIN_COMMAND command = (AdminCommandReq.fcE_ADMIN_COMMAND)i;
                // NONE is skipped, so the text "NONE" never selects a command. Names must match
                // the enum exactly, including case.
                if (command != AdminCommandReq.fcE_ADMIN_COMMAND.NONE && strCommand == command.ToString())
                {
                    adminCommand = command;

                    // index || amount
                    if (command == AdminCommandReq.fcE_ADMIN_COMMAND.hero)
                    {
                        // A leading count is read only when two arguments exist. Example: "@hero 3
                        // Knight" gives iNum 3, and every "3 " in the name is then removed before
                        // the lookup. "@hero Knight" leaves iNum 0 and looks up "Knight" as it is.
                        if (strIndex.Length > 0 && strAmount.Length > 0)
                        {
                            try
                            {
                                iNum = System.Convert.ToInt32(strIndex);
                            }
                            catch
                            {
                                iNum = 0;
                            }                            
                        }
        
                        if (strName.Length > 0)
                        {
                            string strHeroName = strName;
                            
                            if (iNum > 0)
                                strHeroName = strHeroName.Replace(strIndex + " ", string.Empty);

                            iIndex = fcSingleton<fcDataManager>.Instance.GetDataInfoCharacterKey(strHeroName);
                        }

                        // When no hero has that name, the argument after the count, or the only
                        // argument, is read as a numeric key. Example: "@hero 2 1001" gives count
                        // 2 and key 1001.
                        if (iIndex == 0)
                        {
                            // Text that is not a number leaves the index at 0.
                            if (iNum > 0)
                                int.TryParse(strAmount, out iIndex);
                            else
                                int.TryParse(strIndex, out iIndex);
                        }
                        
                    }
                    else if (command == AdminCommandReq.fcE_ADMIN_COMMAND.item)
                    {
                        // Item takes an optional count and then a key. "@item 5 2001" gives count
                        // 5 and key 2001, while "@item 2001" gives key 2001 with count 0.
                        if (strIndex.Length > 0 && strAmount.Length > 0)
                            int.TryParse(strIndex, out iNum);

                        if (strAmount.Length > 0)
                            int.TryParse(strAmount, out iIndex);
                        else
                            int.TryParse(strIndex, out iIndex);
                    }
                    else
                    {
                        if (strIndex.Length > 0)
                            int.TryParse(strIndex, out iIndex);
                        if (strAmount.Length > 0)
                            int.TryParse(strAmount, out iAmount);
                    }
                    
                    break;
                }                
            }

            if (adminCommand != AdminCommandReq.fcE_ADMIN_COMMAND.NONE)
            {
                if (adminCommand == AdminCommandReq.fcE_ADMIN_COMMAND.speed)
                {
                    m_bShowSpeedButton = !m_bShowSpeedButton;
                }
                else
                {
                    // Only hero and item with a count above 1 go through the message queue, with
                    // the count capped at BUTTON_HEIGHT_SPAN (10). A count of 0 or 1 falls through
                    // to the direct packet, whose iAmount is still 0 for those two commands.
                    if (iNum > 1 &&
                        (adminCommand == AdminCommandReq.fcE_ADMIN_COMMAND.hero ||
                        adminCommand == AdminCommandReq.fcE_ADMIN_COMMAND.item))
                    {
                        if (iNum > BUTTON_HEIGHT_SPAN)
                            iNum = BUTTON_HEIGHT_SPAN;
                        
                        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_SendAdminOrder(adminCommand, iIndex, 0, iNum));                        
                        
                    }
                    else 
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Admin.Packet_AdminReq(adminCommand, iIndex, iAmount);
                }
            }            

            return false;
        }

        return true;
    }
    #endregion
}
