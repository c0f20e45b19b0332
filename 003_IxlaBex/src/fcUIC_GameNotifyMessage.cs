/*
 * Shows a short in-game notice and registers itself as fcUIManager.m_GameNotifyUI. Notice sets the
 * text, fits the background to it and schedules GameMessageHide. Setting p_bChangeScene suppresses
 * all notices.
 */
using UnityEngine;

public class fcUIC_GameNotifyMessage : MonoBehaviour
{
	private UILabel		_scMsg	= null;
	private UISprite	_scBg	= null;
	private bool		_bChangeScene	= false;
	
	// --------------------------------------------------------------------
	public bool	p_bChangeScene
	{
		set{ _bChangeScene	= value; }
		get{ return _bChangeScene; }
	}
	
	// --------------------------------------------------------------------
	private void Awake()
	{
		fcUIManager.m_GameNotifyUI	= this;
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Message", ref _scMsg);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _scBg);
	}
	
	// --------------------------------------------------------------------
	/// 게임 진행 중에 발생한 이벤트에 대해 메시지를 알려준다.
	public void Notice (string strMsg)
	{
		if(p_bChangeScene)
			return;
		
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, true);
		_scMsg.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(strMsg);
		
		// A temporary collider measures the label's size. The background takes that width and
		// height, then the collider is removed.
		NGUITools.AddWidgetCollider(_scMsg.gameObject);
		
		BoxCollider collider = _scMsg.gameObject.GetComponent<BoxCollider>();
		
		_scBg.GetComponent<UIWidget>().width = (int)collider.size.x;
		_scBg.GetComponent<UIWidget>().height = (int)collider.size.y;
		
		_scBg.transform.localScale = new Vector3(1f, 1f, 1f);
		
		Destroy(collider);
		
		// Restarts the timer so the newest message gets the full delay.
		if(IsInvoking("GameMessageHide"))
			CancelInvoke("GameMessageHide");
		
		// Invoke counts scaled time, so multiplying by timeScale keeps it about 5 real seconds. At
		// timeScale 2 that is 10 scaled seconds.
		Invoke ("GameMessageHide", 5.0f * Time.timeScale);
	}
	
	// --------------------------------------------------------------------
	public void	GameMessageHide()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, false);
	}
}
