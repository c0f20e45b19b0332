/*
 * Ad panel of the event scene. Awake wires the close and apply buttons and builds the ad texture
 * from the downloaded advertisement named by fcResourceManager. The texture gets a collider and a
 * click relay so the ad itself can be clicked. Show won't open without that texture and sends the
 * game to the main loading scene instead.
 */
using UnityEngine;
using IxlaBex;

public class fcUIE_Event_AD : MonoBehaviour
{
	const string _CloseButton		= "CloseButton";
	const string _ApplyButton		= "EnjoyButton";

	GameObject _goAdTexture;
	GameObject _goAdInstantTex;

	void Awake()
	{
		_goAdTexture = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "ADTexture" );
		
		GameObject goButton = fcUIEventButtonClick.AddCompoent( gameObject, _CloseButton );
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton< fcGameText >.Instance.GetText( "UI_Label_Event_Close" ) );
		
		goButton = fcUIEventButtonClick.AddCompoent( gameObject, _ApplyButton );
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton< fcGameText >.Instance.GetText( "UI_Label_Event_Apply" ) );
		
		_MakeTexture();
	}

	/// <summary>
	/// Returns early and leaves _goAdInstantTex null when no advertisement name is set or its
	/// texture isn't downloaded. Show then treats the panel as having no ad.
	/// </summary>
	void _MakeTexture()
	{
		if( 0 == fcSingleton<fcResourceManager>.Instance.p_strAdvertisement.Length )
		{
			return;
		}
		
		Texture2D scTexture = fcSingleton<fcResourceManager>.Instance.GetDownTexture2D( fcSingleton<fcResourceManager>.Instance.p_strAdvertisement );
		if( null == scTexture )
		{
			return;
		}
		
		_goAdInstantTex = fcSingleton<fcUIManager>.Instance.CreateTexture( _goAdTexture, scTexture, false );
		_goAdInstantTex.transform.localPosition = _goAdTexture.transform.localPosition;
		
		NGUITools.AddWidgetCollider( _goAdInstantTex );
		
		fcUIEventButtonClick.AddCompoent( gameObject, _goAdInstantTex.name );
	}
	
	public void Show( bool bShow )
	{
		if( null == _goAdInstantTex && bShow )
		{
			fcSingleton<fcGameManager>.Instance.GoToMainLoadingScene();
			
			bShow = false;
		}
		
		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, bShow );
	}

	#region Event Process

	void Event_Click( string strName )
	{
		if( strName == _CloseButton )
		{
			// Dropping the reference means a later Show(true) goes to the main loading scene
			// instead of reopening.
			_goAdInstantTex			= null;
			
			Show( false );
		}
		else if( strName == _ApplyButton )
		{
		}
		else if( null != _goAdInstantTex && strName == _goAdInstantTex.name )
		{
		}
	}
	#endregion
}
