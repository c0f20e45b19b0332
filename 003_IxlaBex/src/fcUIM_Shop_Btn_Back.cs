/*
 * Back button: a click switches to the main UI with parameter 0 and plays the button sound.
 */
using UnityEngine;

public class fcUIM_Shop_Btn_Back : MonoBehaviour
{

  void OnClick()
  {
    fcUIManager.Instance.ChangeScene(fcUIManager.UIType.Main, 0);

    fcSoundManager.Instance.PlaySound("ButtonSound");
  }
}
