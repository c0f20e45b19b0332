/*
 * Switches between guild and normal chat when a line starts with '/' followed by a known keyword.
 * g, G or the localized Guild_Chat_Change_Keyward text set fcGuildManager's m_bGuildChat to true,
 * and n, N or the localized Normal_Chat_Change_Keyward text set it to false. The slash and keyword
 * are then cut from the line, which is passed by reference.
 */
using System;

public static class fcGameChatOrder
{
    public static bool ProcessChatOrder(ref string strChat)
    {
        if (strChat.Length > 0 && strChat[0] == '/')
        {
            string strOrder = string.Empty;
            string strMessage = strChat.Replace("/", string.Empty);
            string[] aChat = strMessage.Split(' ');
            for (int i = 0; i < aChat.Length; ++i)
            {
                if (i != 0)
                    continue;
                else
                    strOrder = aChat[0];
            }

            if (strOrder == "g")
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = true;
                // Example: "/g hello" becomes " hello" with its leading space kept. An unknown
                // order leaves the line untouched, and the method returns true in every case.
                strChat = strChat.Replace("/g", string.Empty);
            }
            else if (strOrder == "G")
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = true;
                strChat = strChat.Replace("/G", string.Empty);
            }
            else if (strOrder == fcGameText.Instance.GetText("Guild_Chat_Change_Keyward"))
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = true;
                strChat = strChat.Replace("/" + fcGameText.Instance.GetText("Guild_Chat_Change_Keyward"), string.Empty);
            }
            else if (strOrder == "n")
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = false;
                strChat = strChat.Replace("/n", string.Empty);
            }
            else if (strOrder == "N")
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = false;
                strChat = strChat.Replace("/N", string.Empty);
            }
            else if (strOrder == fcGameText.Instance.GetText("Normal_Chat_Change_Keyward"))
            {
                fcSingleton<fcGuildManager>.Instance.m_bGuildChat = false;
                strChat = strChat.Replace("/" + fcGameText.Instance.GetText("Normal_Chat_Change_Keyward"), string.Empty);
            }
        }

        return true;
    }
}
