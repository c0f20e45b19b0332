/*
 * Shows one row of the dark dungeon shop. Awake caches the child widgets, hides the sold-out mark
 * and works out a depth one above the icon sprite. SetData turns a reward's attach type and value
 * into a name, a description, a grade badge, and either an atlas sprite or a created texture. For
 * hero rewards it keeps the character data for the info button. A click on a row that is not sold
 * out checks the player's coins. With too few coins it shows a failure box; otherwise it shows an
 * OK/Cancel prompt, and OK sends a buy request with the row's sequence number.
 */
using UnityEngine;

public class fcUIM_DarkDungeon_Reward_DragItem : MonoBehaviour 
{
    /// <summary>
    /// Name of the child used as the hero info button; Event_Click compares against it to recognise
    /// that button.
    /// </summary>
    const string STR_HERO_INFO_BTN = "HeroInfoIcon";

    /// <summary>
    /// Identifies the row. The panel searches by it to mark a sale sold out, and
    /// MessageBoxHandle_Buy sends it in the buy request.
    /// </summary>
    int _iSeqNo = 0;
    public int p_iSeqNo { get { return _iSeqNo; } }

    int _iPrice = 0;

    bool _bSoldOut = false;
    UILabel     _lbName;
    UISprite    _spGrade;
    UISprite    _scRewardIcon;
    GameObject _goRewardDummyIcon = null;
    GameObject _goRewardInstIcon = null;
    GameObject _goHeroInfoBtn = null;

    UILabel     _lbDesc;
    UILabel     _lbPrice;
    GameObject  _goSoldOut = null;

    /// <summary>
    /// Depth given to a created icon texture so it draws above IconSprite. For example, if the
    /// sprite's depth is 5, the texture gets 6.
    /// </summary>
    int _iBGDepth = 0;

    /// <summary>
    /// Set only for HeroKey rewards; it decides whether the info button shows and what the preview
    /// opens.
    /// </summary>
    fcDataInfoCharacter _dataInfoCharacter = null;

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "ItemNameLabel", ref _lbName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "GradeIcon", ref _spGrade);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "IconSprite", ref _scRewardIcon);

        _goRewardDummyIcon = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "IconPosition");
        // AddCompoent gives back the child object that becomes the hero info button.
        _goHeroInfoBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, STR_HERO_INFO_BTN, true);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "DescLabel", ref _lbDesc);
        _lbDesc.text = string.Empty;
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "PriceLabel", ref _lbPrice);

        _goSoldOut = fcSingleton<fcUIManager>.Instance.FindRealChild(this.gameObject, "SoldOut");
        _goSoldOut.SetActive(false);

        _iBGDepth = fcUIManager.GetSpriteDepth(this.gameObject, _scRewardIcon.name) + 1;
    }

    public void SetData(IxlaBex.DarkDungeonShopReward data)
    {
        // Rows can be filled again, so the previous created texture is destroyed first to stop
        // icons from stacking.
        if (null != _goRewardInstIcon)
        {
            Destroy(_goRewardInstIcon);
            _goRewardInstIcon = null;
        }

        _iSeqNo = data.seq_no;
        _iPrice = data.price;

        _lbPrice.text = fcGAME_TYPE.ConvertNumberToString(_iPrice);

        // Sets the sold-out flag and mark before the content, using the reward's is_sold_out.
        UpdateUI_SoldOut(data.is_sold_out);

        fcE_PRESENT_TYPE presentType = (fcE_PRESENT_TYPE)data.attach_type;
        int presentValue = data.attach_value;

        string strName = string.Empty;
        string strDesc = string.Empty;
        // Count marks "no grade"; if it is still Count after the switch, the grade badge is
        // hidden.
        fcE_GRADE_TYPE eGradeType = fcE_GRADE_TYPE.Count;
        // HeroKey and ItemKey set this to false, because a created texture takes the place of the
        // sprite icon.
        bool isShowIcon = true;

        _dataInfoCharacter = null;
        string name_Atlas = string.Empty;
        string icon_Atlas = string.Empty;

        switch (presentType)
        {
            case fcE_PRESENT_TYPE.Unknown:
                break;

            case fcE_PRESENT_TYPE.HeroKey:
                // For HeroKey, attach_value is the key into the character data.
                _dataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(presentValue, fcE_DATAINFO_TYPE.Character);
                eGradeType = _dataInfoCharacter.m_eGradeType;
                isShowIcon = false;
                strName = _dataInfoCharacter.m_strName;
                // The description is Grade_Desc2 with {grade} replaced by the grade text, then a
                // new line and the class name.
                strDesc = fcSingleton<fcGameText>.Instance.GetText("Grade_Desc2").Replace("{grade}", fcGAME_TYPE.GetGradeString(eGradeType, false)) + "\n" + fcGAME_TYPE.GetClassTypeString(_dataInfoCharacter.m_eClassType);
                _goRewardInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goRewardDummyIcon, _dataInfoCharacter.m_strIconName + ".png", true);
                break;

            case fcE_PRESENT_TYPE.ItemKey:
                fcDataInfoItem dataInfoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(presentValue, fcE_DATAINFO_TYPE.Item);
                eGradeType = dataInfoItem.m_eGradeType;
                isShowIcon = false;
                strName = dataInfoItem.m_strName;
                strDesc = dataInfoItem.GetToolTip();
                _goRewardInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goRewardDummyIcon, dataInfoItem.m_strIconName + ".png", true);
                fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(dataInfoItem.m_eGradeType, _goRewardInstIcon);
                break;

            case fcE_PRESENT_TYPE.HeroGrade:
                // Grade rewards use attach_value itself as the grade, and the name becomes the
                // grade text, a space, then the present-type text.
                eGradeType = (fcE_GRADE_TYPE)data.attach_value;
                strName = fcGAME_TYPE.GetGradeString(eGradeType, false) + " " + fcGAME_TYPE.GetPresentTypeString(presentType);
                strDesc = fcSingleton<fcGameText>.Instance.GetText("Grade_Desc2").Replace("{grade}", fcGAME_TYPE.GetGradeString(eGradeType, false));
                break;

            case fcE_PRESENT_TYPE.ItemGrade:
                eGradeType = (fcE_GRADE_TYPE)data.attach_value;
                strName = fcGAME_TYPE.GetGradeString(eGradeType, false) + " " + fcGAME_TYPE.GetPresentTypeString(presentType);
                strDesc = fcSingleton<fcGameText>.Instance.GetText("Grade_Desc2").Replace("{grade}", fcGAME_TYPE.GetGradeString(eGradeType, false));
                break;

            case fcE_PRESENT_TYPE.RewardHero:
            case fcE_PRESENT_TYPE.RandomBox:
                strName = fcGAME_TYPE.GetPresentTypeString(presentType);
                break;

            case fcE_PRESENT_TYPE.PT_StrongPromotionStone:
                name_Atlas = "HeroAtlas";
                icon_Atlas = "UI_Advancement";
                // Stone rewards are named "type x count"; for example, a value of 3 gives the type
                // text, then " x ", then 3 as formatted by ConvertNumberToString.
                strName = fcGAME_TYPE.GetPresentTypeString(presentType) + " x " + fcGAME_TYPE.ConvertNumberToString(presentValue);
                strDesc = fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialDarkShopDesc_1");
                break;

            case fcE_PRESENT_TYPE.PT_UnKnownPromotionStone:
                name_Atlas = "HeroAtlas";
                icon_Atlas = "UI_RandomAdvancement";
                strName = fcGAME_TYPE.GetPresentTypeString(presentType) + " x " + fcGAME_TYPE.ConvertNumberToString(presentValue);
                strDesc = fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialDarkShopDesc_2");
                break;

            case fcE_PRESENT_TYPE.PT_TranscendentalersStone:
                name_Atlas = "HeroAtlas";
                icon_Atlas = "UI_Enhancement";
                strName = fcGAME_TYPE.GetPresentTypeString(presentType) + " x " + fcGAME_TYPE.ConvertNumberToString(presentValue);
                strDesc = fcSingleton<fcGameText>.Instance.GetText("HeroPromotionMaterialDarkShopDesc_3");
                break;

            default:                
                // Other types show the count first, then the type text.
                strName = fcGAME_TYPE.ConvertNumberToString(presentValue) + " " + fcGAME_TYPE.GetPresentTypeString(presentType);
                break;
        }

        _scRewardIcon.gameObject.SetActive(isShowIcon);            

        // Only the three stone cases set both atlas names. They load HeroAtlas and pick a named
        // sprite; all other cases keep the current atlas and use GetPresentIconName.
        if (name_Atlas != string.Empty && icon_Atlas != string.Empty)
        {
            GameObject prefab_Atlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab(name_Atlas);
            _scRewardIcon.atlas = prefab_Atlas.GetComponent<UIAtlas>();
            _scRewardIcon.spriteName = icon_Atlas;
        }
        else
        {
            _scRewardIcon.spriteName = fcGAME_TYPE.GetPresentIconName(presentType);
        }
   
        _lbName.text = strName;            
        _lbDesc.text = strDesc;

        // Any value below Count is a real grade and shows its badge sprite.
        if (eGradeType < fcE_GRADE_TYPE.Count)
        {
            _spGrade.gameObject.SetActive(true);
            _spGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(eGradeType);
        }
        else
        {
            _spGrade.gameObject.SetActive(false);
        }

        // activeInHierarchy is also false if the row itself is inactive. When it is false, the
        // name widens by half the badge width (for example, a badge 40 wide adds 20) and moves to
        // x = 0.
        if (_spGrade.gameObject.activeInHierarchy == false)
        {
            _lbName.width += _spGrade.width / 2;
            _lbName.gameObject.transform.localPosition = new Vector3(0, _lbName.transform.localPosition.y, _lbName.transform.localPosition.z);
        }

        // A created texture gets the depth saved in Awake, is sized to the IconPosition
        // placeholder, and its scale is reset to 1.
        if (null != _goRewardDummyIcon && null != _goRewardInstIcon)
        {            
            _goRewardInstIcon.GetComponent<UITexture>().depth = _iBGDepth;

            fcUIManager.SetWidgetSize(_goRewardDummyIcon, _goRewardInstIcon);

            _goRewardInstIcon.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // The info button shows only when hero data was loaded, which happens only for HeroKey.
        _goHeroInfoBtn.SetActive(!(null == _dataInfoCharacter));
    }

    public void UpdateUI_SoldOut(bool soldOut)
    {
        _bSoldOut = soldOut;

        _goSoldOut.gameObject.SetActive(soldOut);
    }

    void OnClick()
    {
        if (_bSoldOut)
            return;

        // Compares coins with the price; with a price of 500 and 300 coins, the failure box shows,
        // with {Name} and {Price} taken from the labels.
        if (fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint < _iPrice)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Reward_Buy_Failed").Replace("{Name}", _lbName.text).Replace("{Price}", _lbPrice.text), fcE_MESSAGEBOX_TYPE.OK, null);
            return;
        }

        // Sends nothing yet; the OK/Cancel prompt calls MessageBoxHandle_Buy with the player's
        // choice.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Reward_Buy").Replace("{Name}", _lbName.text).Replace("{Price}", _lbPrice.text), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_Buy);
    }

    void Event_Click(string strName)
    {
        if (strName == STR_HERO_INFO_BTN && _dataInfoCharacter != null)
        {
            // Opens the collection preview for the hero this row sells.
            fcUIManager.m_Collection.p_scPreview.SetData(_dataInfoCharacter);
        }
    }

    void MessageBoxHandle_Buy(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Any answer other than OK does nothing. Even after OK, the row changes only when
        // UpdateUI_SoldOut is called.
        if (eType != fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            return;

        fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.BuyDarkDungeonShopRewardReq(_iSeqNo);
    }
}
