/*
 * Runs the top panel of a hero screen that pairs a main hero (slot 0) with a sub hero (slot 1) in
 * one of three modes: Upgarde, Combination or Transcend. Awake looks up the two deck icons and
 * four labels by child name. SetMainHero, SetSubHero and SetShow fill the slots and write
 * description, success-rate and mode text. Upgrade, Combination and Transcend check the current
 * pair and build a confirmation string. They then copy the pair into _MainCo and _SubCo and open a
 * dialog whose callback hands that stored pair to the upgrade show panel.
 */
using UnityEngine;

public class fcUIM_Hero_Upgrade_TopPanel : MonoBehaviour {

	UILabel		_scSuccessRate	= null;
	UILabel		_scDesc			= null;
	UILabel		_scDesc2		= null;
	UILabel		_scModeLabel	= null;

	/// <summary>
	/// Pair captured just before a confirmation dialog opens; every confirm callback reads these
	/// fields rather than the icon slots.
	/// </summary>
	fcCharacterObject	_MainCo		= null;
	fcCharacterObject	_SubCo		= null;

	/// <summary>
	/// Fixed at two entries to match the loop in Awake and the 0/1 indexing throughout.
	/// </summary>
	fcUIM_Hero_DeckInfo_New[]	_Icons	=	new fcUIM_Hero_DeckInfo_New[2];

	public fcUIM_Hero_DeckInfo_New p_scMainHero{ get{ return _Icons[ 0 ]; } }
	public fcUIM_Hero_DeckInfo_New p_scSubHero{ get{ return _Icons[ 1 ]; } }
	
	void Awake() { 
		for( int i = 0; i < 2; ++i ) {
			// i = 0 looks up the child "DeckInfo1" and i = 1 looks up "DeckInfo2".
			fcSingleton<fcUIManager>.Instance.FindComponent< fcUIM_Hero_DeckInfo_New >( gameObject, "DeckInfo" + ( i + 1 ).ToString(), ref _Icons[ i ] );
		}

		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >( gameObject, "SuccessRate", ref _scSuccessRate );
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >( gameObject, "Description", ref _scDesc );
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >( gameObject, "Description2", ref _scDesc2 );
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >( gameObject, "ModeLabel", ref _scModeLabel );

		// Both description labels must be found here, since they are dereferenced without a check.
		_scDesc.text = string.Empty;
		_scDesc2.text = string.Empty;
	}

	public void SetMainHero( fcCharacterObject co, fcE_HEROUI_STATE eType ) {
		// SetData runs even for null, which empties the slot; with null the description labels
		// keep their previous text.
		_Icons[0].SetData( co );
		if( co != null ) {
			if( eType == fcE_HEROUI_STATE.Upgarde ) {
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeDesc");
				// Cost comes from the grade type and the current upgrade level, both read back
				// through slot 0 after SetData.
				int needgold = fcFormula.UpgradeGold( _Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType, _Icons[0].p_co.p_iUpgradeLevel );
				_scDesc.text = _scDesc.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(needgold));
				// Upgrade mode leaves _scDesc2 alone; SetSubHero fills it through SetDescription.
				_scDesc.text = _scDesc.text.Replace("{point}", _Icons[0].p_co.p_iUpgradePoint.ToString());
			}
			else if( eType == fcE_HEROUI_STATE.Combination ) {
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("CombinationGradeUP");
				_scDesc2.text = string.Empty;
			}
			else if( eType == fcE_HEROUI_STATE.Transcend ) {
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HeroTranscendDesc");
				int needgold = fcFormula.TranscendGold(_Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
				_scDesc.text = _scDesc.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(needgold));
				_scDesc.text = _scDesc.text.Replace("{count}", _Icons[0].p_co.p_iTranscendence.ToString());
				// {max} is the transcendence cap looked up for the main hero's grade.
				_scDesc.text = _scDesc.text.Replace("{max}", fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence( _Icons[0].p_co.p_eGrade ).ToString() );
				_scDesc2.text = string.Empty;
			}
		}
	}

	public void SetSubHero( fcCharacterObject co, fcE_HEROUI_STATE eType ) {
		// Choosing the main hero again clears slot 1 and the rate label instead of pairing the
		// hero with itself.
		if( co == _Icons[0].p_co ) {
			_Icons[1].SetData( null );
			_scSuccessRate.text = string.Empty;
			return;
		}

		// Every mode branch below reads both slots' heroes, so slot 0 must already hold a hero and
		// co must be non-null.
		_Icons[1].SetData( co );

		if( eType == fcE_HEROUI_STATE.Upgarde ) {
			float rate = fcFormula.UpgradeRate( _Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType, _Icons[1].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
			_scSuccessRate.text = rate.ToString();
			_scSuccessRate.text += "%";

			int failedrate = fcSingleton<fcDataManager>.Instance.m_OtherData.GetUpgradeFailedRate( (int)(_Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType), (int)(_Icons[1].p_co.p_CharacterData.m_CharacterData.m_eGradeType)  );
			// The shown rate is overridden by a green-tagged 100% once the main hero's upgrade
			// points plus the grade-pair value reach 100; for example, 85 + 15 = 100 triggers it,
			// while 85 + 10 keeps the formula rate.
			if (_Icons[ 0 ].p_co.p_iUpgradePoint + failedrate >= 100) {
				_scSuccessRate.text = "[00ff00]100%[-]"; 
			}
			
			SetDescription();
		}
		else if( eType == fcE_HEROUI_STATE.Combination ) {
			// In combination mode, an equal grade shows 100% and anything else shows 0%, with no
			// formula involved.
			if( _Icons[0].p_co.p_eGrade == _Icons[1].p_co.p_eGrade ) {
				_scSuccessRate.text = "100%";
			}
			else {
				_scSuccessRate.text = "0%";
			}
		}
		else if( eType == fcE_HEROUI_STATE.Transcend ) {
			// Transcendence shows 100% only when both slots hold the same character key.
			if( _Icons[0].p_co.p_iCharacterKey == _Icons[1].p_co.p_iCharacterKey ) {
				_scSuccessRate.text = "100%"; 
			}
			else {
				_scSuccessRate.text = "0%"; 
			}
		}
	}

	void	SetDescription() {

		_scDesc2.text =  fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeDesc2");

		// Same grade-pair value used for the 100% check in SetSubHero, substituted for {point}.
		int failedrate = fcSingleton<fcDataManager>.Instance.m_OtherData.GetUpgradeFailedRate( (int)(_Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType), (int)(_Icons[1].p_co.p_CharacterData.m_CharacterData.m_eGradeType)  );
		_scDesc2.text = _scDesc2.text.Replace("{point}", failedrate.ToString() );
	}

	public void SetShow( bool bShow, fcE_HEROUI_STATE eType ) {
		// Visibility changes first; the mode label below is set whether or not the panel is shown.
		fcSingleton<fcUIManager>.Instance.SetActive( gameObject, bShow );
		// For any mode outside the three, the description is built from the current pair before
		// both slots are emptied, so this order matters.
		if( bShow && eType != fcE_HEROUI_STATE.Upgarde && eType != fcE_HEROUI_STATE.Combination && eType != fcE_HEROUI_STATE.Transcend ) {
			SetDescription();

			_Icons[0].SetData( null );
			_Icons[1].SetData( null );
		}

		if( eType == fcE_HEROUI_STATE.Upgarde ) {
			_scModeLabel.text =  fcSingleton<fcGameText>.Instance.GetText("UpgradeLabel");
		}
		else if( eType == fcE_HEROUI_STATE.Combination ) {
			_scModeLabel.text =  fcSingleton<fcGameText>.Instance.GetText("CombinationLabel");
		}	
		else if( eType == fcE_HEROUI_STATE.Transcend ) {
			_scModeLabel.text =  fcSingleton<fcGameText>.Instance.GetText("TranscendLabel");
		}
	}

	public void Upgrade() {
		// Checks run in order: empty slot, level cap, grade order, gold; the first failure shows
		// its message and stops.
		if( _Icons[0].p_co == null || _Icons[0].p_co == null || _Icons[1] == null || _Icons[1].p_co == null ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CannotUpgrade"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		// Upgrade level 5 is the ceiling, so 5 or more is rejected.
		if( _Icons[0].p_co.p_iUpgradeLevel >= 5 ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NoMoreUpgrade"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		// Compares enum order: a sub hero of higher grade than the main is refused, while equal or
		// lower passes.
		if( _Icons[0].p_co.p_eGrade < _Icons[1].p_co.p_eGrade ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedUpgrade_UpperGrade"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		int needgold = fcFormula.UpgradeGold( _Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType, _Icons[0].p_co.p_iUpgradeLevel );
		// CheckGold returning false ends the attempt before any dialog opens.
		if( fcPaymentConfirm.CheckGold( needgold ) == false ) return;

		string cmd = fcSingleton<fcGameText>.Instance.GetText("ConfirmUpgrade");

		string color = fcGAME_TYPE.GetColorForString( _Icons[1].p_co.p_eGrade );
		string grade = fcGAME_TYPE.GetGradeName( _Icons[1].p_co.p_eGrade );
		// Grade name, then the grade color tag, the hero name and "[-]", which closes the color.
		string text = grade + color + _Icons[1].p_co.p_strCharacterName + "[-]";
		
		cmd = cmd.Replace("{Name}", text);
		cmd = cmd.Replace("{Gold}", fcGAME_TYPE.ConvertNumberToString(needgold));

		_MainCo = _Icons[0].p_co;
		_SubCo = _Icons[1].p_co;
		
		if( _MainCo == null || _SubCo == null ) return;
		
		// A sub hero with any upgrade level needs the typed-keyword input UI; one at level 0 gets
		// a plain OK/Cancel box.
		if (_SubCo.p_iUpgradeLevel > 0)
			fcSingleton<fcUIManager>.Instance.ShowInputUI(cmd, ConfirmUpgrade_Comfirm, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"), null);
		else
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(cmd, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmUpgrade );
	}
	
	void ConfirmUpgrade( fcE_MESSAGEBOX_CONFIRM_TYPE eType ) {
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) { 
			// true selects the upgrade path in StartUpgrade; the transcend callback passes false.
			fcUIManager.m_HeroNewUI.p_scUpgradeShowPanel.StartUpgrade( _MainCo, _SubCo, true );
		}
	}

	void ConfirmUpgrade_Comfirm(string str) {
		// The typed string is not examined here; the input UI closes after the upgrade starts.
		fcUIManager.m_HeroNewUI.p_scUpgradeShowPanel.StartUpgrade( _MainCo, _SubCo, true );
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}

	/// <summary>
	/// Unlike Upgrade and Transcend, there is no grade or gold validation here, and an empty
	/// slot returns without showing a message.
	/// </summary>
	public void Combination() {
		// Both names go into one message through {Name1} and {Name2}.
		if( _Icons[0].p_co == null || _Icons[1].p_co == null ) return;
		
		string cmd = fcSingleton<fcGameText>.Instance.GetText("ConfirmCombination");
		
		string color = fcGAME_TYPE.GetColorForString( _Icons[0].p_co.p_eGrade );
		string grade = fcGAME_TYPE.GetGradeName( _Icons[0].p_co.p_eGrade );
		string text = grade + color + _Icons[0].p_co.p_strCharacterName + "[-]";
		
		cmd = cmd.Replace("{Name1}", text);

		color = fcGAME_TYPE.GetColorForString( _Icons[1].p_co.p_eGrade );
		grade = fcGAME_TYPE.GetGradeName( _Icons[1].p_co.p_eGrade );
		text = grade + color + _Icons[1].p_co.p_strCharacterName + "[-]";
		
		cmd = cmd.Replace("{Name2}", text);

		_MainCo = _Icons[0].p_co;
		_SubCo = _Icons[1].p_co;
		
		if( _MainCo == null || _SubCo == null ) return;

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(cmd, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmCombination );
	}
	void ConfirmCombination( fcE_MESSAGEBOX_CONFIRM_TYPE eType ) {
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) {
			// Returns to the main view before the combination presentation starts.
			fcUIManager.m_HeroNewUI.GoMain();
			fcUIManager.m_HeroNewUI.p_scUpgradeShowPanel.StartCombination( _MainCo, _SubCo );
		}
	}

	public void Transcend() {
		if( _Icons[0].p_co == null || _Icons[0].p_co == null || _Icons[1] == null || _Icons[1].p_co == null ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedTranscend"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		// Transcendence needs two copies of the same character key.
		if( _Icons[0].p_co.p_iCharacterKey != _Icons[1].p_co.p_iCharacterKey ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TranscendNotSameHero"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		// Stops once the main hero's count reaches its own p_iMaxTranscendence.
		if( _Icons[0].p_co.p_iTranscendence >= _Icons[0].p_co.p_iMaxTranscendence ) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NoMoreTranscend"), fcE_MESSAGEBOX_TYPE.OK, null );
			return;
		}

		int needgold = fcFormula.TranscendGold( _Icons[0].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
		if( fcPaymentConfirm.CheckGold( needgold ) == false ) return;

		string cmd = fcSingleton<fcGameText>.Instance.GetText("ConfirmTranscend");

		string color = fcGAME_TYPE.GetColorForString( _Icons[1].p_co.p_eGrade );
		string grade = fcGAME_TYPE.GetGradeName( _Icons[1].p_co.p_eGrade );
		string text = grade + color + _Icons[1].p_co.p_strCharacterName + "[-]"; 
	
		cmd = cmd.Replace("{Name}", text);
		cmd = cmd.Replace("{Gold}", fcGAME_TYPE.ConvertNumberToString(needgold));
		
		_MainCo = _Icons[0].p_co;
		_SubCo = _Icons[1].p_co;
		
		if( _MainCo == null || _SubCo == null ) return;
		
		// A sub hero with no upgrade levels and no transcendence gets a plain box. Otherwise a
		// warning is prepended and the keyword input UI is required.
		if (_SubCo.p_iUpgradeLevel == 0 && _SubCo.p_iTranscendence == 0)
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(cmd, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmTranscend );
		else
		{
			cmd = fcSingleton<fcGameText>.Instance.GetText("ConfirmTranscend_SubHeroUpgrade") + "\n" + cmd;
			fcSingleton<fcUIManager>.Instance.ShowInputUI(cmd, ConfirmTranscend_Comfirm, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"), null);
		}
	}
	
	void ConfirmTranscend( fcE_MESSAGEBOX_CONFIRM_TYPE eType ) {
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) { 
			fcUIManager.m_HeroNewUI.p_scUpgradeShowPanel.StartUpgrade( _MainCo, _SubCo, false );
		}
	}
	
	void ConfirmTranscend_Comfirm(string strInput) {
		// Reuses the OK branch so both confirmation routes call StartUpgrade with false, then
		// closes the input UI.
		ConfirmTranscend(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}
}
