/*
 * Shows the reward for clearing a planet. Awake stores this instance in
 * fcUIManager.m_StageRewardMessage and hides the popup. It also caches the widgets, wires the OK
 * button and hides the close button. Show looks up the planet record, chooses the present type and
 * a coloured title, and hands them to SetRewardData. SetRewardData builds the reward label and
 * either shows the sprite icon or spawns a texture icon for HeroKey and ItemKey rewards. Button
 * clicks come back through Event_Click, and either button hides the popup again, so Show depends
 * on Awake having cached the widgets first.
 */
using UnityEngine;

public class fcUIC_StageRewardMessage : MonoBehaviour
{
	const string _strOkButton = "okButton";
	const string _strCancelButton = "CloseButton";

	UISprite _scRewardIcon;
	UILabel _scRewardLabel;
	GameObject _goRewardDummyIcon;
	/// <summary>
	/// Texture icon spawned for a HeroKey or ItemKey reward. SetRewardData destroys the one held
	/// here before building a new one, so this field holds at most one at a time.
	/// </summary>
	GameObject _goRewardInstIcon;

	UILabel _scMessageLabel;
	GameObject _goOkButton;
	GameObject _goCancelButton;

	/// <summary>
	/// Depth for spawned texture icons: one more than the depth fcUIManager reports for the
	/// RewardIcon sprite, so the texture draws above it.
	/// </summary>
	int _iBGDepth;
	#region MonoBehaviour Function

	void Awake()
	{
		fcUIManager.m_StageRewardMessage	= this;
		
		// Starts hidden; Show activates it.
		this.gameObject.SetActive( false );

		fcSingleton< fcUIManager >.Instance.FindComponent<UISprite>( gameObject, "RewardIcon", ref _scRewardIcon, false );
		fcSingleton< fcUIManager >.Instance.FindComponent<UILabel>( gameObject, "RewardNameLabel", ref _scRewardLabel, false );
		
		_goRewardDummyIcon	= fcSingleton< fcUIManager >.Instance.FindChild( gameObject, "RewardDummy" );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Desc", ref _scMessageLabel, false );
		// Makes this object the click receiver for the OK button, so its clicks reach Event_Click
		// under the name "okButton".
		_goOkButton = fcUIEventButtonClick.AddCompoent( gameObject, _strOkButton );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goOkButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_OK" ) );

		// Moves the OK button to x = 0 in its parent, keeping y and z. The close button beside it
		// is hidden below, which leaves OK on its own.
		Vector3 vOkPosition 	= _goOkButton.transform.localPosition;
		vOkPosition.x 			= 0;
		_goOkButton.transform.localPosition	= vOkPosition;

		_goCancelButton = fcUIEventButtonClick.AddCompoent( gameObject, _strCancelButton );
		_goCancelButton.SetActive( false );

		_iBGDepth	= fcUIManager.GetSpriteDepth( gameObject, "RewardIcon" ) + 1;
	}

	void Start()
	{
	}


	/// <summary>
	/// Fills the reward row from a present type and value, appending to strText, which arrives
	/// holding the title. HeroKey and ItemKey treat iValue as a data key, hide the sprite and spawn
	/// a texture instead. Grade types treat iValue as a grade. The default case treats it as a
	/// count: with iValue 500, it appends ConvertNumberToString(500), a space and the type name to
	/// the title.
	/// </summary>
	void SetRewardData( fcE_PRESENT_TYPE eType, int iValue, string strText )
	{
		// Removes the icon left by an earlier call, so repeated Show calls don't stack textures.
		if( null != _goRewardInstIcon )
		{
			GameObject.Destroy( _goRewardInstIcon );
			_goRewardInstIcon	= null;
		}

		fcE_GRADE_TYPE eGrade	= fcE_GRADE_TYPE.Normal;
		bool bShowIcon	= true;

		switch( eType )
		{
		// Unknown clears the text, including the title passed in, and hides the sprite.
		case fcE_PRESENT_TYPE.Unknown:
			bShowIcon		= false;
			strText			= string.Empty;
			break;
		case fcE_PRESENT_TYPE.HeroKey:
			{
				// iValue is a character key here. The record's grade colours the label, and its
				// icon name with ".png" appended becomes the texture.
				fcDataInfoCharacter scData	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( iValue, fcE_DATAINFO_TYPE.Character );
				eGrade		= scData.m_eGradeType;
				bShowIcon	= false;
				strText 	+= fcGAME_TYPE.GetGradeName( eGrade ) + " " + scData.m_strName;
				_goRewardInstIcon	= fcSingleton<fcUIManager>.Instance.CreateTexture( _goRewardDummyIcon, scData.m_strIconName + ".png", true, false, false );
				_goRewardInstIcon.GetComponent< UITexture >().depth	= _iBGDepth;
			}
			break;
		case fcE_PRESENT_TYPE.ItemKey:
			{
				fcDataInfoItem scData	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( iValue, fcE_DATAINFO_TYPE.Item );
				eGrade		= scData.m_eGradeType;
				bShowIcon	= false;
				strText 	+= fcGAME_TYPE.GetGradeName( eGrade ) + " " + scData.m_strName;
				_goRewardInstIcon	= fcSingleton<fcUIManager>.Instance.CreateTexture( _goRewardDummyIcon, scData.m_strIconName + ".png", true, false, false );
				_goRewardInstIcon.GetComponent< UITexture >().depth	= _iBGDepth;
				// Items also get a grade effect attached to the new texture.
				fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade( scData.m_eGradeType, _goRewardInstIcon );
			}
			break;
		case fcE_PRESENT_TYPE.HeroGrade:
			// For grade rewards, iValue is the grade itself, cast directly to fcE_GRADE_TYPE.
			eGrade	= (fcE_GRADE_TYPE) iValue;
			strText	= strText + fcGAME_TYPE.GetGradeName( eGrade ) + " " + fcGAME_TYPE.GetGradeString( eGrade, true ) + " " + fcGAME_TYPE.GetPresentTypeString( eType );
			break;
		case fcE_PRESENT_TYPE.ItemGrade:
			eGrade	= (fcE_GRADE_TYPE) iValue;
			strText	= strText + fcGAME_TYPE.GetGradeName( eGrade ) + " " + fcGAME_TYPE.GetGradeString( eGrade, true ) + " " + fcGAME_TYPE.GetPresentTypeString( eType );
			break;
		case fcE_PRESENT_TYPE.RewardHero:
		// These two types append only the type name, with no count or grade.
		case fcE_PRESENT_TYPE.RandomBox:
			strText += fcGAME_TYPE.GetPresentTypeString( eType );
			break;
		default:
			strText 	+= fcGAME_TYPE.ConvertNumberToString( iValue ) + " " + fcGAME_TYPE.GetPresentTypeString( eType );
			break;
		}

		_scRewardIcon.gameObject.SetActive( bShowIcon );
		_scRewardIcon.spriteName	= fcGAME_TYPE.GetPresentIconName( eType );
		_scRewardLabel.text			= strText;
		// Label colour follows the grade; cases that never set eGrade keep Normal.
		_scRewardLabel.color		= fcGAME_TYPE.GetColor( eGrade );
	}

	#endregion


	/// <summary>
	/// Returns without showing anything if the planet key has no record. When bClearedPlanet is
	/// true, the reward type is always Carat with the planet's present value and the repeat-reward
	/// title. Otherwise the planet's own present type is used. The title is wrapped in NGUI colour
	/// tags and ends with a newline, so the reward name starts on the next line.
	/// </summary>
	public void Show( string strMessage, int iPlanetKey, bool bClearedPlanet )
	{
		fcDataInfoPlanet scPlanetData		= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>( iPlanetKey, fcE_DATAINFO_TYPE.Planet );

		if( null == scPlanetData )
		{
			return;
		}

		fcE_PRESENT_TYPE eType	= (fcE_PRESENT_TYPE)( ( true == bClearedPlanet ) ? fcE_PRESENT_TYPE.Carat : scPlanetData.m_ePresentType );
		string strRewardTitle	= "[ffff00]" + fcSingleton< fcGameText >.Instance.GetText( ( true == bClearedPlanet ) ? "Msg_ClearPlanetRepeatReward" : "Msg_ClearPlanetReward" ) + "[-]\n";

		SetRewardData( eType, scPlanetData.m_iPresentValue, strRewardTitle );

		this.gameObject.SetActive( true );
		_scMessageLabel.text 	= strMessage;


		// Only a HeroKey or ItemKey reward leaves a texture icon. It is sized to match the dummy
		// widget and its scale is reset to 1.
		if( null != _goRewardDummyIcon && null != _goRewardInstIcon )
		{
			fcUIManager.SetWidgetSize( _goRewardDummyIcon.gameObject, _goRewardInstIcon.gameObject );
			_goRewardInstIcon.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
	}

	#region Event Process

	/// <summary>
	/// Both buttons close the popup; they are told apart by the child name that
	/// fcUIEventButtonClick sends.
	/// </summary>
	void Event_Click( string strName )
	{
		if( strName == _strOkButton )
		{
			 fcSingleton< fcUIManager >.Instance.SetActive( this.gameObject, false );
		}
		else if( strName == _strCancelButton )
		{
			 fcSingleton< fcUIManager >.Instance.SetActive( this.gameObject, false );
		}
	}

	#endregion

}
