/*
 * Drives the time-attack battle HUD: a countdown label, the current and best score, and the
 * current and best clear level. Awake caches the labels, and Init must run before the other
 * methods because it loads the best values from player info and starts a once-per-second
 * UpdateTime loop. UpdateScore is called from outside whenever the score changes; it also restarts
 * the time warning whenever the clear level rises. ResetTime owns the blinking color and scale
 * tweens on the time label, and both the clear-level path and the countdown path switch them on or
 * off.
 */
using UnityEngine;

public class fcUIB_Battle_TimeAttack : MonoBehaviour
{
	UILabel _scTime;
	UILabel _scHighScore;
	
	UILabel _scScore;
	
	UILabel _scHighLevel;
	UILabel _scLevel;

	///  클리어 레벨이 증가되면 타임을 리셋 한다.
	int _iClearLevel;
	int _iHighScore;
	int _iHighLevel;
	
	void Awake()
	{
		// 시간
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "Time", ref _scTime );
		
		// 현재 점수
		GameObject goCurrent = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "Current" );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goCurrent, "Score", ref _scScore );		
		// 최대 점수
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "HighScore", ref _scHighScore );		

		// 현재 클리어 레벨
		goCurrent = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "Level" );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goCurrent, "level", ref _scLevel );
		// 최대 클리어 레벨
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "Highlevel", ref _scHighLevel );		
		
		
		// These two captions come from the localized text table rather than from the prefab.
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "ScoreLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TimeAttack_Score") );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "levelLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TimeAttack_Level") );
	}

	public void Init()
	{	
		// The best values are copied once here, so a new record set during this run keeps
		// highlighting against the old best.
		_iHighScore = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore_HighScore;
		_iHighLevel = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel_HighScore;
		
		_scHighLevel.text = "/ " + fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel_HighScore.ToString();
		_scHighScore.text = "/ " + fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore_HighScore.ToString();
		
		UpdateScore();
		
		
		// Cancelling first stops a second Init from stacking another repeating call.
		CancelInvoke( "UpdateTime" );
		InvokeRepeating( "UpdateTime", 0f, 1f );
		
		
		ResetTime();
	}
	
	public void UpdateScore()
	{
		// Only a change of level resets the timer tween and rewrites the label; the score below is
		// refreshed on every call.
		if( _iClearLevel != fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel )
		{
			_iClearLevel = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel;
			
			// 시간 리셋
			ResetTime();

			// 갱신
			if( _iClearLevel <= _iHighLevel )
			{
				_scLevel.text = _iClearLevel.ToString();
			}
			else
			{
				// An NGUI color tag paints a level above the previous best yellow, and the tag
				// closes after the number.
				_scLevel.text = "[ffff00]" + _iClearLevel.ToString() + "[-]";	
			}
		}

		if( fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore <= _iHighScore )
		{
			_scScore.text = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore.ToString();
		}
		else
		{
			_scScore.text = "[ffff00]" + fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore.ToString() + "[-]";	
		}
		
		// The pop tween is created on first use and keeps the label scale from that moment as its
		// rest size, starting from 1.5 times it. Later calls only rewind it and replay it over 0.3
		// seconds.
		TweenScale scTween = _scScore.gameObject.GetComponent<TweenScale>();
		if( scTween == null )
		{
			scTween = _scScore.gameObject.AddComponent<TweenScale>();
			scTween.from = (_scScore.gameObject.transform.localScale * 1.5f);
			scTween.to = _scScore.gameObject.transform.localScale;
			scTween.duration = 0.3f;
			scTween.method = UITweener.Method.Linear;
			scTween.style = UITweener.Style.Once;
		}
		scTween.ResetToBeginning();
		scTween.Play( true );
	}
	
	
	/// <summary>
	/// Rewinds the score pop and puts the label back at the tween's start scale.
	/// </summary>
	private void Stop()
	{
		TweenScale scTween = _scScore.gameObject.GetComponent<TweenScale>();
		scTween.ResetToBeginning();
		scTween.enabled = false;
		_scScore.gameObject.transform.localScale = scTween.from;
	}
	
	
	
	
	void UpdateTime()
	{
		// Above one second the whole seconds are shown as minutes and two-digit seconds, so a 5 in
		// the seconds slot reads "0:05". At 20 seconds or less the red blink is switched on.
		if( fcBattleManager.Instance.m_fTimeAttackModeTime > 1f )
		{
			int iDay,iHour,iMinute,iSecond;
			fcFormula.ConvertTimeInfoSeconds( (int)fcBattleManager.Instance.m_fTimeAttackModeTime, out iDay, out iHour, out iMinute, out iSecond );
			_scTime.text = iMinute.ToString() + ":" + string.Format("{0:D2}", iSecond);

			if( fcBattleManager.Instance.m_fTimeAttackModeTime <= 20f )
				ResetTime( true );
		}
		else
		{
			_scTime.text = "0 : 00";
			ResetTime( false );
		}
	}
	
	/// <summary>
	/// The tweens are added on first call, with red to white and 1 to 1.5 scale, each ping-ponging
	/// every 0.3 seconds.
	/// </summary>
	void ResetTime( bool bEnable = false )
	{
		TweenColor scColor = _scTime.gameObject.GetComponent<TweenColor>();
		if( scColor == null )
		{
			scColor = _scTime.gameObject.AddComponent<TweenColor>();
			scColor.method = UITweener.Method.Linear;
			scColor.style = UITweener.Style.PingPong;
			scColor.from = new Color(1f,0f,0f,1f);
			scColor.to = new Color(1f,1f,1f,1f);
			scColor.duration = 0.3f;
		}
		
		// The state is only changed when it differs, so the repeated one-second calls don't
		// restart a blink that is already running.
		if( scColor.enabled != bEnable )
		{
			scColor.ResetToBeginning();	
			scColor.enabled = bEnable;
		}
		
		
		
		TweenScale scScale = _scTime.gameObject.GetComponent<TweenScale>();
		if( scScale == null )
		{
			scScale = _scTime.gameObject.AddComponent<TweenScale>();
			scScale.from = new Vector3(1f,1f,1f);
			scScale.to = scScale.from * 1.5f;
			scScale.style = UITweener.Style.PingPong;
			scScale.duration = 0.3f;
			scScale.method = UITweener.Method.Linear;
		}
		
		if( scScale.enabled != bEnable )
		{
			scScale.ResetToBeginning();	
			scScale.enabled = bEnable;
		}
		
		// Turning a tween off leaves the label mid-blink, so its scale and white color are put
		// back by hand.
		if( !bEnable )
		{
			_scTime.gameObject.transform.localScale = new Vector3(1f,1f,1f);
			_scTime.color = new Color(1f,1f,1f,1f);
		}
	}

}
