/*
 * A payment method pop-up. Awake caches three labels, wires two payment buttons with localized
 * captions plus a close button, and keeps the parent. Each payment button calls its
 * fcLordatoManager method and leaves the pop-up open. Show writes the message only when opening,
 * then shows the popup under the temporary UI panel; hiding passes the parent back.
 */
using UnityEngine;

public class fcUIM_Shop_ComfirmPaymentUI : MonoBehaviour
{
  const string _Payment1 = "Payment1";
  const string _Payment2 = "Payment2";
  const string _CloseButton = "CloseButton";

  UILabel _scMessage = null;
  UILabel _scPaymentMsg1 = null;
  UILabel _scPaymentMsg2 = null;

  GameObject _goParant = null;

  void Awake()
  {
    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Message", ref _scMessage);
    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "PaymentMsg1", ref _scPaymentMsg1);
    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "PaymentMsg2", ref _scPaymentMsg2);

    GameObject go = null ;

    go = fcUIEventButtonClick.AddCompoent(gameObject , _Payment1 , true , null);
    fcUIManager.Instance.SetUILabel(go, fcGameText.Instance.GetText("UI_Shop_ComfirmPaymentUI_SMS"));

    go = fcUIEventButtonClick.AddCompoent(gameObject , _Payment2 , true , null);
    fcUIManager.Instance.SetUILabel(go, fcGameText.Instance.GetText("UI_Shop_ComfirmPaymentUI_internet"));

    fcUIEventButtonClick.AddCompoent(gameObject ,_CloseButton , true , null);

    _goParant = gameObject.transform.parent.gameObject;
  }

  void Event_Click(string strName)
  {
    if(strName == _CloseButton )
    {
      // The empty message is ignored, because the label is written only when showing.
      Show(false , string.Empty);
    }
    else if(strName == _Payment2)
    {
      fcLordatoManager.Instance.UsePayment_INTERNET();
    }
    else if(strName == _Payment1)
    {
      fcLordatoManager.Instance.UsePayment_SMS();
    }
  }

  public void Show(bool bShow , string strMessage = "")
  {
    if(bShow == true)
    {
      // On hide the label keeps its previous text, since it is only written here.
      _scMessage.text = strMessage;
    }

    fcUIManager.Instance.ShowPopupUI(gameObject , bShow , true , (bShow) == true ? fcUIManager.Instance.GetTempUIPanel() : _goParant );

  }
}
