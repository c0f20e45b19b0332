/*
 * Shows a raid alarm effect and a Raid button, but only when the player may enter the world boss.
 * ShowEffect styles the button for a dark raid or a normal raid, or hides it for other effect
 * types. It then spawns the matching UI effect at the button's position. Clicking the button
 * closes the effect and changes to the raid or dark raid scene, using _eType from the last
 * ShowEffect to pick the mode.
 */
using IxlaBex;
using UnityEngine;

public class fcUIC_WorldRaidAlarm : MonoBehaviour 
{
	const string _WorldBossStartBtn					= "Raid";

	UIButton _btnRaid									= null;
	UILabel _lbRaid										= null;

	fcEffectObject _scEffect 							= null;
	/// <summary>
	/// Starts at MAX, so a click before any ShowEffect takes the normal raid branch.
	/// </summary>
	fcE_BATTLE_EFFECT _eType							= fcE_BATTLE_EFFECT.MAX;

	public fcE_BATTLE_EFFECT p_eType
	{
		get
		{
			return _eType;
		}
	}

	void Awake()
	{
		fcUIEventButtonClick.AddCompoent( gameObject, _WorldBossStartBtn, true, null);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>( gameObject, _WorldBossStartBtn, ref _btnRaid, false  );
		// The label sits under the Raid button, so _btnRaid must be found first.
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _btnRaid.gameObject, "Label", ref _lbRaid, false  );
		_lbRaid.text	= fcSingleton< fcGameText >.Instance.GetText( "UI_Label_Mission_Raid" );
	}

	public void ShowEffect( fcE_BATTLE_EFFECT eType )
	{
		if( false == fcSingleton< fcPlayerInfo >.Instance.p_IsEnterWorldBoss )
		{
			return;
		}
		
		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, true );
		_eType = eType;
		
		if( eType == fcE_BATTLE_EFFECT.UIDarkRaidAlarm )
		{
			// Normal and hover use the same sprite, so hovering shows no change.
			_btnRaid.normalSprite = _btnRaid.hoverSprite		= "UI_Planet_DarkWorldBossBT";
			_lbRaid.text = fcSingleton< fcGameText >.Instance.GetText( "UI_Label_Mission_DarkRaid" );
			fcSingleton<fcUIManager>.Instance.SetActive( _btnRaid.gameObject, true );
		}
		else if( eType == fcE_BATTLE_EFFECT.UIWorldRaidAlarm3 )
		{
			_btnRaid.normalSprite = _btnRaid.hoverSprite		= "UI_Planet_WorldBossBT";
			_lbRaid.text = fcSingleton< fcGameText >.Instance.GetText( "UI_Label_Mission_Raid" );
			fcSingleton<fcUIManager>.Instance.SetActive( _btnRaid.gameObject, true );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _btnRaid.gameObject, false );
		}
		
		// The effect is parented to the button's parent, placed at the button's local position and
		// moved to this object's layer.
		_scEffect = fcSingleton< fcUIManager >.Instance.CreateUIEffect( eType, _btnRaid.transform.parent.gameObject);
		_scEffect.gameObject.transform.localPosition = _btnRaid.transform.localPosition;
		
		fcSingleton< fcUIManager >.Instance.SetLayer( _scEffect.gameObject, this.gameObject.layer );
	}	
	
	public void CloseEffect()
	{		
		if( _scEffect != null )
		{
			GameObject.Destroy( _scEffect.gameObject );
		}
		
		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
	}


	#region Event Process

	void Event_Click( string strName )
	{
		if( strName == _WorldBossStartBtn )
		{
			// If entry isn't allowed, shows a message naming the required stage grade. The grade's
			// enum number is appended to a text key to find that name, and the alarm stays open.
			if( fcSingleton< fcPlayerInfo >.Instance.p_IsEnterWorldBoss == false )
			{
				string strStageGradeType = fcSingleton<fcGameText>.Instance.GetText( "UI_LABEL_MISSONGRADE_" + ((int)fcSingleton< fcDataManager >.Instance.m_OtherData.m_eEnterWorldBossClearStageGrade ) );
				string strTempText = fcSingleton<fcGameText>.Instance.GetText( "USE_RAID" ).Replace("{StageGradeType}", strStageGradeType );
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( strTempText, fcE_MESSAGEBOX_TYPE.OK );
				
				return;
			}
			
			CloseEffect();
			
			// Dark raid and every other type pass different part arguments to ChangeScene and set
			// the matching mission type.
			if( _eType == fcE_BATTLE_EFFECT.UIDarkRaidAlarm )
			{
				fcSingleton< fcUIManager >.Instance.ChangeScene( 2, 6 );
				fcSingleton< fcUIManager >.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.DarkRaid;
			}
			else
			{
				fcSingleton< fcUIManager >.Instance.ChangeScene( 2, 2 );
				fcSingleton< fcUIManager >.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.Raid;
			}
		}
	}

	#endregion


	/// <summary>
	/// True while the effect spawned by ShowEffect is active in the hierarchy; false before any
	/// ShowEffect.
	/// </summary>
	public bool IsActive()
	{
		if( null != _scEffect )
		{
			return _scEffect.gameObject.activeInHierarchy;
		}
		
		return false;
	}
}
