/*
 * Event scene that finds its attendance and ad panels on awake. On a scene change it shows the
 * panel for the requested part and hides the other. Parts other than Attendance and AD change
 * nothing.
 */
using UnityEngine;
using IxlaBex;

public class fcUIE_Event : fcUIScene
{
	fcUIE_Event_Attendace _scAttendaceUI;
	fcUIE_Event_AD _scADUI;

	public	fcUIE_Event_Attendace		p_scAttendaceUI
	{
		get { return _scAttendaceUI; }
	}
	
	public	fcUIE_Event_AD				p_scADUI
	{
		get { return _scADUI; }
	}

	protected override void _Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "UIE_Event_Attendance", ref _scAttendaceUI, false );
		fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "UIE_Event_AD", ref _scADUI, false );
	}
	

	protected override void _ChangeScene( int iPart )
	{
		switch( (fcE_EVENT_PART) iPart )
		{
		case fcE_EVENT_PART.Attendance:
			_scAttendaceUI.Show( true );
			_scADUI.Show( false );
			break;
		case fcE_EVENT_PART.AD:
			_scADUI.Show( true );
			_scAttendaceUI.Show( false );
			break;
		}	
	}
	
	protected override void _CloseScene( )
	{
	}
}
