/*
 * Fills a rating-info popup's labels from the game text table when it wakes, and hides the popup
 * when its confirm button is clicked. Awake sets up the confirm button through
 * fcUIEventButtonClick and gives it its text. It then numbers the labels found under Text_Left and
 * Text_Right. Event_Click compares the clicked name with the confirm button's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIC_GameRatingPopup : MonoBehaviour
{
	string			_strConfirmButton			= "ConfirmBtn";
	
	void Awake()
	{
		GameObject						goTempObject								= null;
		UILabel							scTempLabel									= null;

		List<GameObject>				arrTempChildObject							= new List<GameObject>();
		List<GameObject>				arrTempObjects								= new List<GameObject>();

		//---------------------------------------------------------확인 버튼
		goTempObject			= fcUIEventButtonClick.AddCompoent( this.gameObject, _strConfirmButton, true, null );
		if( goTempObject != null )
		{
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goTempObject, "Label", ref scTempLabel, false );
			scTempLabel.text				= fcSingleton<fcGameText>.Instance.GetText( "GameRatingInfo_Close" );
		}
		//---------------------------------------------------------확인 버튼

		//---------------------------------------------------------왼쪽 텍스트
		goTempObject			= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "Text_Left" );
		if( goTempObject != null )
		{
			// Each label's text key comes from its position in the found list, counting from 1.
			// For example, the third label found under Text_Left gets the text for
			// "GameRatingInfo_Left_3".
			fcSingleton<fcUIManager>.Instance.FindChilds( goTempObject, "Label", ref arrTempChildObject );

			for( int i = 0; i < arrTempChildObject.Count; i++ )
			{
				arrTempChildObject[ i ].GetComponent<UILabel>().text = fcSingleton<fcGameText>.Instance.GetText( "GameRatingInfo_Left_" + ( i + 1 ) );
			}
		}
		//---------------------------------------------------------왼쪽 텍스트

		//---------------------------------------------------------오른쪽 텍스트
		goTempObject			= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "Text_Right" );
		if( goTempObject != null )
		{
			fcSingleton<fcUIManager>.Instance.FindChilds( goTempObject, "Label", ref arrTempObjects );

			for( int i = 0; i < arrTempObjects.Count; i++ )
			{
				arrTempObjects[ i ].GetComponent<UILabel>().text = fcSingleton<fcGameText>.Instance.GetText( "GameRatingInfo_Right_" + ( i + 1 ) );
			}
		}
		//---------------------------------------------------------오른쪽 텍스트
	}

	/// <summary>
	/// Only the confirm button's name closes the popup; any other name is ignored.
	/// </summary>
	void Event_Click( string strName )
	{
		if( strName == _strConfirmButton )
		{
			SetShow( false );
		}
	}

	public void		SetShow( bool bShow )
	{
		// Showing again reactivates the same object, so the texts set in Awake stay as they were.
		this.gameObject.SetActive( bShow );
	}
}
