/*
 * Relays NGUI clicks. Each click reports the object's name to the tutorial manager. When a
 * receiver is set, it also plays the button sound and sends Event_Click with that name, which
 * receivers use to tell buttons apart. The static helpers find a named child, reuse or add this
 * component and set the receiver, which defaults to the object passed in.
 */
using UnityEngine;

public class fcUIEventButtonClick : MonoBehaviour
{
	GameObject _EventReceiver;

	public int m_iParam1;

    public void SetEventReceiver( GameObject eventReceiver)
	{
		_EventReceiver = eventReceiver;
	}

    /// <summary>
    /// The tutorial hears every click, even with no receiver, but only clicks with a receiver make
    /// a sound. DontRequireReceiver keeps Unity from reporting an error when the receiver has no
    /// Event_Click.
    /// </summary>
    void OnClick()
    {
		//튜토리얼용
		fcSingleton<fcTutorialManager>.Instance.ClickButton(gameObject.name);

		if( null == _EventReceiver )
		{
			return;
		}

		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
		_EventReceiver.SendMessage( "Event_Click", gameObject.name, SendMessageOptions.DontRequireReceiver );
    }

	/// <summary>
	/// Logs and returns null when the child is missing. With bRegistReceiver false, any receiver
	/// already set is kept.
	/// </summary>
	public static GameObject AddCompoent( GameObject go, string strObjectName, bool bRegistReceiver = true, GameObject goReceiver = null )
	{
		GameObject			goTarget	= fcSingleton< fcUIManager >.Instance.FindChild( go, strObjectName );
	
		if( null == goTarget )
		{
			Debug.LogError( "Not found child in " + go.name + " : " + strObjectName );
			return null;
		}
	
		fcUIEventButtonClick	scEvent		= goTarget.GetComponent< fcUIEventButtonClick >();
		
		if( null == scEvent )
		{
			scEvent = goTarget.AddComponent<fcUIEventButtonClick>();
		}
		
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

	/// <summary>
	/// Only makes sure the component exists; no receiver is set.
	/// </summary>
	public static fcUIEventButtonClick AddCompoent( GameObject go )
	{
		fcUIEventButtonClick		scEvent		= go.GetComponent<fcUIEventButtonClick>();
		if( scEvent != null )
		{
			return scEvent;
		}

		return go.AddComponent<fcUIEventButtonClick>();
	}

	public static GameObject AddComponentAndSetReceiver( GameObject parent, GameObject receiver, string objectName )
	{
		GameObject goTarget	= fcSingleton< fcUIManager >.Instance.FindChild( parent, objectName );
	
		if( null == goTarget )
		{
			Debug.LogError( "Not found child in " + parent.name + " : " + objectName );
			return null;
		}
	
		fcUIEventButtonClick scEvent		= goTarget.GetComponent< fcUIEventButtonClick >();
		if( null == scEvent )
		{
			scEvent		= goTarget.AddComponent<fcUIEventButtonClick>();
		}
		
		scEvent.SetEventReceiver( receiver );
		
		return goTarget;
	}
}
