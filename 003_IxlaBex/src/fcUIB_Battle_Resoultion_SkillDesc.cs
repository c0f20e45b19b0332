/*
 * _Awake caches three children. Change moves SkillDesc to the world position of the VertModePos or
 * HorModePos marker, depending on orientation.
 */
using UnityEngine;

public class fcUIB_Battle_Resoultion_SkillDesc : fcUIResolution
{
    private GameObject _goVerticalPos = null;
    private GameObject _goHorizontal = null;
    private GameObject _goSkillDesc = null;

    protected override void _Awake()
    {
        _goVerticalPos	= fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "VertModePos");
        _goHorizontal	= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject , "HorModePos");
        _goSkillDesc	= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject , "SkillDesc");
    }

    public override void Change(bool bVertical)
    {
        if( bVertical )
        {
            // Copies the marker's world position, so the description follows wherever the marker
            // sits under its own parents.
            _goSkillDesc.transform.position = _goVerticalPos.transform.position;
        }
        else
        {
            _goSkillDesc.transform.position = _goHorizontal.transform.position;
        }
    }
}
