/*
 * Shows one material slot on the upgrade panel: the material hero's icon, its success rate and a
 * result marker. The upgrade panel fills it through SetData and SetRate and marks results with
 * SetFaile. Pressing a filled slot sends its hero to the panel's SetSelectHero(fcCharacterObject),
 * which removes it.
 */
using UnityEngine;

/// <summary>
/// 계승 완료시 덱 정보
/// </summary>
public class fcUIM_Hero_Upgrade_DeckInfo : MonoBehaviour
{
    /// <summary>
    /// 용사 정보
    /// </summary>
    private fcCharacterObject _co = null;
    /// <summary>
    /// 용사 아이콘
    /// </summary>
    private GameObject _goIcon = null;

    /// <summary>
    /// Icon instance created under _goIcon for the current hero, replaced on every SetData.
    /// </summary>
    private GameObject _goInstIcon = null;

    /// <summary>
    /// 강화 성공확률
    /// </summary>
    private UILabel _scSuccessRate = null;

    /// <summary>
    /// 강화 결과(실패표시)
    /// </summary>
    private UISprite _scUpgradeFaile = null;

    /// <summary>
    /// 눌려졌는지 체크
    /// </summary>
    private bool _bPress = false;

    /// <summary>
    /// Depth of the DeckBG sprite, read in Awake so that icons draw one level above it.
    /// </summary>
    private int _iDeckBGDepth = 0;

    public fcCharacterObject p_co { get { return _co; } }

    private void Awake()
    {
        _goIcon = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "Icon" );
        fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "SuccessRate", ref _scSuccessRate, false );
        _scSuccessRate.text = string.Empty;
        fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "UpgradeComplate", ref _scUpgradeFaile, false );
        fcSingleton<fcUIManager>.Instance.SetActive( _scUpgradeFaile.gameObject, false );
        _iDeckBGDepth = fcUIManager.GetSpriteDepth( gameObject, "DeckBG" );
    }

    /// <summary>
    /// 용사 설정
    /// </summary>
    public void SetData( fcCharacterObject co )
    {
        // The old icon is destroyed first, so each call leaves at most one instance; a null hero
        // also clears the rate label and hides the result marker.
        _co = co;
        if ( _goInstIcon != null )
        {
            GameObject.Destroy( _goInstIcon );
        }

        if ( _co != null )
        {
            _goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _goIcon, co.p_StrIconTexture + ".png", true, false, false );
            UITexture texture = _goInstIcon.GetComponent<UITexture>();
            texture.color = Color.white;
            texture.depth = _iDeckBGDepth + 1;
        }
        else
        {
            _scSuccessRate.text = string.Empty;
            SetFaile( false );
        }
    }

    /// <summary>
    /// NGUI press callback: pressing down on a filled slot asks the panel to remove this hero.
    /// </summary>
    private void OnPress( bool bPress )
    {
        _bPress = bPress;
        if ( bPress && _co != null )
        {
            fcUIManager.m_HeroUI.p_scUpgradePanel.SetSelectHero( _co );
        }
    }

    private void OnClick()
    {
        Select();
        fcSingleton<fcSoundManager>.Instance.PlaySound( "ButtonSound" );
    }

    /// <summary>
    /// Moves the deck panel's selection marker onto this slot, offset 5 units toward negative z.
    /// </summary>
    public void Select()
    {
        fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_HeroUI.p_scDeckPanel.p_scSelect.gameObject, true );
        Vector3 vecPostion = gameObject.transform.localPosition;
        vecPostion.z += -5.0f;
        fcUIManager.m_HeroUI.p_scDeckPanel.p_scSelect.gameObject.transform.localPosition = vecPostion;
    }

    /// <summary>
    /// 강화 실패 여부 표시
    /// </summary>
    /// <param name="bShow"></param>
    public void SetFaile( bool bShow )
    {
        fcSingleton<fcUIManager>.Instance.SetActive( _scUpgradeFaile.gameObject, bShow );
    }

    /// <summary>
    /// 확률 표시
    /// </summary>
    /// <param name="iRate"></param>
    public void SetRate(int iRate)
    {
        // The caller passes the rate already truncated, so 37 shows as 37%.
        _scSuccessRate.text = iRate.ToString() + "%";
    }
}
