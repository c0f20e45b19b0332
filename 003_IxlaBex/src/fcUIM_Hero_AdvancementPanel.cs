/*
 * Drives the hero advancement popup: the player picks a hero and one of three promotion materials,
 * and the panel keeps the description and required amount in step. The start button checks the
 * requirements, asks for confirmation, and then hands the hero, material and cost to the upgrade
 * show panel. The selected hero is stored here, and the chosen material is stored in
 * fcUIM_Hero_MaterialDeckInfo; the material slots read the hero back through p_coSelectHero. Once
 * a promotion is confirmed, _bStartPromotion blocks new hero selection, material changes, button
 * clicks and further confirmations until it is cleared through p_bStartPromotion.
 */
using UnityEngine;

public class fcUIM_Hero_AdvancementPanel : MonoBehaviour
{
    /// <summary>
    /// Parent object passed to ShowPopupUI, taken from this panel's transform parent in Awake.
    /// </summary>
    GameObject _goParent;

    private const string _strBackButton = "Btn_Back";
    private const string _strHelpButton = "Btn_Help";
    private const string _strStartPromotionButton = "BtnAdvancement";

    private const string _strDescription = "Description";

    private GameObject _goBtnStartPromotion;
    private UILabel _scLabelDescription;

    private fcUIM_Hero_DeckInfo _scHeroDeckInfo;
    private fcCharacterObject _coSelectedHero;
    private fcUIM_Hero_MaterialDeckInfo _scMaterialDeckInfo;
    private fcUIM_Hero_AdvancementMaterialListPanel _scAdvancementMaterialListPanel;

    /// <summary>
    /// Set to true only in _ConfirmPromotion within this class. SetSelectHero(fcCharacterObject),
    /// SetMaterial, Event_Click and _ConfirmPromotion return early while it is true.
    /// </summary>
    private bool _bStartPromotion = false;


    public fcCharacterObject p_coSelectHero { get { return _coSelectedHero; } }
    public bool p_bStartPromotion
    {
        get { return _bStartPromotion; }
        set { _bStartPromotion = value; }
    }

    /// <summary>
    /// Recomputed on every read from the material deck's current material, so it becomes Max as
    /// soon as the material is cleared.
    /// </summary>
    public fcE_HERO_PROMOTION_TYPE p_ePromotionType
    {
        get
        {
            return GetPromotionType( _scMaterialDeckInfo.p_eMaterialType );
        }
    }


    /// <summary>
    /// Adds click handlers for the back, help and start buttons, and attaches the material deck and
    /// material list components to the MaterialInfo and MaterialList children. If either child is
    /// missing, its field stays null.
    /// </summary>
    void Awake()
    {
        fcUIEventButtonClick.AddCompoent( this.gameObject, _strBackButton );
        fcUIEventButtonClick.AddCompoent( this.gameObject, _strHelpButton );

        _goBtnStartPromotion = fcUIEventButtonClick.AddCompoent( this.gameObject, _strStartPromotionButton );
        fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnStartPromotion, "Label", fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionBtn" ) );

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, _strDescription, ref _scLabelDescription );

        fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText( "HeroAdvancement" ) );

        fcSingleton<fcUIManager>.Instance.FindComponent< fcUIM_Hero_DeckInfo >( this.gameObject, "DeckInfo", ref _scHeroDeckInfo );

        GameObject materialInfo = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MaterialInfo" );
        if ( materialInfo != null )
        {
            _scMaterialDeckInfo = materialInfo.AddComponent<fcUIM_Hero_MaterialDeckInfo>();
        }

        GameObject materialList = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "MaterialList" );
        if ( materialList != null )
        {
            _scAdvancementMaterialListPanel = materialList.AddComponent<fcUIM_Hero_AdvancementMaterialListPanel>();
        }

        _goParent = this.gameObject.transform.parent.gameObject;
    }

    /// <summary>
    /// Clears the hero and material before showing or hiding, so each opening starts empty; the
    /// list is activated and refreshed only when opening.
    /// </summary>
    public void Show( bool bShow )
    {
        Reset();        
        fcSingleton<fcUIManager>.Instance.ShowPopupUI( this.gameObject, bShow, false, _goParent );

        if ( bShow )
        {
            SetShowMaterialList( true );
        }
    }

    /// <summary>
    /// Updates the drag list's selection first, then runs the same selection as the
    /// fcCharacterObject overload.
    /// </summary>
    public void SetSelectHero( fcUIM_Hero_DragItemInfo hero )
    {
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( hero );
        SetSelectHero( hero.p_co );
    }

    public void SetSelectHero( fcCharacterObject co )
    {
        if ( _bStartPromotion == true )
            return;

        _coSelectedHero = co;

        // A previously chosen material is dropped when there is no hero or the new hero can't use
        // it, so the deck falls back to Max. This happens before the list refresh and description
        // update, so both see the final material.
        if ( _coSelectedHero == null ||
            fcSingleton<fcDataManager>.Instance.CheckEnablePromotionMaterial( _scMaterialDeckInfo.p_eMaterialType, _coSelectedHero ) == false )
        {
            SetMaterial( fcE_AWAKENING_MATERAIL_TYPE.Max );
        }

        _InitData();
        _scAdvancementMaterialListPanel.RefreshInfo();
        UpdateDescription();
    }

    /// <summary>
    /// Stores the choice on the material deck and rebuilds the description and required amount;
    /// passing Max clears the choice.
    /// </summary>
    public void SetMaterial( fcE_AWAKENING_MATERAIL_TYPE materialType )
    {
        if ( _bStartPromotion == true )
            return;

        _scMaterialDeckInfo.SetMaterialIndex( materialType );
        UpdateDescription();
    }

    private void _InitData()
    {
        _scHeroDeckInfo.SetData( _coSelectedHero );
    }

    /// <summary>
    /// With bResetHero false, the hero is kept and only the chosen material is cleared.
    /// </summary>
    public void Reset( bool bResetHero = true )
    {
        if ( bResetHero )
        {
            _coSelectedHero = null;
            _scHeroDeckInfo.SetData( (fcCharacterObject)null );
        }

        _scMaterialDeckInfo.Reset();
    }

    /// <summary>
    /// Builds the description from a per-type text, then for a real promotion type appends a
    /// resource line with the material name, the required count and an enough or not-enough color.
    /// For example, if the info requires 3 and the player owns 3, the &lt;= test picks the enough
    /// color and the deck shows 3. For type Max, no line is appended and the deck amount is left
    /// unchanged; with no hero, the prompt text is shown and the amount is 0.
    /// </summary>
    public void UpdateDescription()
    {
        if ( _coSelectedHero != null )
        {
            if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.PromotionNormal )
            {
                _scLabelDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc3" );
            }
            else if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.PromotionRandom )
            {
                _scLabelDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc4" );
            }
            else if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.ItemTranscend )
            {
                _scLabelDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc5" );
                // {count} is the hero's current transcendence, and {max} is the cap for the hero's
                // grade from m_OtherData.
                _scLabelDescription.text = _scLabelDescription.text.Replace( "{count}", _coSelectedHero.p_iTranscendence.ToString() );
                _scLabelDescription.text = _scLabelDescription.text.Replace( "{max}", fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence( _coSelectedHero.p_eGrade ).ToString() );
            }
            else
            {
                _scLabelDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc2" );
            }

            // 재료 개수를 누적시킨다.
            if ( p_ePromotionType != fcE_HERO_PROMOTION_TYPE.Max )
            {
                fcDataInfoPromotion info = fcSingleton<fcDataManager>.Instance.GetHeroPromotionInfo( _coSelectedHero.p_eGrade, p_ePromotionType );

                if ( info != null )
                {
                    string strText = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDescResource" );
                    strText = strText.Replace( "{Name}", _GetMaterialName( _scMaterialDeckInfo.p_eMaterialType ) );

                    // Required amounts are indexed by the material enum, the same index used for
                    // the player's stock in m_iMaterial.
                    int iMaterialCount = info._iMaterials[(int)_scMaterialDeckInfo.p_eMaterialType];

                    if ( iMaterialCount <= fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)_scMaterialDeckInfo.p_eMaterialType] )
                    {
                        strText = strText.Replace( "{Color}", fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDescResourceColorEnough" ) );
                    }
                    else
                    {
                        strText = strText.Replace( "{Color}", fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDescResourceColorNotEnough" ) );
                    }

                    strText = strText.Replace( "{Value}", fcGAME_TYPE.ConvertNumberToString( iMaterialCount ) );
                    _scLabelDescription.text += strText;

                    _scMaterialDeckInfo.SetMaterialAmount( iMaterialCount );
                }
            }
        }
        else
        {
            _scLabelDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc1" );
            _scMaterialDeckInfo.SetMaterialAmount( 0 );
        }
    }

    /// <summary>
    /// Does nothing while a promotion is running. Back hides this popup and returns the hero UI to
    /// the manager panel in the Manage state. Help opens the tooltip only if none is showing. Start
    /// runs the checks and asks for confirmation only if they all pass.
    /// </summary>
    void Event_Click( string strName )
    {
        if ( _bStartPromotion == true )
            return;

        if ( strName == _strBackButton )
        {
            Show( false );
            fcUIManager.m_HeroUI.p_scManagerPanel.Show( true );
            fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Manage );   
        }
        else if ( strName == _strHelpButton )
        {
            if ( fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow() == true )
                return;

            fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( fcSingleton<fcGameText>.Instance.GetText( "HeroPromotion_DESC1" ), fcSingleton<fcGameText>.Instance.GetText( "HeroPromotion_DESC_TITLE" ) );
        }
        else if ( strName == _strStartPromotionButton )
        {
            if ( _CheckStartPromotion() == false )
                return;

            _Promotion();
        }
    }

    /// <summary>
    /// Only the confirmation text key differs by type; {Name1} becomes the grade name followed by
    /// the hero's colored name. The start button reaches this only after _CheckStartPromotion has
    /// rejected Max, so one of the three branches is taken there.
    /// </summary>
    private void _Promotion()
    {
        string strText = string.Empty;

        if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.PromotionNormal )
        {
            strText = fcSingleton<fcGameText>.Instance.GetText("ComfirmPromotion1");
            strText = strText.Replace("{Name1}", fcGAME_TYPE.GetGradeName( _coSelectedHero.p_eGrade ) + _coSelectedHero.p_strCharacterName_LvUpgradeGradeColor );
        }
        else if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.PromotionRandom )
        {
            strText = fcSingleton<fcGameText>.Instance.GetText("ComfirmPromotion2");
            strText = strText.Replace("{Name1}", fcGAME_TYPE.GetGradeName( _coSelectedHero.p_eGrade ) + _coSelectedHero.p_strCharacterName_LvUpgradeGradeColor );
        }
        else if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.ItemTranscend )
        {
            strText = fcSingleton<fcGameText>.Instance.GetText("ComfirmPromotion3");
            strText = strText.Replace("{Name1}", fcGAME_TYPE.GetGradeName(_coSelectedHero.p_eGrade) + _coSelectedHero.p_strCharacterName_LvUpgradeGradeColor);
        }

        fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmPromotion );
    }

    /// <summary>
    /// Message box callback for both OK and cancel. The promotion info is looked up before the
    /// button is checked, so a missing entry ends here silently whichever button was pressed.
    /// </summary>
    private void _ConfirmPromotion( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
        if (_bStartPromotion == true)
            return;

        fcDataInfoPromotion info = fcSingleton<fcDataManager>.Instance.GetHeroPromotionInfo(_coSelectedHero.p_eGrade, GetPromotionType(_scMaterialDeckInfo.p_eMaterialType));
        if (info == null)
            return;

        if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            // Sets the lock before handing off, so later clicks and selections are ignored from
            // this point.
            _bStartPromotion = true;

            int iCost = 0;

            // Each type reads the cost of its own material, which is the selected material,
            // because GetPromotionType pairs the three materials and types one to one.
            switch(p_ePromotionType)
            {
                case fcE_HERO_PROMOTION_TYPE.PromotionNormal:
                    iCost = info._iMaterials[(int)fcE_AWAKENING_MATERAIL_TYPE.Material5];
                    break;

                case fcE_HERO_PROMOTION_TYPE.PromotionRandom:
                    iCost = info._iMaterials[(int)fcE_AWAKENING_MATERAIL_TYPE.Material6];
                    break;

                case fcE_HERO_PROMOTION_TYPE.ItemTranscend:
                    iCost = info._iMaterials[(int)fcE_AWAKENING_MATERAIL_TYPE.Material7];
                    break;
            }
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartHeroPromotion( this._coSelectedHero, _scMaterialDeckInfo.p_eMaterialType, iCost );
        }
    }

    /// <summary>
    /// Hiding skips the refresh; showing refreshes so the slot states match the current hero.
    /// </summary>
    public void SetShowMaterialList( bool bShow )
    {
        _scAdvancementMaterialListPanel.gameObject.SetActive( bShow );
        if ( bShow )
            _scAdvancementMaterialListPanel.RefreshInfo();
    }

    /// <summary>
    /// Maps Material5, Material6 and Material7 to normal, random and item-transcend promotion; any
    /// other value, including Max, gives Max.
    /// </summary>
    public fcE_HERO_PROMOTION_TYPE GetPromotionType( fcE_AWAKENING_MATERAIL_TYPE materialType )
    {
        switch ( materialType )
        {
            case fcE_AWAKENING_MATERAIL_TYPE.Material5:
                return fcE_HERO_PROMOTION_TYPE.PromotionNormal;

            case fcE_AWAKENING_MATERAIL_TYPE.Material6:
                return fcE_HERO_PROMOTION_TYPE.PromotionRandom;

            case fcE_AWAKENING_MATERAIL_TYPE.Material7:
                return fcE_HERO_PROMOTION_TYPE.ItemTranscend;
        }

        return fcE_HERO_PROMOTION_TYPE.Max;
    }

    /// <summary>
    /// Runs the checks in order and shows the first failure's message, returning true only if all
    /// pass. Item transcend needs a grade of at least m_iHeroPromotionNeedGrade, level 30 or more,
    /// transcendence below the grade's cap, promotion info, and enough material. The other types
    /// need a grade below m_iHeroPromotionLimitGrade, a nonzero promotion key, the grade,
    /// transcendence and level minimums, upgrade level 5 or more, promotion info, and enough
    /// material.
    /// </summary>
    private bool _CheckStartPromotion()
    {
        if ( _coSelectedHero == null )
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc1" ), fcE_MESSAGEBOX_TYPE.OK );
            return false;
        }

        if ( _scMaterialDeckInfo.p_eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Max )
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionPanelDesc2" ), fcE_MESSAGEBOX_TYPE.OK );
            return false;
        }

        if ( p_ePromotionType == fcE_HERO_PROMOTION_TYPE.ItemTranscend )
        {
            if ((int)_coSelectedHero.p_eGrade < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade
                || _coSelectedHero.p_iLevel < (30))
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("CannotItemTranscendHeroInfo");
                str = str.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade));
                // The message shows the same literal 30 that the level check above uses.
                str = str.Replace("{Level}", (30).ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox( str, fcE_MESSAGEBOX_TYPE.OK );
                return false;
            }

            if( _coSelectedHero.p_iTranscendence >= fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence( _coSelectedHero.p_eGrade ) )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "NoMoreTranscend" ), fcE_MESSAGEBOX_TYPE.OK );
                return false;
            }

            fcDataInfoPromotion info = fcSingleton<fcDataManager>.Instance.GetHeroPromotionInfo( _coSelectedHero.p_eGrade, GetPromotionType( _scMaterialDeckInfo.p_eMaterialType ) );

            // With no promotion info for this grade and type, the check fails without a message.
            if ( info == null )
                return false;

            int iMaterialType = (int)_scMaterialDeckInfo.p_eMaterialType;

            // Fails only when the requirement exceeds the player's stock; equal amounts pass, so 5
            // needed and 5 owned is accepted.
            if ( info._iMaterials[iMaterialType] > fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[iMaterialType] )
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("NotEnoughItemTranscendHeroMaterial");
                str = str.Replace("{Name}", _GetMaterialName( (fcE_AWAKENING_MATERAIL_TYPE)iMaterialType ) );
                str = str.Replace("{Value}", info._iMaterials[iMaterialType].ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox( str, fcE_MESSAGEBOX_TYPE.OK );
                return false;
            }
        }
        else
        {
            if ((int)_coSelectedHero.p_eGrade >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionLimitGrade)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CannotOverPromotionHero"), fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }

            // A zero promotion key in the hero's character data refuses the promotion with the
            // not-found message.
            if (_coSelectedHero.p_CharacterData.m_CharacterData.m_iPromotionKey == (0))
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NotFoundHeroPromotionKey"), fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }

            if ((int)_coSelectedHero.p_eGrade < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade
                || _coSelectedHero.p_iTranscendence < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedTranscendence
                || _coSelectedHero.p_iLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedLevel
                || _coSelectedHero.p_iUpgradeLevel < 5)
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("CannotPromotionHeroInfo");
                str = str.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedGrade));
                str = str.Replace("{TranscendenceNo}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedTranscendence.ToString());
                // {Level} is computed as 30 plus the required transcendence times
                // m_iTranscendPlusMaxLevel; for example, 2 and 10 give 50.
                str = str.Replace("{Level}", (30 + (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHeroPromotionNeedTranscendence * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel)).ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }

            fcDataInfoPromotion info = fcSingleton<fcDataManager>.Instance.GetHeroPromotionInfo(_coSelectedHero.p_eGrade, GetPromotionType(_scMaterialDeckInfo.p_eMaterialType));

            if ( info == null )
                return false;

            int iMaterialType = (int)_scMaterialDeckInfo.p_eMaterialType;

            if ( info._iMaterials[iMaterialType] > fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[iMaterialType] )
            {
                string str = fcSingleton<fcGameText>.Instance.GetText("NotEnoughPromotionHeroMaterial");
                str = str.Replace("{Name}", _GetMaterialName((fcE_AWAKENING_MATERAIL_TYPE)iMaterialType));
                str = str.Replace("{Value}", info._iMaterials[iMaterialType].ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Uses the same minus-3 offset as the material slots' name keys, so both show the same name
    /// for a given material.
    /// </summary>
    private string _GetMaterialName( fcE_AWAKENING_MATERAIL_TYPE materialType )
    {
        return fcSingleton<fcGameText>.Instance.GetText( string.Format( "HeroPromotionMaterialName_{0}", (int)materialType - 3 ) );
    }
}
