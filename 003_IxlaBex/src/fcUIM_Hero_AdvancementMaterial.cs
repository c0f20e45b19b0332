/*
 * Builds the hero advancement screen's material picker. A list panel fills up to three button
 * slots with the promotion materials that the player's unlock flags allow, and a per-slot
 * component shows one material's icon, text and owned count. The list panel adds one info
 * component to each slot in Awake, hides slots left at the Max type in Start, and on a click
 * either hands the material to the advancement panel or explains why it can't be used. Both read
 * the selected hero from fcUIManager.m_HeroUI.p_scHeroAdvancementPanel, so each slot's enabled or
 * greyed state follows whatever hero that panel holds when RefreshInfo runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Hero_AdvancementMaterialInfo : MonoBehaviour
{
    private UISprite _sprIcon;
    private UILabel _lblDescription;
    private UILabel _lblMaterialAmount;
    private UISprite _sprDisableBg;
    private UIButtonScale _scButtonScale;

    /// <summary>
    /// Max stands for an empty slot: p_MaterialCount returns 0 for it, and RefreshInfo blanks its
    /// text and clears its sprite.
    /// </summary>
    private fcE_AWAKENING_MATERAIL_TYPE _eMaterialType = fcE_AWAKENING_MATERAIL_TYPE.Max;
    /// <summary>
    /// Icon sprite name per material type, filled in Awake; a type missing from the map gets no
    /// sprite.
    /// </summary>
    private Dictionary< fcE_AWAKENING_MATERAIL_TYPE, string > _mapSpriteName = new Dictionary< fcE_AWAKENING_MATERAIL_TYPE, string >();


    public fcE_AWAKENING_MATERAIL_TYPE p_eMaterialType
    {
        get { return _eMaterialType; }
    }

    /// <summary>
    /// Asks the data manager whether this slot's material can be used on the advancement panel's
    /// selected hero. The hero may be null, and Event_Click treats a false result with no hero as
    /// "no hero selected".
    /// </summary>
    public bool p_IsEnableMaterial
    {
        get
        {
            return fcSingleton<fcDataManager>.Instance.CheckEnablePromotionMaterial( _eMaterialType, fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_coSelectHero );
        }
    }

    /// <summary>
    /// Reads the player's stock by using the enum value as an index into m_iMaterial; Max returns 0
    /// first, so it is never used as an index.
    /// </summary>
    public int p_MaterialCount
    {
        get
        {
            if ( _eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Max )
                return 0;

            return fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[ (int)_eMaterialType ];           
        }
    }


    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( this.gameObject, "IconPosition1", ref _sprIcon );
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "Label_Desc1", ref _lblDescription );
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "MaterialAmount", ref _lblMaterialAmount );
        _scButtonScale = this.gameObject.GetComponent<UIButtonScale>();

        // Builds the greyed-out overlay by cloning the slot's BG child, parenting the copy under
        // this slot, and copying local position and scale so the copy sits exactly over the
        // original.
        GameObject contentsFrontBg = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "BG" );
        GameObject DisableBg = GameObject.Instantiate( contentsFrontBg ) as GameObject;
        fcSingleton<fcUIManager>.Instance.ChangeParent( DisableBg, this.gameObject );
        DisableBg.name = "BG_Disable";
        DisableBg.transform.localPosition = new Vector3( contentsFrontBg.transform.localPosition.x, contentsFrontBg.transform.localPosition.y, contentsFrontBg.transform.localPosition.z );
        DisableBg.transform.localScale = new Vector3( contentsFrontBg.transform.localScale.x, contentsFrontBg.transform.localScale.y, contentsFrontBg.transform.localScale.z );

        _sprDisableBg = DisableBg.GetComponent< UISprite >();
        // Tinted black at 0.7 alpha and started hidden; RefreshInfo turns it on when the selected
        // hero can't use this material.
        _sprDisableBg.color = new Color( 0, 0, 0, 0.7f );
        _sprDisableBg.depth = 21;
        _sprDisableBg.gameObject.SetActive( false );

        // Texture Atlas 를 변경해야 한다면, 리스트에 정보를 넣는다.
        _mapSpriteName.Add( fcE_AWAKENING_MATERAIL_TYPE.Material5, "UI_Advancement" );
        _mapSpriteName.Add( fcE_AWAKENING_MATERAIL_TYPE.Material6, "UI_RandomAdvancement" );
        _mapSpriteName.Add( fcE_AWAKENING_MATERAIL_TYPE.Material7, "UI_Enhancement" );
    }

    /// <summary>
    /// The list panel calls this right after AddComponent, so it relies on Awake having already
    /// found the widgets and filled the sprite map.
    /// </summary>
    public void SetMaterialType( fcE_AWAKENING_MATERAIL_TYPE eMaterialType )
    {
        _eMaterialType = eMaterialType;
        RefreshInfo();
    }

    public void RefreshInfo()
    {
        if ( _sprIcon != null )
        {
            string strSpriteName = string.Empty;

            if ( _eMaterialType != fcE_AWAKENING_MATERAIL_TYPE.Max )
            {
                // TryGetValue sets the out value to null on a miss, so an unmapped type clears the
                // sprite instead of keeping the previous one.
                _mapSpriteName.TryGetValue( _eMaterialType, out strSpriteName );
            }

            _sprIcon.spriteName = strSpriteName;
        }

        if ( _lblDescription != null )
        {
            if ( _eMaterialType != fcE_AWAKENING_MATERAIL_TYPE.Max )
            {
                string strText = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionMaterialLabel" );
                // Name and description keys use the enum's integer value minus 3 as their suffix.
                // For example, a value of 6 looks up HeroPromotionMaterialName_3 and
                // HeroPromotionMaterialDesc_3, the same offset _GetMaterialName uses in the
                // advancement panel.
                strText = strText.Replace( "{Name}", fcSingleton<fcGameText>.Instance.GetText( string.Format( "HeroPromotionMaterialName_{0}", (int)_eMaterialType - 3 ) ) );
                strText = strText.Replace( "{Desc}", fcSingleton<fcGameText>.Instance.GetText( string.Format( "HeroPromotionMaterialDesc_{0}", (int)_eMaterialType - 3 ) ) );
                _lblDescription.text = strText;
            }
            else
            {
                _lblDescription.text = string.Empty;
            }
        }

        if ( _lblMaterialAmount != null )
        {
            _lblMaterialAmount.text = fcGAME_TYPE.ConvertNumberToString( p_MaterialCount );
        }

        // With no hero selected, the slot stays undimmed and keeps its press scaling. Otherwise
        // CheckEnablePromotionMaterial decides, so a material the hero can't use is greyed out and
        // stops scaling on press.
        if ( fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_coSelectHero == null ||
             fcSingleton<fcDataManager>.Instance.CheckEnablePromotionMaterial( _eMaterialType, fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_coSelectHero ) )
        {
            _sprDisableBg.gameObject.SetActive( false );
            _scButtonScale.enabled = true;
        }
        else
        {
            _sprDisableBg.gameObject.SetActive( true );
            _scButtonScale.enabled = false;
        }
    }
}

/// <summary>
/// Creates and holds the material slots. The advancement panel refreshes them through RefreshInfo,
/// and clicks on them reach the advancement panel through Event_Click.
/// </summary>
public class fcUIM_Hero_AdvancementMaterialListPanel : MonoBehaviour
{
    private UILabel _scTitleLabel;
    private List< fcUIM_Hero_AdvancementMaterialInfo > _materialInfos = new List< fcUIM_Hero_AdvancementMaterialInfo >();


    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "Label_Title", ref _scTitleLabel );
        _scTitleLabel.text = fcSingleton<fcGameText>.Instance.GetText( "HeroPromotionMaterialListTitle" );

        // Slots are filled in the order of these unlock flags. For example, with only the random
        // and item-transcend flags set, slot 1 gets Material6, slot 2 gets Material7 and slot 3
        // gets Max.
        List< fcE_AWAKENING_MATERAIL_TYPE > enableMaterialList = new List< fcE_AWAKENING_MATERAIL_TYPE >();

        if ( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionHero )
        {
            enableMaterialList.Add( fcE_AWAKENING_MATERAIL_TYPE.Material5 );
        }

        if ( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionHero )
        {
            enableMaterialList.Add( fcE_AWAKENING_MATERAIL_TYPE.Material6 );
        }

        if ( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendenceHeroUseItem )
        {
            enableMaterialList.Add( fcE_AWAKENING_MATERAIL_TYPE.Material7 );
        }

        GameObject uiItem = null;

        // Three slots named AdvancementList1 to AdvancementList3; when AddCompoent returns null
        // for a slot, no info component is added and nothing goes into _materialInfos.
        for ( int i = 0; i < 3; i++ )
        {
            fcUIEventButtonClick.AddCompoent( this.gameObject, string.Format( "AdvancementList{0}", i + 1 ) );

            uiItem = fcUIEventButtonClick.AddCompoent( this.gameObject, string.Format( "AdvancementList{0}", i + 1 ) );

            if ( uiItem != null )
            {
                fcUIM_Hero_AdvancementMaterialInfo item = uiItem.AddComponent<fcUIM_Hero_AdvancementMaterialInfo>();

                // When there are more slots than unlocked materials, the rest get Max, and Start
                // deactivates them.
                if ( enableMaterialList.Count <= i )
                {
                    item.SetMaterialType(fcE_AWAKENING_MATERAIL_TYPE.Max );
                }
                else
                {
                    item.SetMaterialType( enableMaterialList[i] );
                }

                _materialInfos.Add( item );
            }
        }
    }

    /// <summary>
    /// Hides the empty slots; once inactive, they also fail the activeInHierarchy test in
    /// Event_Click.
    /// </summary>
    void Start()
    {
        foreach ( fcUIM_Hero_AdvancementMaterialInfo item in _materialInfos )
        {
            if ( item.GetComponent<fcUIM_Hero_AdvancementMaterialInfo>().p_eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Max )
                item.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Matches the clicked button's name against visible slots and handles only the first match. A
    /// usable material goes to the advancement panel's SetMaterial. Otherwise the message is chosen
    /// in this order: no hero selected, the invalid-promotion text for Material5 or Material6, or
    /// the transcend-item text with the material's resource name filled in.
    /// </summary>
    void Event_Click( string strName )
    {
        foreach ( fcUIM_Hero_AdvancementMaterialInfo item in _materialInfos )
        {
            if ( item.gameObject.activeInHierarchy &&
                ( item.name == strName ) )
            {
                if ( item.p_IsEnableMaterial )
                {
                    fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetMaterial( item.p_eMaterialType );
                }
                else
                {
                    if ( fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_coSelectHero == null )
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "ToolTip_NotSelectedHero" ), fcE_MESSAGEBOX_TYPE.OK );
                    else if ( item.p_eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material5 || item.p_eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material6 )
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "ToolTip_InvalidHeroPromotion" ), fcE_MESSAGEBOX_TYPE.OK );
                    else if ( item.p_eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7 )
                    {
                        string text = fcSingleton<fcGameText>.Instance.GetText( "ToolTip_InvalidHeroTransendItem" );
                        text = text.Replace( "{material}", fcGAME_TYPE.GetAwakeningResourceName( (int)item.p_eMaterialType ) );
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox( text, fcE_MESSAGEBOX_TYPE.OK );
                    }
                }

                break;
            }
        }
    }

    /// <summary>
    /// Recomputes every slot's text, count and enabled state, for example after the advancement
    /// panel changes the selected hero.
    /// </summary>
    public void RefreshInfo()
    {
        foreach ( fcUIM_Hero_AdvancementMaterialInfo item in _materialInfos )
        {
            item.RefreshInfo();
        }
    }

}
