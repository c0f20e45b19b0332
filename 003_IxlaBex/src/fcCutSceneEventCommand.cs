/*
 * Runs a queue of cut-scene steps on this object. Each step is a delegate bound to the
 * fcCutSceneEventExecute instance this component owns, plus an optional boxed int, float or string
 * argument. The Add methods only enqueue an fcCommandInfo. Update takes steps from the queue one
 * at a time, holds a normal step until the previous wait has ended (an immediate step skips that),
 * invokes it, and records which wait the step starts: animation, run or timed stay. Each frame the
 * wait is cleared by polling the executor, its control object's Animation, or a countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcCutSceneEventCommand : fcCutSceneEventInterface
{
	
	/// <summary>
	/// Unity calls Awake before Start. When the inherited m_Active is false, the whole GameObject
	/// is deactivated here, so Start and Update do not run until something activates it again.
	/// </summary>
	void Awake ()
	{
		if(!m_Active)
		{
			this.gameObject.SetActive( false );
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Binds the executor to this GameObject and component. Unity runs Start before the first
		// Update, so the executor is initialised before any queued step is invoked on it.
		_EventExe.Init( this.gameObject , this );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The executor is ticked first, so its run flag and current animation reflect this frame
		// before the wait checks below read them.
		_EventExe.Update();
		
		// The wait checks come before dequeuing. A step held back by a wait that ends here can
		// therefore run later in this same Update call.
		if( _EventState == Event_State.Anim )
		{
			AnimationState state = _EventExe.p_CurrentAnimation;
			
			if( state != null )
			{
				// Polled every frame. The legacy Animation.isPlaying is true while any clip plays,
				// so the wait lasts until the control object plays nothing, not only until the
				// clip started by the step ends.
				if( _EventExe.p_ControlObject.GetComponent<Animation>().isPlaying == false )
				{
					_EventState	= Event_State.None;
				}
			}
			else
			{
				// With no current animation on the executor there is nothing to wait for, so the
				// Anim wait ends at once.
				_EventState = Event_State.None;
			}
		}
		else if( _EventState == Event_State.Run )
		{
			// A Run wait lasts as long as the executor keeps p_bRun true after its own Update.
			if( _EventExe.p_bRun == false )
			{
				_EventState = Event_State.None;
			}
		}
		else if( _EventState == Event_State.Stay )
		{
			// For example, a stay of 1.5 with 0.5-second frames goes 1.0, 0.5, 0.0, -0.5. Because
			// the test is strictly below zero, the wait ends on the fourth frame, not the third.
			_fStayTime	-= Time.deltaTime;
			
			if( _fStayTime < 0.0f )
			{
				_EventState	= Event_State.None;
			}
		}
		
		// A step dequeued while a wait is active is parked in _CurrentCommand. Nothing else is
		// dequeued until it runs, so later steps, immediate ones included, stay behind it in FIFO
		// order.
		if( _CurrentCommand == null )
		{
			if( _queueCommand.Count > 0 )
			{
				_CurrentCommand = _queueCommand.Dequeue();
			}
		}
		
		// An empty queue with nothing parked leaves the wait state as updated above and does
		// nothing more.
		if( _CurrentCommand == null )
		{
			return;
		}
		
		// An immediate step runs whatever the wait state is; a normal one runs only when no wait
		// is active. Either way, at most one step executes per Update call.
		bool bTaskable = _CurrentCommand.m_bImmediatley;
		
		if( _CurrentCommand.m_bImmediatley == false && _EventState == Event_State.None )
		{
			bTaskable = true;
		}
		
		if( bTaskable )
		{
			// Three delegate shapes are told apart. No delegate means a timed stay whose length is
			// the boxed value. No value means a parameterless call. Otherwise the boxed value's
			// runtime type picks the one-argument delegate type to cast to.
			if( _CurrentCommand.m_Func == null )
			{
				// Unboxing needs a boxed float exactly. The AddEvent_Stay pair are the only
				// methods here that enqueue a null delegate, and both pass a float.
				_fStayTime	=(float)_CurrentCommand.m_Value;
			}
			else if( _CurrentCommand.m_Value == null )
			{
				// The cast must match the delegate type the Add method created. Parameterless
				// executor calls are always stored with a null value.
				Func method			=(Func)_CurrentCommand.m_Func;
				method();
			}
			else
			{
				// The comparison is on the exact runtime type. A boxed value of any other type
				// invokes nothing, yet the step is still consumed and its command kind is still
				// applied below.
				System.Type type = _CurrentCommand.m_Value.GetType();
				
				if( type == typeof(int) )
				{
					Func<int> method		=(Func<int>)_CurrentCommand.m_Func;
					method((int)_CurrentCommand.m_Value);
				}
				else if( type == typeof(float) )
				{
					Func<float> method		=(Func<float>)_CurrentCommand.m_Func;
					method((float)_CurrentCommand.m_Value);
				}
				else if( type == typeof(string) )
				{
					Func<string> method		=(Func<string>)_CurrentCommand.m_Func;
					method((string)_CurrentCommand.m_Value);
				}
			}
			
			// The step's command kind decides which wait begins. None leaves the current state
			// untouched, so an immediate step without a kind does not end a wait already in
			// progress.
			_EventCommand	= _CurrentCommand.m_EventCommand;
			
			if( _EventCommand == Event_Command.Anim )
			{
				// An animation step issued while a run is still going keeps the Run wait, so
				// completion is tracked by the run flag rather than by the Animation component.
				if( _EventState != Event_State.Run )
					_EventState = Event_State.Anim;
			}
			else if( _EventCommand == Event_Command.Run )
			{
				_EventState = Event_State.Run;
			}
			else if( _EventCommand == Event_Command.Stay )
			{
				// Stay overrides any active wait, Run and Anim included. The timer was already
				// loaded from the step's value in the branch above.
				_EventState = Event_State.Stay;
			}
			
			// Cleared so the next Update can dequeue the following step.
			_CurrentCommand	= null;
		}
	}
	
	/// <summary>
	/// Step taken from the queue but not yet executed. It is null when the queue head is free to be
	/// dequeued.
	/// </summary>
	fcCommandInfo			_CurrentCommand;
	
	/// <summary>
	/// Which completion condition Update is polling. None lets the next normal step run.
	/// </summary>
	Event_State				_EventState		= Event_State.None;
	/// <summary>
	/// Kind of the most recently executed step. It is read only right after being assigned.
	/// </summary>
	Event_Command			_EventCommand	= Event_Command.None;
	/// <summary>
	/// Executor that performs the actual scene operations. Every queued delegate is bound to this
	/// instance when it is enqueued, so replacing it after steps are queued would leave them
	/// calling the old one.
	/// </summary>
	fcCutSceneEventExecute	_EventExe		= new fcCutSceneEventExecute();
	
	/// <summary>
	/// Steps in the order the Add methods were called. Only Update consumes them, from the front.
	/// </summary>
	Queue<fcCommandInfo>	_queueCommand	=new Queue<fcCommandInfo>();
	
	/// <summary>
	/// Remaining seconds of a Stay wait. A Stay step writes it before the state becomes Stay, so
	/// the initial -1 is never counted down.
	/// </summary>
	float					_fStayTime		= -1.0f;
	
	/// <summary>
	/// Wait states. Anim, Run and Stay correspond one-to-one to the command kinds of the same name.
	/// </summary>
	enum Event_State
	{
		None,
		
		Anim,
		Run,
		Stay,
	}
	
	/// <summary>
	/// Command kind carried by a step. None, the constructor default, starts no wait.
	/// </summary>
	enum Event_Command
	{
		None,
		
		Anim,
		Run,
		Stay,
	}
	
	/// <summary>
	/// Each Add method comes in a pair. The plain form waits for any active wait to end; the
	/// _Immediately form runs as soon as it reaches the front of the queue. Both only enqueue, and
	/// nothing executes until Update.
	/// </summary>
	void AddSetControlObject( string strControlName )
	{
		Func<string>			method				= _EventExe.SetControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,strControlName , false ) );
	}
	
	/// <summary>
	/// Enqueues the same call with the immediate flag, so the control object can be switched while
	/// a run, animation or stay is still in progress.
	/// </summary>
	void AddSetControlObject_Immediately( string strControlName )
	{
		Func<string>			method				= _EventExe.SetControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,strControlName , true ) );
	}
	
	/// <summary>
	/// Parameterless executor call. Its null value routes it to the no-argument branch of Update.
	/// </summary>
	void AddEvent_ControlObject_Attach_This()
	{
		Func					method				= _EventExe.Event_ControlObject_Attach_This;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,null , false ) );
	}
	
	void AddEvent_ControlObject_Attach_This_Immediately()
	{
		Func					method				= _EventExe.Event_ControlObject_Attach_This;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,null , true ) );
	}
	
	/// <summary>
	/// Enqueues the detachment call with no wait kind, so it never delays the step behind it.
	/// </summary>
	void AddEvent_ControlObject_Detachment()
	{
		Func					method				= _EventExe.Event_ControlObject_Detachment;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,null , false ) );
	}
	
	void AddEvent_ControlObject_Detachment_Immediately()
	{
		Func					method				= _EventExe.Event_ControlObject_Detachment;
		
		_queueCommand.Enqueue( new fcCommandInfo( method,null , true ) );
	}
	
	/// <summary>
	/// The child name travels boxed in m_Value and selects the string branch in Update.
	/// </summary>
	void AddEvent_This_Move_ControlObject( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_Move_ControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_This_Move_ControlObject_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_Move_ControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	/// <summary>
	/// Parameterless rotate call with no wait kind. The following normal step can run on the next
	/// frame.
	/// </summary>
	void AddEvent_This_Rotate_ControlObject()
	{
		Func					method		= _EventExe.Event_This_Rotate_ControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, null , false ) );
	}
	
	void AddEvent_This_Rotate_ControlObject_Immediately()
	{
		Func					method		= _EventExe.Event_This_Rotate_ControlObject;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, null , true ) );
	}
	
	/// <summary>
	/// Enqueues the executor's activation call with a child name string; it starts no wait.
	/// </summary>
	void AddEvent_This_Active( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_Active;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_This_Active_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_Active;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	/// <summary>
	/// Counterpart of AddEvent_This_Active, enqueuing the deactivation call with the same string
	/// routing.
	/// </summary>
	void AddEvent_This_UnActive( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_UnActive;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_This_UnActive_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_This_UnActive;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	// 스테이지에 설정된 스종을 소환시킨다.
	void AddEvent_Data( string strDataIndex )
	{
		// The index is passed as a string, not a number, so it takes the string branch of Update.
		Func<string>			method		= _EventExe.Event_Data;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , false ) );
	}
	
	void AddEvent_Data_Immediately( string strDataIndex )
	{
		Func<string>			method		= _EventExe.Event_Data;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , true ) );
	}
	
	// 캐릭터 데이터로 소환시킨다.
	void AddEvent_Character_Data( string strDataIndex )
	{
		// Same string routing as AddEvent_Data but bound to the executor's character-data call.
		Func<string>			method		= _EventExe.Event_Character_Data;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , false ) );
	}
	
	void AddEvent_Character_Data_Immediately( string strDataIndex )
	{
		Func<string>			method		= _EventExe.Event_Character_Data;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , true ) );
	}
	
	void AddEvent_Character_Data_Attach_This( string strDataIndex )
	{
		// Enqueues the executor's character-data attach call; like the other data steps it starts
		// no wait.
		Func<string>			method		= _EventExe.Event_Character_Data_Attach_This;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , false ) );
	}
	
	void AddEvent_Character_Data_Attach_This_Immediately( string strDataIndex )
	{
		Func<string>			method		= _EventExe.Event_Character_Data_Attach_This;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDataIndex , true ) );
	}
	
	void AddEvent_ControlObject_Rotate_Direction( string strDirectionObject )
	{
		// The direction object's name goes to the executor as a string; the step starts no wait.
		Func<string>			method		= _EventExe.Event_ControlObject_Rotate_Direction;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDirectionObject , false ) );
	}
	
	void AddEvent_ControlObject_Rotate_Direction_Immediately( string strDirectionObject )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_Rotate_Direction;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strDirectionObject , true ) );
	}
	
	
	void AddEvent_ControlObject_ChangeAnimation( string strAnimation )
	{
		// Tagged Anim, so the following normal step waits until the control object's Animation
		// stops playing, unless a Run wait is already active.
		Func<string>			method		= _EventExe.Event_ControlObject_ChangeAnimation;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strAnimation , false , Event_Command.Anim
		                                        ) );
	}
	
	void AddEvent_ControlObject_ChangeAnimation_Immediately( string strAnimation )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_ChangeAnimation;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strAnimation , true , Event_Command.Anim
		                                        ) );
	}
	
	void Event_ControlObject_ChangeAnimation_NotFade( string strAnimation )
	{
		// Despite lacking the Add prefix, this enqueues a step like the others and is also tagged
		// Anim.
		Func<string>			method		= _EventExe.Event_ControlObject_ChangeAnimation_NotFade;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strAnimation , false , Event_Command.Anim
		                                        ) );
	}
	
	void Event_ControlObject_ChangeAnimation_NotFade_Immediately( string strAnimation )
	{
		// Immediate form of the no-fade change. It still sets the Anim wait for the steps that
		// follow it.
		Func<string>			method		= _EventExe.Event_ControlObject_ChangeAnimation_NotFade;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strAnimation , true , Event_Command.Anim
		                                        ) );
	}
	
	void AddEvent_ControlObject_ChangeAnimationSpeed( float fSpeed )
	{
		// The speed boxes as a float and selects the float branch. No wait kind is set, so this
		// step does not hold back the next one.
		Func<float>				method		= _EventExe.Event_ControlObject_ChangeAnimationSpeed;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, fSpeed , false ) );
	}
	
	void AddEvent_ControlObject_ChangeAnimationSpeed_Immediately( float fSpeed )
	{
		Func<float>				method		= _EventExe.Event_ControlObject_ChangeAnimationSpeed;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, fSpeed , true ) );
	}
	
	void AddEvent_ControlObject_Run_Forward( string strFindName )
	{
		// Tagged Run: later normal steps wait until the executor clears p_bRun.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Forward_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	// 두배 빠르게
	void AddEvent_ControlObject_Run_Forward_X2( string strFindName )
	{
		// The X2 forward variant is tagged Run as well, so the wait still ends on the executor's
		// run flag.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	// 두배 빠르게
	void AddEvent_ControlObject_Run_Forward_X2_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	// 세배 빠르게
	void AddEvent_ControlObject_Run_Forward_X3( string strFindName )
	{
		// The X3 forward variant uses the same Run wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	// 세배 빠르게
	void AddEvent_ControlObject_Run_Forward_X3_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run( string strFindName )
	{
		// Tagged Run like the forward variants.
		Func<string>				method		= _EventExe.Event_ControlObject_Run;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Back( string strFindName )
	{
		// Backward run, also tagged Run.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Back_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	// 두배 빠르게 뒤로 따라 간다
	void AddEvent_ControlObject_Run_Back_X2( string strFindName )
	{
		// The X2 backward variant shares the Run wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	// 두배 빠르게 뒤로 따라 간다
	void AddEvent_ControlObject_Run_Back_X2_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	// 세배 빠르게 뒤로 따라 간다
	void AddEvent_ControlObject_Run_Back_X3( string strFindName )
	{
		// The X3 backward variant shares the Run wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	// 세배 빠르게 뒤로 따라 간다
	void AddEvent_ControlObject_Run_Back_X3_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Forward_Center( string strFindName )
	{
		// The centre variants are tagged Run too, so later normal steps wait for p_bRun to drop.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Forward_Center_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Forward_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Center( string strFindName )
	{
		// Tagged Run.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Center_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Back_Center( string strFindName )
	{
		// Tagged Run.
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Run_Back_Center_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Run_Back_Center;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward( string strFindName )
	{
		// Warp steps carry no wait kind, unlike the Run steps, so a warp never holds back the step
		// after it.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward_X2( string strFindName )
	{
		// Like the other warps, this step starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward_X2_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward_X3( string strFindName )
	{
		// The X3 warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Forward_X3_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Forward_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp( string strFindName )
	{
		// The plain warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Original_Position( string strFindName )
	{
		// The original-position warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Original_Position;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Original_Position_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Original_Position;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Back( string strFindName )
	{
		// The backward warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Back_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Back_X2( string strFindName )
	{
		// The X2 backward warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Back_X2_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back_X2;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Warp_Back_X3( string strFindName )
	{
		// The X3 backward warp starts no wait.
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false ) );
	}
	
	void AddEvent_ControlObject_Warp_Back_X3_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Warp_Back_X3;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true ) );
	}
	
	void AddEvent_ControlObject_Return( string strFindName )
	{
		// Return is tagged Run, so it holds later normal steps the same way the run movements do.
		Func<string>				method		= _EventExe.Event_ControlObject_Return;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Return_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Return;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Return_Not_Rotate( string strFindName )
	{
		// Also tagged Run, so its wait ends on the executor's run flag as with Return.
		Func<string>				method		= _EventExe.Event_ControlObject_Return_Not_Rotate;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , false , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Return_Not_Rotate_Immediately( string strFindName )
	{
		Func<string>				method		= _EventExe.Event_ControlObject_Return_Not_Rotate;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strFindName , true , Event_Command.Run ) );
	}
	
	void AddEvent_ControlObject_Active( string strChild )
	{
		// Enqueues the control object's activation call with a child name string; it starts no
		// wait.
		Func<string>			method		= _EventExe.Event_ControlObject_Active;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_ControlObject_Active_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_Active;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	void AddEvent_ControlObject_UnActive( string strChild )
	{
		// Deactivation counterpart, with the same string routing and no wait.
		Func<string>			method		= _EventExe.Event_ControlObject_UnActive;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_ControlObject_UnActive_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_UnActive;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	void AddEvent_ControlObject_Render_Show( string strChild )
	{
		// Enqueues the render show call; it starts no wait.
		Func<string>			method		= _EventExe.Event_ControlObject_Render_Show;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_ControlObject_Render_Show_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_Render_Show;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	void AddEvent_ControlObject_Render_Hide( string strChild )
	{
		// Enqueues the render hide call; it starts no wait.
		Func<string>			method		= _EventExe.Event_ControlObject_Render_Hide;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , false ) );
	}
	
	void AddEvent_ControlObject_Render_Hide_Immediately( string strChild )
	{
		Func<string>			method		= _EventExe.Event_ControlObject_Render_Hide;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, strChild , true ) );
	}
	
	void AddEvent_Damage( int iDamagePercent )
	{
		// The int percent boxes as an int and selects the int branch of Update.
		Func<int>						method		= _EventExe.Event_Damage;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, iDamagePercent , false ) );
	}
	
	
	void AddEvent_Damage_Immediately( int iDamagePercent )
	{
		Func<int>						method		= _EventExe.Event_Damage;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, iDamagePercent , true) );
	}
	
	
	void AddEvent_ActionDamage( int iDamagePercent )
	{
		// Same int routing as AddEvent_Damage but bound to the executor's action-damage call.
		Func<int>						method		= _EventExe.Event_ActionDamage;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, iDamagePercent , false ) );
	}
	
	void AddEvent_ActionDamage_Immediately( int iDamagePercent )
	{
		Func<int>						method		= _EventExe.Event_ActionDamage;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, iDamagePercent , true ) );
	}

	void AddEvent_ResetAttacker()
	{
		// Parameterless reset call with no wait kind.
		Func					method		= _EventExe.Event_ResetAttacker;
		
		_queueCommand.Enqueue( new fcCommandInfo( method , null , false ) );
	}
	
	void AddEvent_ResetAttacker_Immediately()
	{
		Func					method		= _EventExe.Event_ResetAttacker;
		
		_queueCommand.Enqueue( new fcCommandInfo( method , null , true ) );
	}
	
	void AddEvent_ResetTarget()
	{
		// Parameterless reset call with no wait kind.
		Func					method		= _EventExe.Event_ResetTarget;
		
		_queueCommand.Enqueue( new fcCommandInfo( method , null , false ) );
	}
	
	void AddEvent_ResetTarget_Immediately()
	{
		Func					method		= _EventExe.Event_ResetTarget;
		
		_queueCommand.Enqueue( new fcCommandInfo( method , null , true ) );
	}
	
	void AddEvent_Stay( float fStayTime )
	{
		// A null delegate marks this as a timed stay. Update reads fStayTime from m_Value instead
		// of calling anything, then enters the Stay wait.
		Func					method		= null;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, fStayTime , false , Event_Command.Stay ) );
	}
	
	void AddEvent_Stay_Immediately( float fStayTime )
	{
		// The immediate stay starts its timer even while another wait is active and replaces that
		// wait with Stay.
		Func					method		= null;
		
		_queueCommand.Enqueue( new fcCommandInfo( method, fStayTime , true , Event_Command.Stay ) );
	}
	
	/// <summary>
	/// One queued step: the delegate, its single boxed argument or null, the immediate flag and the
	/// wait kind. Update uses whether m_Func and m_Value are null, and the value's runtime type, to
	/// decide how to call it.
	/// </summary>
	class fcCommandInfo
	{
		public System.Delegate		m_Func;
		public object				m_Value;
		public bool					m_bImmediatley;
		
		public Event_Command		m_EventCommand;
		public fcCommandInfo( System.Delegate del , object v , bool bImm ,
		                     Event_Command eCommand = Event_Command.None )
		{
			m_Func			= del;
			m_Value			= v;
			m_bImmediatley	= bImm;
			m_EventCommand	= eCommand;
		}
	}
	
	/// <summary>
	/// Nested delegate types that return nothing. The Add methods build them from executor methods,
	/// and Update casts the stored Delegate back to the same shape.
	/// </summary>
	private delegate void Func();
	private delegate void Func<T>( T arg1 );
} // end of class fcCutSceneEventCommand
