/*
 * Shows the old and new reader hero side by side, each with a deck icon and a description of its
 * leader buff. Awake finds both halves by child name, sets their header labels and scales the
 * description fonts. SetOldReader and SetNewReader fill one half each.
 */
using UnityEngine;

public class fcUIM_Hero_ReaderSettingPanel : MonoBehaviour
{
    fcUIM_Hero_DeckInfo_New _scOldIcon;
    UILabel _scOldDesc;

    fcUIM_Hero_DeckInfo_New _scNewIcon;
    UILabel _scNewDesc;

    void Awake()
    {
        GameObject goOld    = fcUIManager.Instance.FindChild(this.gameObject, "OldReader");
        fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo_New>(goOld, "DeckInfo", ref _scOldIcon, false);
        fcUIManager.Instance.FindComponent<UILabel>(goOld, "Description", ref _scOldDesc, false);
        fcUIManager.Instance.SetUILabel(goOld, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Reader_Old"));

        GameObject goNew    = fcUIManager.Instance.FindChild(this.gameObject, "NewReader");
        fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo_New>(goNew, "DeckInfo", ref _scNewIcon, false);
        fcUIManager.Instance.FindComponent<UILabel>(goNew, "Description", ref _scNewDesc, false);
        fcUIManager.Instance.SetUILabel(goNew, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Reader_New"));

        // Both descriptions get the same font scale setting, applied to their current scale.
        _scOldDesc.transform.localScale     = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_READER, _scOldDesc.transform.localScale);
        _scNewDesc.transform.localScale     = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_READER, _scNewDesc.transform.localScale);
    }

    public void SetShow(bool bShow)
    {
        fcUIManager.Instance.SetActive(this.gameObject, bShow);
    }

    /// <summary>
    /// Null is passed on to the icon's SetData as it is, and the description is cleared.
    /// </summary>
    public void SetOldReader(fcCharacterObject co)
    {
        _scOldIcon.SetData(co);

        if (co != null)
        {
            _scOldDesc.text = co.GetLeaderBuffString();
        }
        else
        {
            _scOldDesc.text = string.Empty;
        }
    }

    public void SetNewReader(fcCharacterObject co)
    {        
        _scNewIcon.SetData(co);

        if (co != null)
        {
            _scNewDesc.text = co.GetLeaderBuffString();
        }
        else
        {
            _scNewDesc.text = string.Empty;
        }
    }
}
