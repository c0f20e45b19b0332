/*
 * Shows the wanted boss's HP bar and, once per battle, a fury message naming that boss. The bar is
 * filled from the current wanted info by SetData, or from the assigned character by UpdateHP.
 */
using UnityEngine;

public class fcUIB_Battle_Wanted : MonoBehaviour
{
	UISlider _scHP;
	fcCharacterObject _co;
	
	bool _bShownFuryMsg;
	GameObject _goFuryMsg;
	
	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>( this.gameObject, "HPBar", ref _scHP );
		// Called with null here only to fill the bar from the current wanted info before any
		// character is assigned.
		SetData( null );
		
		_goFuryMsg = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "WantedMessage" );
		fcSingleton<fcUIManager>.Instance.SetActive( _goFuryMsg, false );
	}
	
	void Update()
	{
		// Fires once after 595 seconds of battle time, and the flag keeps it from repeating. The
		// message text takes emoticons and has the character's name put in its place, then hides
		// after 4 seconds.
		if( !_bShownFuryMsg && fcBattleManager.Instance.p_fBattleTime > 595f )
		{
			_bShownFuryMsg = true;
			fcDataInfoCharacter dInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( _co.p_iCharacterKey, fcE_DATAINFO_TYPE.Character );
			if( dInfo != null )
			{
				fcSingleton<fcUIManager>.Instance.SetActive( _goFuryMsg, true );
				
				string strMsg = fcSingleton<fcGameText>.Instance.GetText("FURY_WORLDBOSS");
				strMsg = fcSingleton<fcUIManager>.Instance.GetEmoticon( strMsg );
				strMsg = strMsg.Replace("{name}", dInfo.m_strName);
				fcSingleton<fcUIManager>.Instance.SetUILabel( _goFuryMsg, strMsg );
				
				CancelInvoke( "CloseFuryMessage" );
				Invoke( "CloseFuryMessage", 4.0f );
			}
		}
	}
	
	public fcCharacterObject p_co{ get{ return _co; } set{ _co = value; } }

	
	public void SetData( fcCharacterObject co )
	{
		_co = co;
		
		fcWantedInfo info = fcBattleManager.Instance.GetCurrentWantedInfo();
		if( info != null )
		{
			// The bar shows HP as a fraction, so 300 of 1200 gives 0.25.
			_scHP.sliderValue = (float)info.m_iCurWantedHP / (float)info.p_iMaxWantedHP;
		}
	}
	
	public void UpdateHP()
	{
		_scHP.sliderValue = (float)p_co.p_iHP / (float)p_co.p_iMaxHP;
	}

	
	void CloseFuryMessage()
	{
		fcSingleton<fcUIManager>.Instance.SetActive( _goFuryMsg, false );
	}
}
