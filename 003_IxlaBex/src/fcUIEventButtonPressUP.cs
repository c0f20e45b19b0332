/*
 * Relays NGUI presses. On press down, the object's name goes to the tutorial manager. When a
 * receiver is set, press down and release send Event_MouseButtonPress and Event_MouseButtonUp with
 * that name.
 */
using UnityEngine;

public class fcUIEventButtonPressUP : MonoBehaviour
{
	GameObject _EventReceiver;

	public void SetEventReceiver( GameObject eventReceiver)
	{
		_EventReceiver		= eventReceiver;
	}

	void OnPress( bool bPress )
    {
		//튜토리얼용
		if( bPress )
		{
			fcSingleton<fcTutorialManager>.Instance.ClickButton(gameObject.name);
		}
					
		if( null == _EventReceiver )
		{
			return;
		}
		
		if( bPress )
		{
			// These SendMessage calls use the default options, which require the receiver to have
			// the method.
			_EventReceiver.SendMessage( "Event_MouseButtonPress", gameObject.name );
		}
		else
		{
			_EventReceiver.SendMessage( "Event_MouseButtonUp", gameObject.name );
		}
    }

	public static GameObject AddCompoent( GameObject go, string strObjectName, bool bRegistReceiver = true, GameObject goReceiver = null )
	{
		GameObject			goTarget	= fcSingleton< fcUIManager >.Instance.FindChild( go, strObjectName );
		
		if( null == goTarget )
		{
			Debug.LogError( "Not found child in " + go.name + " : " + strObjectName );
			return null;
		}
		
		// Unlike the single-argument overload, this adds a new component on each call instead of
		// reusing an existing one.
		fcUIEventButtonPressUP		scEvent		= goTarget.AddComponent<fcUIEventButtonPressUP>();
		
		if( true == bRegistReceiver )
		{
			if( null != goReceiver )
			{
				scEvent.SetEventReceiver( goReceiver );
			}
			else
			{
				scEvent.SetEventReceiver( go );
			}
		}
		
		return goTarget;
	}

	public static fcUIEventButtonPressUP AddCompoent( GameObject go )
	{
		fcUIEventButtonPressUP		scEvent		= go.GetComponent<fcUIEventButtonPressUP>();
		if( scEvent != null )
		{
			return scEvent;
		}

		return go.AddComponent<fcUIEventButtonPressUP>();
	}
}
