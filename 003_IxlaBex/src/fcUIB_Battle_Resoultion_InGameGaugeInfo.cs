/*
 * On a layout change, calls ResetCamera on the fcUIB_Battle_InGameGaugeInfo component on the same
 * object; the orientation flag is not used.
 */
using UnityEngine;

public class fcUIB_Battle_Resoultion_InGameGaugeInfo : fcUIResolution
{
    public override void Change(bool bVertical)
    {
        fcUIB_Battle_InGameGaugeInfo _script = gameObject.GetComponent<fcUIB_Battle_InGameGaugeInfo>();

        _script.ResetCamera();
    }
}
