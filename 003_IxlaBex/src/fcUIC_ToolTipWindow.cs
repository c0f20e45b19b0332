/*
 * Drives a tooltip window. Awake finds the title label, description label, text list and close
 * button under this object, and it must run before SetTitle or SetToolTip use those fields.
 * SetToolTip refills and scrolls the list. A click whose name matches the close button asks the UI
 * manager to close the window.
 */
using UnityEngine;

public class fcUIC_ToolTipWindow : MonoBehaviour
{
	
	UnityEngine.GameObject		_goBtnClose	= null;
		
	UILabel						_lbTitle;
	UILabel						_lbDesc;
	UITextList					_scTextList;
	
	void Awake()
    {
		//	컨트롤 연결
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Title", ref _lbTitle );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "EventDesc", ref _lbDesc );
		fcSingleton<fcUIManager>.Instance.FindComponent<UITextList>( gameObject, "EventText", ref _scTextList );
		
		//	버튼 이벤트 등록
		_goBtnClose					= fcUIEventButtonClick.AddCompoent( this.gameObject, "EventCloseButton", true );
	} 
	
    public void SetTitle( string strTitle )
	{
		_lbTitle.text = strTitle;
	}
	
	public void SetToolTip( string strDesc )
	{
		// Clearing first stops lines from an earlier tooltip from staying above the new text.
		_scTextList.Clear();
		fcUIManager.AddTextListSplitStrings( _scTextList, strDesc );
		_scTextList.Reset();	//	스크롤바 포지션 갱신
		_scTextList.scrollBar.value = 0.0f;		//	스크롤바 맨 위로
	}
	
	void Event_Click( string strName )
	{
		if( strName == _goBtnClose.name ) 
		{
			fcSingleton<fcUIManager>.Instance.CloseToolTipWindow();
		}
	}
} 
