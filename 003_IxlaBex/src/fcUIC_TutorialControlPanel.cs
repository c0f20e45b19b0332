/*
 * After a short delay, moves a UI object under a given parent, shows the full-screen panel on that
 * object's layer, and can show a tutorial focus at its collider's centre. If time is paused, it is
 * resumed for the delay, because Invoke waits in scaled time, and paused again when EnableControl
 * fires.
 */
using System;
using UnityEngine;

public class fcUIC_TutorialControlPanel : MonoBehaviour 
{
	GameObject				_goUI;
	GameObject				_goParentUI;
	bool					_bStop;
	bool					_bDelayFocus;
	bool					_bReverseFocus			= false;

	public void DelayEnableControl(GameObject goUI, GameObject goParentUI, bool bDelayFocus = false, bool bReverseFocus = false)
	{
		_goUI				= goUI;
		_goParentUI			= goParentUI;
		_bDelayFocus		= bDelayFocus;
		_bReverseFocus		= bReverseFocus;

		// A new call replaces any pending one.
		CancelInvoke( "EnableControl" );

		if( Time.timeScale == 0.0f )
		{
			Time.timeScale	= 1.0f;
			_bStop			= true;
		}
		else
		{
			_bStop			= false;
		}

		// 딜레이 이유 : 액션 타임라인과 동시에 실행되서 잘못된 터치 처리가 일어났음.
		Invoke( "EnableControl", 0.1f );
	}
	
	void EnableControl()
	{
		if( _bStop )
		{
			Time.timeScale = 0.0f;
		}

		fcSingleton<fcUIManager>.Instance.ChangeParent( _goUI, _goParentUI, false );
		fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanel( true, _goUI.layer );

		fcDebug.Log("EnableControl() : ("+System.DateTime.Now.ToString()+")");

		if( _bDelayFocus )
		{
			_bDelayFocus = false;
			// The flag is cleared first, so the focus is shown at most once per DelayEnableControl
			// call.
			fcSingleton<fcUIManager>.Instance.ShowTutorialFocus( _goUI.transform.GetComponent<Collider>().bounds.center.x,
													_goUI.transform.GetComponent<Collider>().bounds.center.y, _bReverseFocus);
		}
	}
}
