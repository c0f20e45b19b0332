/*
 * Opens a text-input dialog for naming a new guild and, once the name passes validation, sends the
 * create request. InitInputUI fills the prompt's {MaxName} and {Gold} placeholders and registers
 * CreateGuild and CreateGuildCance as the dialog's confirm and cancel callbacks. CreateGuild
 * validates through CheckGuildName and closes the dialog only after sending.
 */
using UnityEngine;

public class fcUIM_Guild_Create : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
    }

    void Event_Click(string strObjectName)
    {
    }

    public void InitInputUI()
    {
        int iMaxGuildCharNum = fcSingleton<fcGameManager>.Instance.p_MaxGuildNameSize;

        string strMaxName = fcSingleton<fcGameText>.Instance.GetText("Guild_Create_Info");
        strMaxName = strMaxName.Replace("{MaxName}", iMaxGuildCharNum.ToString());
        strMaxName = strMaxName.Replace("{Gold}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iCreateGuildGold.ToString());

        fcSingleton<fcUIManager>.Instance.ShowInputUI(strMaxName,CreateGuild,string.Empty,CreateGuildCance,
                                                      fcSingleton<fcGameManager>.Instance.p_MaxGuildNameSize);
    }

    void CreateGuild(string strName)
    {
        // Validation reads the dialog's own input field, while the request sends strName; on
        // failure the dialog stays open so the name can be edited.
        if (!CheckGuildName(fcUIManager.m_InputUI.p_Input))
        {
            return;
        }

        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_CreateGuildReq(strName);

        fcSingleton<fcUIManager>.Instance.CloseInputUI();
    }

    /// <summary>
    /// Checks run in the order empty, too long, filtered word, unsupported characters. The first
    /// three failures show a message box here, the last returns false without one, and true comes
    /// back only when all four pass.
    /// </summary>
    public bool CheckGuildName(UIInput input)
    {
        if (input.text.Length < 1)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
            fcSingleton<fcGameText>.Instance.GetText("Guild_Create_Name_Limit"), fcE_MESSAGEBOX_TYPE.OK);
            
            return false;
        }
        else if (input.text.Length > fcSingleton<fcGameManager>.Instance.p_MaxGuildNameSize)
        {
            string strMessage = fcSingleton<fcGameText>.Instance.GetText("Guild_Create_Name_Limit_Over");
            strMessage = strMessage.Replace("{n}", fcSingleton<fcGameManager>.Instance.p_MaxGuildNameSize.ToString());

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }
        else if(fcSingleton<fcGameText>.Instance.IsFilterName(input.text))
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                fcSingleton<fcGameText>.Instance.GetText("Guild_Create_Wrong_Name"), fcE_MESSAGEBOX_TYPE.OK);

            return false;
        }
        else if (!fcSingleton<fcGameText>.Instance.CheckSupportCharacter(input))
        {
            return false;
        }

        return true;
    }

    void CreateGuildCance(string strName)
    {
        fcSingleton<fcUIManager>.Instance.CloseInputUI();
    }
}
