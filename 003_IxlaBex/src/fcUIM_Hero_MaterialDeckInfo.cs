/*
 * Shows one material slot on the promotion screen. It holds a material type, where Max means
 * empty, shows the sprite mapped to that type, and shows a required amount in white or red. Only
 * Material5 to Material7 have sprites; any other type, Max included, leaves a null sprite name
 * because TryGetValue misses. The icon and label are optional, and each use checks them for null.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Hero_MaterialDeckInfo : MonoBehaviour
{
    private GameObject _goIcon;

    private UISprite _sprIcon;

    private UILabel _lblAmount;
    /// <summary>
    /// Info가 갖고있는 인덱스
    /// </summary>
    private fcE_AWAKENING_MATERAIL_TYPE _eMaterialType = fcE_AWAKENING_MATERAIL_TYPE.Max;

    /// <summary>
    /// 인덱스가 갖고있는 텍스쳐
    /// </summary>
    private Dictionary<fcE_AWAKENING_MATERAIL_TYPE,string> _mapMaterialSpriteName = new Dictionary<fcE_AWAKENING_MATERAIL_TYPE, string>();

    public fcE_AWAKENING_MATERAIL_TYPE p_eMaterialType { get { return _eMaterialType; } }

	void Awake()
	{
        // Either child may be missing, so later code checks _sprIcon and _lblAmount before use.
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Icon", ref _sprIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "MaterialAmount", ref _lblAmount);

        if (_lblAmount != null)
        {
            _lblAmount.text = string.Empty;
        }

        // The type-to-sprite map is filled once here; types not added have no icon.
        _mapMaterialSpriteName.Add(fcE_AWAKENING_MATERAIL_TYPE.Material5, "UI_Advancement");
        _mapMaterialSpriteName.Add(fcE_AWAKENING_MATERAIL_TYPE.Material6, "UI_RandomAdvancement");
        _mapMaterialSpriteName.Add(fcE_AWAKENING_MATERAIL_TYPE.Material7, "UI_Enhancement");
        
        // A slot starts empty.
        SetMaterialIndex(fcE_AWAKENING_MATERAIL_TYPE.Max);
    }

    public void Reset()
    {
        SetMaterialIndex(fcE_AWAKENING_MATERAIL_TYPE.Max);
        if (_lblAmount != null)
            _lblAmount.text = string.Empty;
    }

    /// <summary>
    /// UITable 에서의 OnClick
    /// </summary>
    void OnClick()
    {
        // Clicks count only in the Promotion state and before promotion has started.
        if (fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Promotion
           || fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion)
        {
            return;
        }

        if (_eMaterialType != fcE_AWAKENING_MATERAIL_TYPE.Max)
        {
            // A click on a filled slot asks the advancement panel to set the material to Max,
            // which empties it; an empty slot ignores clicks.
            fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetMaterial(fcE_AWAKENING_MATERAIL_TYPE.Max);     
        }
    }

    /// <summary>
    /// 상태로 재료의 텍스쳐와, string을 갱신시킨다.
    /// </summary>
    public void SetMaterialIndex(fcE_AWAKENING_MATERAIL_TYPE eMaterialType)
    {
        _eMaterialType = eMaterialType;

        if (_sprIcon != null)
        {
            string sMaterialSpriteName = string.Empty;
            // On a miss, the out value becomes null, which clears the icon.
            _mapMaterialSpriteName.TryGetValue(_eMaterialType, out sMaterialSpriteName);
            _sprIcon.spriteName = sMaterialSpriteName;
        }

        // Setting Max also blanks the amount; other types keep the old amount text until
        // SetMaterialAmount runs.
        if (eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Max)
        {
            if (_lblAmount != null)
            {
                _lblAmount.text = string.Empty;
            }
        }
    }

	/// <summary>
	/// 인덱스와 인덱스가 갖는 개수에 따라 UI가 갱신된다.
	/// </summary>
	public void SetMaterialAmount( int nAmout )
	{
        if (_lblAmount == null)
        {
            return;
        }

        // Shows the amount only for a filled slot and a positive amount; for example, needing 3
        // while m_iMaterial for this type holds 2 shows "3" in red, and holding 3 or more shows it
        // in white.
        if( _eMaterialType != fcE_AWAKENING_MATERAIL_TYPE.Max && nAmout > 0 )
        {
            _lblAmount.text = fcGAME_TYPE.ConvertNumberToString(nAmout);
            // The enum value is used directly as the index into m_iMaterial.
            if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)_eMaterialType] >= nAmout)
            {
                _lblAmount.color = Color.white;
            }
            else
            {
                _lblAmount.color = Color.red;
            }
        }
        else
        {
            _lblAmount.text = string.Empty;
        }
	}
}
