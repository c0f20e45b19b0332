/*
 * Cutscene event component that forwards each event method, under the same name and with its
 * argument unchanged, to one fcCutSceneEventExecute it owns. Awake may deactivate the object based
 * on m_Active, Start initialises the executor with this GameObject and component, and Update
 * advances it every frame. The private event methods are not called inside this class, so they are
 * reached by name through reflection-based dispatch.
 */
using UnityEngine;

public class fcCutSceneEvent : fcCutSceneEventInterface
{
	/// <summary>
	/// Created with the component and shared by every forwarding method below, so all events act on
	/// the same executor.
	/// </summary>
	fcCutSceneEventExecute	_EventExe = new fcCutSceneEventExecute();
 
	void Awake( )
	{
		// When m_Active is false the object starts inactive, and Start and Update do not run until
		// something reactivates it.
		if( m_Active == false )
			gameObject.SetActive( false );
	}

	void Start( )
	{
		// Init runs in Start rather than Awake, after the active check has had its chance to
		// deactivate the object.
		_EventExe.Init( gameObject , this );
	}
	
	void Update( )
	{
		// Ticks the executor every frame while the component is enabled and its object active.
		_EventExe.Update();
	}

	/// <summary>
	/// Forwards the name as given; no lookup or validation happens in this class.
	/// </summary>
	void SetControlObject( string strControlName )
	{
		_EventExe.SetControlObject( strControlName );
	}
	
	void Event_ControlObject_Attach_This()// 에디터에서 쓰는거 변경하면 안됨
	{
		_EventExe.Event_ControlObject_Attach_This();
	}
	
	void Event_ControlObject_Detachment()// 에디터에서 쓰는거 변경하면 안됨
	{
		_EventExe.Event_ControlObject_Detachment();
	}
	
	/// <summary>
	/// Events that take a child or object name pass the string through unchanged, and any lookup of
	/// that name is left to the executor.
	/// </summary>
	void Event_This_Move_ControlObject( string strChild )
	{
		_EventExe.Event_This_Move_ControlObject( strChild );
	}
	
	void Event_This_Rotate_ControlObject( )
	{
		_EventExe.Event_This_Rotate_ControlObject();
	}
	
	void Event_This_Active( string strChild )
	{
		_EventExe.Event_This_Active( strChild );
	}
	
	void Event_This_UnActive( string strChild )
	{
		_EventExe.Event_This_UnActive( strChild );
	}

	void Event_Data( string strDataIndex )
	{
		_EventExe.Event_Data( strDataIndex );
	}

	void Event_Character_Data( string strDataIndex )
	{
		_EventExe.Event_Character_Data( strDataIndex );
	}
	
	void Event_Character_Data_Attach_This( string strDataIndex )
	{
		_EventExe.Event_Character_Data_Attach_This( strDataIndex );
	}
	
	void Event_ControlObject_Rotate_Direction( string	strDirectionObject )
	{
		_EventExe.Event_ControlObject_Rotate_Direction( strDirectionObject );
	}
	
	void Event_ControlObject_ChangeAnimation( string	strAnimation )
	{
		_EventExe.Event_ControlObject_ChangeAnimation( strAnimation );
	}
	
	void Event_ControlObject_ChangeAnimation_NotFade( string	strAnimation )
	{
		_EventExe.Event_ControlObject_ChangeAnimation_NotFade( strAnimation );
	}

	void Event_ControlObject_ChangeAnimationSpeed( float fSpeed )
	{
		_EventExe.Event_ControlObject_ChangeAnimationSpeed( fSpeed );
	}
	
	/// <summary>
	/// The Forward, Back, X2, X3 and Center variants each map to their own executor method, with no
	/// shared path in this class.
	/// </summary>
	void Event_ControlObject_Run_Forward( string	strFindName )
	{
		_EventExe.Event_ControlObject_Run_Forward( strFindName );
	}
	 
	void Event_ControlObject_Run_Forward_X2( string	strFindName )
	{
		_EventExe.Event_ControlObject_Run_Forward_X2( strFindName );
	}
	
	void Event_ControlObject_Run_Forward_X3( string	strFindName )
	{
		_EventExe.Event_ControlObject_Run_Forward_X3( strFindName );
	}

	void Event_ControlObject_Run( string strFindName )
	{
		_EventExe.Event_ControlObject_Run( strFindName );
	}

	void Event_ControlObject_Run_Back( string	strFindName )
	{
		_EventExe.Event_ControlObject_Run_Back( strFindName );
	}
	 
	void Event_ControlObject_Run_Back_X2( string	strFindName )
	{
		_EventExe.Event_ControlObject_Run_Back_X2( strFindName );
	}

	void Event_ControlObject_Run_Back_X3( string strFindName )
	{
		_EventExe.Event_ControlObject_Run_Back_X3( strFindName );
	}

	void Event_ControlObject_Run_Forward_Center( string strFindName )
	{
		_EventExe.Event_ControlObject_Run_Forward_Center( strFindName );
	}
	
	void Event_ControlObject_Run_Center( string strFindName )
	{
		_EventExe.Event_ControlObject_Run_Center( strFindName );
	}
	
	void Event_ControlObject_Run_Back_Center( string strFindName )
	{
		_EventExe.Event_ControlObject_Run_Back_Center( strFindName );
	}

	/// <summary>
	/// Warp has the plain, Forward and Back variants with X2 and X3, plus Original_Position, but no
	/// Center variants as Run does.
	/// </summary>
	void Event_ControlObject_Warp_Forward( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Forward( strFindName );
	}
	
	void Event_ControlObject_Warp_Forward_X2( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Forward_X2( strFindName );
	}
	
	void Event_ControlObject_Warp_Forward_X3( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Forward_X3( strFindName );
	}

	void Event_ControlObject_Warp( string strFindName )
	{
		_EventExe.Event_ControlObject_Warp( strFindName );
	}
	
	void Event_ControlObject_Warp_Original_Position( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Original_Position( strFindName );
	}
	
	void Event_ControlObject_Warp_Back( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Back( strFindName );
	}
	 
	void Event_ControlObject_Warp_Back_X2( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Back_X2( strFindName );
	}
	
	void Event_ControlObject_Warp_Back_X3( string	strFindName )
	{
		_EventExe.Event_ControlObject_Warp_Back_X3( strFindName );
	}

	void Event_ControlObject_Return( string strFindName )
	{
		_EventExe.Event_ControlObject_Return( strFindName );
	}
	
	void Event_ControlObject_Return_Not_Rotate( string strFindName )
	{
		_EventExe.Event_ControlObject_Return_Not_Rotate( strFindName );
	}
	
	void Event_ControlObject_Active( string	strChild )
	{
		_EventExe.Event_ControlObject_Active( strChild );
	}
	
	void Event_ControlObject_UnActive( string	strChild )
	{
		_EventExe.Event_ControlObject_UnActive( strChild );
	}
	
	void Event_ControlObject_Render_Show( string	strChild )
	{
		_EventExe.Event_ControlObject_Render_Show( strChild );
	}
	
	void Event_ControlObject_Render_Hide( string	strChild )
	{
		_EventExe.Event_ControlObject_Render_Hide( strChild );
	}

	void Event_ResetAttacker()
	{
		_EventExe.Event_ResetAttacker();
	}

	void Event_ResetTarget()
	{
		_EventExe.Event_ResetTarget();
	}
	
	/// <summary>
	/// The integer is forwarded as given, with no mapping to a bool in this class.
	/// </summary>
	void Event_UIVisible( int iActive )
	{
		_EventExe.Event_UIVisible( iActive );
	}

	/// <summary>
	/// Both damage events forward the percentage untouched; no range check or clamping is done
	/// here.
	/// </summary>
	void Event_Damage( int iDamagePercent )
	{
		_EventExe.Event_Damage( iDamagePercent );
	}

	void Event_ActionDamage( int iDamagePercent )
	{
		_EventExe.Event_ActionDamage( iDamagePercent );
	}

	void Event_UnAttackers_Move_Back()
	{
		_EventExe.Event_UnAttackers_Move_Back();
	}
	
	void Event_UnTargets_Move_Back( )
	{
		_EventExe.Event_UnTargets_Move_Back();
	}

	/// <summary>
	/// These two are public, so other scripts can call them directly as well as by name.
	/// </summary>
	public void Event_UnAttacker_All_Hide()
	{
		_EventExe.Event_UnAttacker_All_Hide();
	}

	public void Event_UnTarget_All_Hide()
	{
		_EventExe.Event_UnTarget_All_Hide();
	}
}
