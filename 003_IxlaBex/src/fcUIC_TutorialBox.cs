/*
 * Shows a tutorial dialog with a character face on the left or right, the text beside it, and an
 * optional full-screen background. Awake finds the labels and image holders among the direct
 * children and logs any that are missing. It also sizes the background sprite to the screen,
 * scaled by the TutorialUI anchor. SetMessage destroys the previously created textures and fills
 * one side. Clicking OK broadcasts the handler's string as an event name, or closes the box when
 * there is no handler and auto close was requested.
 */
using System;
using UnityEngine;

public class fcUIC_TutorialBox : MonoBehaviour
{
	UILabel				_scText_Left;
	UILabel				_scText_Right;

	Callback			_Handler;

	bool				_bAutoClose;

	GameObject			_goFace_Left;
	GameObject			_goFace_LeftTexture;

	GameObject			_goFace_Right;
	GameObject			_goFace_RightTexture;

	GameObject			_goBackground;
	GameObject			_goBackgroundTexture;

	GameObject			_goCameraAnchor;
	float				_defaultCameraDepth;

	const string		_DEFAULT_FACE_IMAGE_NAME	= "L_Rebecca01.png";

	void Awake()
	{
		GameObject tutorialBtnOK					= fcUIEventButtonClick.AddCompoent( this.gameObject, "TutorialBtnOK", true, null );
		fcSingleton<fcUIManager>.Instance.SetUILabel( tutorialBtnOK, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		
		// Only direct children are searched. The text checks and the image checks are separate
		// chains, so each child is tested against both.
		foreach(Transform tr in transform)
		{
			if(tr.gameObject.name=="Text_Left")
			{
				_scText_Left			= tr.gameObject.GetComponent<UILabel>();
			}
			else if(tr.gameObject.name=="Text_Right")
			{
				_scText_Right			= tr.gameObject.GetComponent<UILabel>();
			}
			if(tr.gameObject.name=="Image_Left")
			{
				_goFace_Left			= tr.gameObject;
			}
			else if(tr.gameObject.name=="Image_Right")
			{
				_goFace_Right			= tr.gameObject;
			}
			else if(tr.gameObject.name=="BackgroundTexture")
			{
				_goBackground			= tr.gameObject;
			}
		}

		if(_scText_Left==null)
		{
			fcDebug.LogError("Message Box [Text_Left] is null!");
		}
		if(_scText_Right==null)
		{
			fcDebug.LogError("Message Box [Text_Right] is null!");
		}
		if(_goFace_Left==null)
		{
			fcDebug.LogError("Message Box [Image_Left] is null!");
		}
		if(_goFace_Right==null)
		{
			fcDebug.LogError("Message Box [Image_Right] is null!");
		}
		if(_goBackground==null)
		{
			fcDebug.LogError("Message Box [BackgroundTexture] is null!");
		}

		// Requires an object named TutorialUI with an Anchor child whose UIAnchor has a camera.
		// That camera's depth at wake time is kept for SetDefaultCameraDepth.
		GameObject goParent				= GameObject.Find("TutorialUI");
		_goCameraAnchor					= fcSingleton<fcUIManager>.Instance.FindChild( goParent, "Anchor" );
		_defaultCameraDepth				= _goCameraAnchor.GetComponent<UIAnchor>().uiCamera.depth;

		_goBackground.GetComponent<UISprite>().depth			= 1;
		// Dividing by the anchor's scale converts screen pixels to local units: a 1280-pixel-wide
		// screen under an anchor scaled 2 gives a width of 640.
		_goBackground.GetComponent<UISprite>().SetDimensions((int)(Screen.width / _goCameraAnchor.transform.localScale.x),
															 (int)(Screen.height / _goCameraAnchor.transform.localScale.y));
	}
	
	public void SetMessage( string StrMsg, Callback Handler, bool bAutoClose = false, string strFaceName = _DEFAULT_FACE_IMAGE_NAME, fcE_Scenario_Image_Align eAlign = fcE_Scenario_Image_Align.Right, string strBgName = null )
	{
		_Handler			= Handler;
		_bAutoClose			= bAutoClose;

		// 이미지 초기화
		if ( _goFace_LeftTexture ) DestroyObject( _goFace_LeftTexture );
		if ( _goFace_RightTexture ) DestroyObject( _goFace_RightTexture );
		if ( _goBackgroundTexture ) DestroyObject( _goBackgroundTexture );

		// Passing null restores the default face; an empty string shows no face.
		if ( strFaceName == null )
			strFaceName							= _DEFAULT_FACE_IMAGE_NAME;

		//---------------------------------------백그라운드 이미지 설정
		if (strBgName != null && strBgName != String.Empty)
		{
			Texture2D imgTex					= fcSingleton<fcResourceManager>.Instance.Load( strBgName, typeof(Texture2D) ) as Texture2D;
			_goBackgroundTexture				= fcSingleton<fcUIManager>.Instance.CreateTexture( _goBackground, imgTex, false );
			UITexture scBGTexture				= _goBackgroundTexture.GetComponent< UITexture >();
			if (scBGTexture != null)
			{
				scBGTexture.width				= (int)(Screen.width / _goCameraAnchor.transform.localScale.x);
				scBGTexture.height				= (int)(Screen.height / _goCameraAnchor.transform.localScale.y);
			}
		}
		//---------------------------------------백그라운드 이미지 설정

		//---------------------------------------얼굴, 텍스트 이미지 설정
		if( eAlign == fcE_Scenario_Image_Align.Left)
		{
			// Only the chosen side's label is set; the other side keeps any earlier text.
			_scText_Left.text				= StrMsg;
			if( strFaceName.Length > 0 )
			{
				Texture2D imgTex			= fcSingleton<fcResourceManager>.Instance.Load( strFaceName, typeof(Texture2D) ) as Texture2D;
				_goFace_LeftTexture			= fcSingleton<fcUIManager>.Instance.CreateTexture( _goFace_Left, imgTex, false );
			}
		}
		else
		{
			_scText_Right.text				= StrMsg;
			if( strFaceName.Length > 0 )
			{
				Texture2D imgTex			= fcSingleton<fcResourceManager>.Instance.Load( strFaceName, typeof(Texture2D) ) as Texture2D;
				_goFace_RightTexture		= fcSingleton<fcUIManager>.Instance.CreateTexture( _goFace_Right, imgTex, false );
				// The right-side face is turned 180 degrees around the Y axis, which mirrors it
				// horizontally.
				_goFace_RightTexture.transform.Rotate(0, 180, 0);
			}
		}
		//---------------------------------------얼굴, 텍스트 이미지 설정
	}
	
	void Event_Click( string strName )
	{
		if( strName == "TutorialBtnOK" )
		{
			// A set handler takes precedence, so the box is not closed here even when auto close
			// is on.
			if( _Handler != null )
				Messenger.Broadcast( _Handler.ToString() );
			else if( _bAutoClose )
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
		}
	}

	//=============================================================================튜토리얼 카메라 depth 설정
	public	void	SetCameraDepth( float depth )
	{
		_goCameraAnchor.GetComponent<UIAnchor>().uiCamera.depth			= depth;
	}

	public	void	SetDefaultCameraDepth()
	{
		_goCameraAnchor.GetComponent<UIAnchor>().uiCamera.depth			= _defaultCameraDepth;
	}
	//=============================================================================튜토리얼 카메라 depth 설정
}
