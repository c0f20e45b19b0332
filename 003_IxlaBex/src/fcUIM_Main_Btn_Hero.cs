/*
 * On awake, sets its own localized label. On click, it clears the UI and the tutorial focus,
 * switches to the hero inventory scene, and then plays the button sound.
 */
using UnityEngine;

public class fcUIM_Main_Btn_Hero : MonoBehaviour
{
    private void Awake()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Hero" ) );
    }

    void    OnClick()
    {
        fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
        fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
        fcSingleton<fcUIManager>.Instance.ChangeScene( (int)(fcE_SCENE_TYPE.HERO_INVENTORY), 0 );

        fcSingleton<fcSoundManager>.Instance.PlaySound( "ButtonSound" );
    }
}
