/*
 * Shows one hero card in a hero list, with its portrait, grade and class badges, experience bar,
 * stats, three skill slots, three item slots, transcendence badge and alive or revive status.
 * Awake caches every child widget once. SetData binds a hero record, resets the card and draws the
 * parts that stay fixed, and Refresh then fills in stats, equipment and state through UpdateUI,
 * which rebuilds an item icon only when its key differs from the cached _itemList. Presses on
 * slots and badges open tooltips, which close on release, and the two checkboxes switch the hero's
 * item set through a network request. Update redraws the revive countdown about once per second.
 */
using UnityEngine;

public class fcUIM_Hero_DragItemInfo_New : MonoBehaviour {
	// UI Object
	const string _Item1	= "Item1";
	const string _Item2	= "Item2";
	const string _Item3	= "Item3";

	const string _Skill1		= "Skill1";
	const string _Skill2		= "Skill2";
	const string _Skill3		= "Skill3";
	const string _Grade			= "GradeIcon";
	const string _ClassType		= "ClassIcon";
	const string _CheckSkill1	= "CheckSkill1";
	const string _CheckSkill2	= "CheckSkill2";

	/// <summary>
	/// Set from the hero's uid in SetData; _EquipmentItem reads it from the selected card to
	/// address the equip request.
	/// </summary>
	public ulong			m_iHeroID;

	GameObject	_goHeroTex;
	GameObject	_goCreateHeroTex;
	GameObject	_goDummyHeroIcon;
	GameObject	_goHeroState;
	GameObject	_goHeroIcon;
	GameObject	_goTranscendBg;
	public GameObject	m_goCenter;
	
	UILabel		_scName;
	UILabel		_scStateText;
	UILabel		_scStateText2;
	UILabel		_scStatusAttack;
	UILabel		_scStatusDefense;
	UILabel		_scStatusHP;
	UILabel		_scStatusATKSpeed;
	UILabel		_scStatusUpgradeSuccessPoint;
	UILabel		_scUILevel;
	
	UISprite	_scClassIcon;
	UISprite	_scGradeIcon;
	UISprite	_scNewHero;
	UISprite	_scReader;
	UISprite	_scCardBG;
	UISprite	_scMaster;
	UISprite	_scAccessoryBG;
	UISprite	_scTranscendCount;

	UIFilledSprite	_scExpGauge;
	
	/// <summary>
	/// Each skill slot has an anchor object, a created icon instance that SetItemSkillData destroys
	/// and replaces, and a data key in which -1 marks an empty slot.
	/// </summary>
	GameObject[]	_goSkillIcon 			= new GameObject[ 3 ];
	GameObject[]	_goSkillIconInst		= new GameObject[ 3 ];
	int[]			_iSkillKey				= new int[ 3 ];

	/// <summary>
	/// Item anchors are paired with their created icon instances; _EquipmentItem maps Item1 to
	/// weapon, Item2 to armor and anything else to accessory.
	/// </summary>
	GameObject	_goItem1;
	GameObject	_goItemInst1;
	GameObject	_goItem2;
	GameObject	_goItemInst2;
	GameObject	_goItem3;
	GameObject	_goItemInst3;
	GameObject	_goSkill3BG;

	UISprite	_scGrade;
	UISprite	_scClassType;

	fcCharacterObject	_co = null;
	
	UISprite	_scEquipArrow;

	/// <summary>
	/// SetBGColor uses the bright colors for a selected card and the dark ones otherwise, with the
	/// blue pair in friend mode.
	/// </summary>
	static Color 		_ItemColor = new Color( 1f, 1f, 1f );
	static Color 		_ItemColorDark = new Color(0.654902f, 0.6627451f, 0.67058825f );
	static Color 		_FriendItemColor = new Color( 0.3882353f, 0.6666667f, 1f );
	static Color 		_FriendItemColorDark = new Color( 0.2f, 0.34117648f, 0.5058824f );
	/// <summary>
	/// The setter only swaps the hero reference and redraws nothing; SetData is the path that
	/// resets the card.
	/// </summary>
	public fcCharacterObject 	p_co	{set { _co = value; } get { return _co; }}
	
	// Cacheing
	fcUIM_Main_Hero_Info	_info;
	public fcUIM_Main_Hero_Info p_info{get{return _info;}}
	UICheckbox				_scChkSkill1;
	UICheckbox				_scChkSkill2;

	/// <summary>
	/// These lookups run once, and the later methods use the cached references without null checks,
	/// so each named child must exist in the card's hierarchy.
	/// </summary>
	void Awake(){
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Name", ref _scName, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_Attack", ref _scStatusAttack, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_Defence", ref _scStatusDefense, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_HP", ref _scStatusHP, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_ATKSpeed", ref _scStatusATKSpeed, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "StateText", ref _scStateText, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "StateText2", ref _scStateText2, false );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_UpgradeSuccessPoint", ref _scStatusUpgradeSuccessPoint, false );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Status_Level", ref _scUILevel, false );

		fcSingleton<fcUIManager>.Instance.FindComponent<UIFilledSprite>( gameObject, "EXPBar", ref _scExpGauge, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, _ClassType, ref _scClassIcon, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, _Grade, ref _scGradeIcon, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "NewHero", ref _scNewHero, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "Reader", ref _scReader, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "HeroCardBG", ref _scCardBG, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "Master", ref _scMaster, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "AccessoryBG", ref _scAccessoryBG, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "TranscendCount", ref _scTranscendCount, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UICheckbox>( gameObject, _CheckSkill1, ref _scChkSkill1, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UICheckbox>( gameObject, _CheckSkill2, ref _scChkSkill2, false );

		_goHeroIcon = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "HeroIcon" );
		_goDummyHeroIcon = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "DummyHeroIcon" );
		_goHeroState = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "State" );
		_goTranscendBg = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "HeroTranscend" );
		m_goCenter = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "Center" );
		_goItem1 = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Item1 );
		_goItem2 = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Item2 );
		_goItem3 = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Item3 );
		_goSkillIcon[0] = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Skill1 );
		_goSkillIcon[1] = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Skill2 );
		_goSkillIcon[2] = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _Skill3 );
		// Grade and class sprites are looked up a second time under the same child names as
		// _scGradeIcon and _scClassIcon.
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, _Grade, ref _scGrade, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, _ClassType, ref _scClassType, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( gameObject, "NotifyArrow", ref _scEquipArrow, false );

		// Event_MouseButtonPress and Event_Click compare their string argument against these same
		// constants, so the names registered here and the names matched there must stay in step.
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Item1, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Item2, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Item3, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Skill1, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Skill2, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Skill3, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _Grade, true );
		fcUIEventButtonPressUP.AddCompoent( gameObject, _ClassType, true );
		fcUIEventButtonClick.AddCompoent( gameObject, _CheckSkill1, true );
		fcUIEventButtonClick.AddCompoent( gameObject, _CheckSkill2, true );
		
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "SkillLabel", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_HeroItem_Skill" ) );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "ItemLabel", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_HeroItem_Item" ) );

		// The attack label is rescaled first, and its new scale is then the base for the other
		// labels' scales.
		_scStatusAttack.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
		_scStatusDefense.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
		_scStatusATKSpeed.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );

		_scStateText.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_HEROSTATUS, _scStatusAttack.transform.localScale );
		_scStateText2.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_HEROSTATUS, _scStatusAttack.transform.localScale );

		_scStatusUpgradeSuccessPoint.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );
		_scUILevel.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_HEROLIST_STATE, _scStatusAttack.transform.localScale );

		_goSkill3BG = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "SkillBG3" );
	}
	
	// Use this for initialization
	public void Start () {
	}

	// 영웅기록에서 사용.
	public void SetData( fcUIM_Main_Hero_Info heroinfo ){
		// The old portrait is destroyed before the null check, so a record without a hero leaves
		// no stale portrait behind.
		_info = heroinfo;
		fcCharacterObject	co	= heroinfo.m_co;
		_co = co;
		if( _goHeroTex != null ){
			Destroy( _goHeroTex );
		}
		
		// With no hero, the collider is disabled so the hidden card takes no clicks, and the
		// method stops before touching any hero data.
		if( co == null ){
			_Clear();
			collider.enabled = false;
			fcSingleton<fcUIManager>.Instance.ShowUI( gameObject, false );
			return;
		}
		collider.enabled = true;
		fcSingleton<fcUIManager>.Instance.ShowUI( gameObject, true );
		// This binds only the fixed parts; stats, items and state stay blank until Refresh runs
		// UpdateUI.
		_Clear();

		m_iHeroID = (ulong)_co.p_iUid;

		_scName.color = fcGAME_TYPE.GetColor(_co.p_CharacterData.m_CharacterData.m_eGradeType);
		_goHeroTex = fcSingleton<fcUIManager>.Instance.CreateTexture(_goHeroIcon, _co.p_StrIconTexture + ".png", true, true, true);
		UITexture tex = _goHeroTex.GetComponent<UITexture>();
		tex.depth = 1;

		_scClassIcon.spriteName = fcUIManager.m_HeroNewUI.GetClassIcon(_co.p_eClassType);
		_scGradeIcon.spriteName = fcGAME_TYPE.GetGradeSpritename( _co.p_CharacterData.m_CharacterData.m_eGradeType );

		// The level cap is 30 plus 3 per transcendence. With transcendence 2 the cap is 36: at
		// level 35 with 450 of 900 exp the bar is half full, and at 36 it is full whatever the
		// exp.
		if (_co.p_iLevel < 30 + 3 * _co.p_iTranscendence)
		{
			_scExpGauge.fillAmount = (float)_co.p_iExp / (float)_co.p_iMaxExp;
		}
		else
		{
			_scExpGauge.fillAmount = 1;
		} 

		fcSingleton<fcUIManager>.Instance.SetActive( _scAccessoryBG.gameObject, (_co.p_iTranscendence > 0)?true:false );

		_scUILevel.text = fcSingleton<fcGameText>.Instance.GetText( "HeroLevelDP" );
		// The level label shows the cap in place of {n}, for example 33 for one transcendence.
		_scUILevel.text = _scUILevel.text.Replace( "{n}", ( 30 + 3 * _co.p_iTranscendence ).ToString() );

		// The collection array is indexed by player index minus one, so m_iPlayerIndex counts from
		// 1; flag 2 shows the master badge, which friend mode always hides.
		if( fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag == 2 && !fcUIManager.m_VisitUI.p_bFriendMode )
			fcSingleton<fcUIManager>.Instance.SetActive( _scMaster.gameObject, true );
		else
			fcSingleton<fcUIManager>.Instance.SetActive( _scMaster.gameObject, false );
		
		_ClearSkill();

		//스킬 상황
		int iIndex = 0;
		// Skills fill the slots in list order, so the list is expected to hold at most three
		// entries, the size of the slot arrays.
		foreach(fcDataInfoSkill skill in _co.p_SkillList)
		{
			SetItemSkillData( _goSkillIcon[iIndex], ref _goSkillIconInst[iIndex], skill.m_iKey, false );
			_iSkillKey[iIndex] = skill.m_iKey;

			iIndex++;
		}

		for (int i = iIndex; i < 3; i++)
		{
			_iSkillKey[i] = -1;
		}

		fcSingleton<fcUIManager>.Instance.SetActive( _scEquipArrow.gameObject, false );
		_scNewHero.gameObject.SetActive( _co.m_bNewHero );
		ShowSelectMark( false );

		// The base background is white for the owner's list and blue in friend mode.
		if (!fcUIManager.m_VisitUI.p_bFriendMode)
			_scCardBG.color = _ItemColor;
		else
			_scCardBG.color = _FriendItemColor;
		
		ShowTranscendBG( true );
	}

	/// <summary>
	/// When false, it hides the badge, the count and the third skill background. With no bound hero
	/// it returns early and changes nothing.
	/// </summary>
	public void ShowTranscendBG( bool bShow )
	{
		if( _co == null ){
			return;
		}

		if( bShow ){
			if (_co.p_iTranscendence > 0){
				fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendBg, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_scTranscendCount.gameObject, true);
				
				// The count picks a numeral sprite by name, so transcendence 2 selects
				// "UI_Numeral_2".
				_scTranscendCount.spriteName = "UI_Numeral_" + _co.p_iTranscendence;
			}
			else{
				fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendBg, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_scTranscendCount.gameObject, false);
			}

			// The third skill background appears only from transcendence 3 up.
			fcSingleton<fcUIManager>.Instance.SetActive(_goSkill3BG, _co.p_iTranscendence >= 3);
		}
		else{
			fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendBg, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scTranscendCount.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_goSkill3BG, false);
		}
	}

	/// <summary>
	/// Destroys the slot's previous icon first, and the ref parameter keeps the caller's instance
	/// field pointing at the new one. Key -1 disables the anchor's collider, so an empty slot
	/// raises no press.
	/// </summary>
	void SetItemSkillData( GameObject goIcon, ref GameObject goIconInst, int iKey , bool bItem )
	{
		Destroy( goIconInst );
		
		if( iKey == -1 ){
			goIcon.collider.enabled = false;
			return;
		}
		
		string	strIcon	= string.Empty;
		goIcon.collider.enabled = true;
		
		// Item
		if( bItem ){
			fcDataInfoItem	dataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( iKey, fcE_DATAINFO_TYPE.Item );
			if( dataItem != null ){
				strIcon = dataItem.m_strIconName + ".png";
			}
		}
		// Skill
		else{
			fcDataInfoSkill	dataSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( iKey, fcE_DATAINFO_TYPE.Skill );
			if( dataSkill != null ){
				strIcon = dataSkill.m_strIconName + ".png";
			}
		}
		
		goIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture( goIcon, strIcon, true, true, true );
		// The "Icon" name lets ClearHeroTexture keep these textures when it removes the others.
		goIconInst.name = "Icon";
	}
	
	/// <summary>
	/// For "Attack", 120 and 15 this gives "Attack : 120[009900](+15)", where the bracket is an
	/// NGUI color tag; a bonus of zero or less gives "Attack : 120".
	/// </summary>
	string _makeStateString( string strState, int iState, int iAddState )
	{
		return strState + " : " + iState + ( iAddState > 0 ? "[009900](+" + iAddState + ")" : string.Empty );
	}
	
	/// <summary>
	/// Empties all three skill slots and marks each key -1 so ShowDescSkillItem ignores presses on
	/// them.
	/// </summary>
	void _ClearSkill()
	{
		for( int i = 0; i < 3; ++i ){
			// 액티브 스킬
			SetItemSkillData( _goSkillIcon[i], ref _goSkillIconInst[i], -1, false );
			_iSkillKey[i] = -1;
		}
	}
	
	void OnEnable(){
	}
	
	/// <summary>
	/// ClearItemData sets the cached keys to -1, so the next UpdateUI rebuilds the icon for any
	/// equipped item, because a real key can't match -1.
	/// </summary>
	void _Clear(){
		_scName.text = string.Empty;
		_scStatusAttack.text = string.Empty;
		_scStatusDefense.text = string.Empty;
		_scStatusHP.text = string.Empty;
		_scStatusATKSpeed.text = string.Empty;
		
		SetItemSkillData( _goItem1, ref _goItemInst1, -1, true );
		SetItemSkillData( _goItem2, ref _goItemInst2, -1, true );
		SetItemSkillData( _goItem3, ref _goItemInst3, -1, true );

		SetDesc( string.Empty );

		_scNewHero.gameObject.SetActive( false );
		ClearItemData();
	}
	
	public void SetDesc( string strDesc ){
		if( strDesc.Length == 0 ){
		}
	}
	
	/// <summary>
	/// The first click on a card selects it in the visit panel or the hero panel, depending on
	/// friend mode; clicking the card that is already selected does nothing beyond the sound, which
	/// plays either way.
	/// </summary>
	void OnClick(){


		if( fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != this )
		{
			if(!fcUIManager.m_VisitUI.p_bFriendMode)
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero( this );
			else
				fcUIManager.m_VisitUI.p_scHeroListDragPanel.SetSelectHero( this );

		}
		else
		{
			// 상세정보
		}
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
	
	/// <summary>
	/// Returns while a tooltip is open, so only one shows at a time. Item slots check the hero's
	/// item entry for null, and skill slots rely on the -1 key check in ShowDescSkillItem.
	/// </summary>
	void Event_MouseButtonPress( string strgoName ){
		if( fcSingleton<fcUIManager>.Instance.IsShowTooltip() ){
			return;
		}
		
		if( _co == null ){
			return;
		}
		
		if( strgoName == _Item1 )
		{
			if (_co.m_Item[0] == null)
				return;

			ShowDescSkillItem( _goItem1, _co.m_Item[0].m_iKey , true );
		}
		else if( strgoName == _Item2 )
		{
			if (_co.m_Item[1] == null)
				return;

			ShowDescSkillItem( _goItem2, _co.m_Item[1].m_iKey , true );
		}
		else if( strgoName == _Item3 )
		{
			if (_co.m_Item[2] == null)
				return;

			ShowDescSkillItem( _goItem3, _co.m_Item[2].m_iKey , true );
		}
		else if( strgoName == _Skill1 )
		{
			ShowDescSkillItem( _goSkillIcon[0], _iSkillKey[0], false );
		}
		else if( strgoName == _Skill2 )
		{
			ShowDescSkillItem( _goSkillIcon[1], _iSkillKey[1], false );
		}
		else if( strgoName == _Skill3 )
		{
			ShowDescSkillItem( _goSkillIcon[2], _iSkillKey[2], false );
		}
		else if( strgoName == _Grade )
		{
			string strGradeToolTip = fcSingleton<fcGameText>.Instance.GetText( "Grade_Desc" );
			strGradeToolTip += " ";
			strGradeToolTip += fcGAME_TYPE.GetGradeString( _co.p_eGrade, true );
			// In NGUI markup "[-]" ends the current color run.
			strGradeToolTip += "[-]";
			fcSingleton<fcUIManager>.Instance.ShowTooltip( strGradeToolTip, Vector3.zero );
		}
		else if( strgoName == _ClassType )
		{
			string strClassTypeToolTip = fcGAME_TYPE.GetClassString( _co.p_eClassType );
			fcSingleton<fcUIManager>.Instance.ShowTooltip( strClassTypeToolTip, Vector3.zero );
		}
	}
	
	/// <summary>
	/// Any release closes the tooltip, whichever child was pressed.
	/// </summary>
	void Event_MouseButtonUp( string strGoName ){
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}
	/// <summary>
	/// Sets every cached item key to -1 so UpdateUI treats each slot as changed.
	/// </summary>
	void ClearItemData()
	{
		for(int i = 0; i < 3; i++)
		{
			_itemList[i] = -1;
		}

	}
	/// <summary>
	/// The two checkboxes choose item set 0 or 1, and both need transcendence 2, which fills the
	/// {n} in the error text.
	/// </summary>
	void Event_Click( string strName )
	{
		if (strName == _CheckSkill1)
		{
			if (_co.p_iTranscendence < 2)
			{
				string msg = fcSingleton<fcGameText>.Instance.GetText("Switching_Item_Error");
				msg = msg.Replace("{n}", (2).ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK, null,0, false);
				return;
			}

			// Clicking the set that is already active checks its box again, so that box can't be
			// unchecked.
			if (_co.p_CharacterData.m_iItemIndex == 0)
			{
				_scChkSkill1.isChecked = true;
				return;
			}

			// The cache is cleared and the index is set locally before the swap request, so the
			// next UpdateUI redraws every item slot and sets the checkboxes from the new index.
			ClearItemData();

			_co.p_CharacterData.m_iItemIndex = 0;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SwapItemSlotReq(_co.p_iUid);
		}
		else if (strName == _CheckSkill2)
		{
			if (_co.p_iTranscendence < 2)
			{
				string msg = fcSingleton<fcGameText>.Instance.GetText("Switching_Item_Error");
				msg = msg.Replace("{n}", (2).ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK, null, 0, false);
				return;
			}

			if (_co.p_CharacterData.m_iItemIndex == 1)
			{
				_scChkSkill2.isChecked = true;
				return;
			}

			ClearItemData();

			_co.p_CharacterData.m_iItemIndex = 1;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SwapItemSlotReq(_co.p_iUid);
		}
	}
	
	/// <summary>
	/// Acts only on OK. It pairs the hero of the selected card with the selected inventory entry
	/// and takes the slot type from this object's name.
	/// </summary>
	void _EquipmentItem( fcE_MESSAGEBOX_CONFIRM_TYPE eType ){
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ){
			// 장비 싱크로
			ulong	hero		= fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.m_iHeroID;
			ulong	inventory	= fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
			fcE_ITEM_TYPE	eItemType = fcE_ITEM_TYPE.Accessory;
			if( gameObject.name == _Item1 ){
				eItemType = fcE_ITEM_TYPE.Weapon;
			}
			else if( gameObject.name == _Item2 ){
				eItemType = fcE_ITEM_TYPE.Armor;
			}
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_EquipItemReq( hero, inventory, (int)eItemType );
			
		}
	}

	/// <summary>
	/// Shows nothing for key -1 or a key with no data record; a skill tooltip is built with the
	/// bound hero.
	/// </summary>
	void ShowDescSkillItem( GameObject goIcon, int iKey , bool bItem )
	{
		if( iKey == -1 ){
			return;
		}

		// Item
		if( bItem ){
			fcDataInfoItem	dataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( iKey, fcE_DATAINFO_TYPE.Item );
			if( dataItem != null ){
				fcSingleton<fcUIManager>.Instance.ShowTooltip( dataItem.GetToolTip(true), Vector3.zero );
			}
		}
		// Skill
		else{
			fcDataInfoSkill	dataSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( iKey, fcE_DATAINFO_TYPE.Skill );
			if( dataSkill != null ){
				fcSingleton<fcUIManager>.Instance.ShowTooltip( dataSkill.GetToolTip( p_co ), Vector3.zero );
			}
		}
	}

	/// <summary>
	/// Without a bound hero nothing is drawn, so UpdateUI can assume _co is set.
	/// </summary>
	public void Refresh(){
		// 아예 처리 않한다
		if( _co == null ){
			return;
		}
		
		UpdateUI();
	}
	
	void UpdateUI(){

		// 무기, 방어구, 장신구 소거

		if (_co.p_iTranscendence >= 2 && !fcUIManager.m_VisitUI.p_bFriendMode)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scChkSkill1.gameObject, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_scChkSkill2.gameObject, true);
			_scChkSkill1.isChecked = _co.p_CharacterData.m_iItemIndex == 0 ? true : false;
			_scChkSkill2.isChecked = _scChkSkill1.isChecked ? false : true;
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scChkSkill1.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scChkSkill2.gameObject, false);
		}

		// Each slot is rebuilt only when the equipped key differs from the cache, so an unchanged
		// item keeps its icon; an empty slot is always cleared and cached as -1.
		if (_co.m_Item[0] != null)
		{
			if (_co.m_Item[0].m_iKey != _itemList[0])
			{
				SetItemSkillData(_goItem1, ref _goItemInst1, _co.m_Item[0].m_iKey, true);
				_itemList[0] = _co.m_Item[0].m_iKey;
			}
			
		}
		else
		{
			SetItemSkillData( _goItem1, ref _goItemInst1, -1, true );
			_itemList[0] = -1;
		}

		if (_co.m_Item[1] != null)
		{
			if (_co.m_Item[1].m_iKey != _itemList[1])
			{
				SetItemSkillData(_goItem2, ref _goItemInst2, _co.m_Item[1].m_iKey, true);
				_itemList[1] = _co.m_Item[1].m_iKey;
			}
		}
		else
		{
			SetItemSkillData(_goItem2, ref _goItemInst2, -1, true);
			_itemList[1] = -1;
		}

		if (_co.m_Item[2] != null)
		{
			if (_co.m_Item[2].m_iKey != _itemList[2])
			{
				SetItemSkillData(_goItem3, ref _goItemInst3, _co.m_Item[2].m_iKey, true);
				_itemList[2] = _co.m_Item[2].m_iKey;
			}
		}
		else
		{
			SetItemSkillData(_goItem3, ref _goItemInst3, -1, true);
			_itemList[2] = -1;
		}


		// For example " Lv.12 Name", with a leading space.
		_scName.text = " Lv." + _co.p_iLevel.ToString() + " " + _co.p_strCharacterName;
		_scStatusAttack.text  = _makeStateString( fcSingleton<fcGameText>.Instance.GetText("Attack"), _co.p_iAttack, _co.m_ItemStates.p_iAttack );
		_scStatusDefense.text = _makeStateString( fcSingleton<fcGameText>.Instance.GetText("Defense"), _co.p_iDefense, _co.m_ItemStates.p_iDefense );
		_scStatusHP.text = _makeStateString( fcSingleton<fcGameText>.Instance.GetText("HP"), _co.p_iMaxHP, _co.m_ItemStates.p_iHP );
		_scStatusATKSpeed.text = _makeStateString( fcSingleton<fcGameText>.Instance.GetText("AttackSpeed"), _co.p_iAttackSpeed, _co.m_ItemStates.p_iAttackSpeed );

		// The upgrade points are shown against a fixed 100, as in "UpgradePoint : 40/100".
		_scStatusUpgradeSuccessPoint.text = fcSingleton<fcGameText>.Instance.GetText("UpgradePoint") + " : " + _co.p_iUpgradePoint + "/" + 100;

		fcSingleton<fcUIManager>.Instance.SetActive( _scNewHero.gameObject, _co.m_bNewHero );
		// The leader badge shows when the hero's uid equals the player's stored leader uid.
		fcSingleton<fcUIManager>.Instance.SetActive( _scReader.gameObject, _co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID );

		// A living hero shows the state box only if it is in the party deck (cyan text) or the PVP
		// deck. The PVP case writes the second label and recolors the first.
		if( p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Alive ){
			_scStateText.text = string.Empty;
			_scStateText2.text = string.Empty;
			fcSingleton<fcUIManager>.Instance.SetActive( _goHeroState, false );
			int iIndex = fcUIManager.m_HeroNewUI.IsDeckHero( p_co );
			if( iIndex > -1 ){
				fcSingleton<fcUIManager>.Instance.SetActive( _goHeroState, true );
				_scStateText.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateInParty" );
				_scStateText.color = Color.cyan;
			}

			if( fcUIManager.m_HeroNewUI.IsPVPDeckHero( p_co ) ){
				fcSingleton<fcUIManager>.Instance.SetActive( _goHeroState, true );
				_scStateText2.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateInPVP" );
				_scStateText.color = new Color( 56/255f, 209/255f, 78/255f );
			}
		}
		else{
			fcSingleton<fcUIManager>.Instance.SetActive( _goHeroState, true );
			_scStateText2.text = string.Empty;
			if( p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Dead ){
				_scStateText.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateDead" );
				_scStateText.color = Color.red;
			}
			else if( p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Revive ){
				_scStateText.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateRevive" );
				// The remaining revive time is truncated to whole seconds before formatting.
				_scStateText.text += "\n" + fcUIManager.m_HeroNewUI.p_scMedicalConfirmPanel.ConvertTime( (int)p_co.p_fReviveRemainTime );
				_scStateText.color = Color.yellow;
			}
			else if( p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.CompleteRevive ){
				_scStateText.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateCompleteRevive" );
				_scStateText.color = Color.green;
			}
		}
	}

	/// <summary>
	/// Puts the new texture under the dummy icon at depth 0, below the portrait's depth 1 set in
	/// SetData, then fades the portrait from white to transparent over 0.5 s. The tween is added
	/// once and reused through Reset, and _goHeroTex must already exist from SetData.
	/// </summary>
	public void SetHeroTexture( Texture tex ){

		_goCreateHeroTex = fcSingleton<fcUIManager>.Instance.CreateTextureTransparent( _goDummyHeroIcon, tex );

		UITexture	texCreate = _goCreateHeroTex.GetComponent<UITexture>();
		texCreate.depth = 0;

		TweenColor tween = _goHeroTex.GetComponent<TweenColor>();


		if (tween == null)
		{
			tween = _goHeroTex.AddComponent<TweenColor>();
			tween.from = Color.white;
			tween.to = new Color(1, 1, 1, 0);
			tween.duration = 0.5f;
		}


		tween.Reset();
		tween.enabled = true;
		tween.Play( true );

	}
	
	/// <summary>
	/// Does nothing unless SetHeroTexture has run. It stops the fade and restores the portrait to
	/// opaque white.
	/// </summary>
	public void ClearHeroTexture(){
		if( _goCreateHeroTex == null )
			return;

		if(_goHeroTex != null)
		{
			TweenColor tween = _goHeroTex.GetComponent<TweenColor>();
			if( tween != null )
			{
				tween.enabled = false;
			}

			UITexture texBackup =  _goHeroTex.GetComponent<UITexture>();
			texBackup.color = Color.white;
		}

		// Every child texture except the slot icons named "Icon" and the portrait is destroyed,
		// which removes the texture made by SetHeroTexture.
		UITexture[] textures = gameObject.GetComponentsInChildren<UITexture>();

		foreach (UITexture tex in textures)
		{
			if ( tex.gameObject.name != "Icon" && tex.gameObject != _goHeroTex)
			{
				Destroy(tex.gameObject);
			}
		}

		ShowTranscendBG( true );
	}

	/// <summary>
	/// Starts above 1 so the first Update in the revive state redraws right away; subtracting 1
	/// keeps the remainder, so 1.03 becomes 0.03.
	/// </summary>
	float	_fAccTime = 10;

	void Update(){
		if( _co == null ){
			return;
		}
		if( _co.p_eAliveState == fcE_HERO_ALIVE_STATE.Revive ){
			_fAccTime += Time.deltaTime;
			if( _fAccTime > 1.0f ){
				_fAccTime = _fAccTime - 1.0f;
				_scStateText.text = fcSingleton<fcGameText>.Instance.GetText( "HeroStateRevive" );
				_scStateText.text += "\n" + fcUIManager.m_HeroNewUI.p_scMedicalConfirmPanel.ConvertTime( (int)p_co.p_fReviveRemainTime );
			}
		}
	}
	/// <summary>
	/// Cached item key per slot, -1 when empty, which UpdateUI compares to skip rebuilding
	/// unchanged icons.
	/// </summary>
	int[]	_itemList = new int[3];
	/// <summary>
	/// Shows the arrow only while an inventory item is selected, and skips accessories for heroes
	/// without transcendence, whose accessory background SetData hides. The arrow's parent moves
	/// over the matching slot, and the arrow bobs from local (0,10,-10) to (0,30,-10).
	/// </summary>
	public void ShowEqutpItemArrow( bool bShow )
	{
		if( _co == null ){
			return;
		}
		// 장착 온/오프만
		if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem != null )
		{
			fcE_ITEM_TYPE eItemType = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;

			if (eItemType == fcE_ITEM_TYPE.Accessory)
			{
				if (_co.p_iTranscendence == 0)
					return;
			}

			fcSingleton<fcUIManager>.Instance.SetActive( _scEquipArrow.gameObject, bShow );
			TweenPosition tween = _scEquipArrow.gameObject.GetComponent<TweenPosition>();

			// 아이템 위치
			if (eItemType == fcE_ITEM_TYPE.Weapon )
			{
				_scEquipArrow.gameObject.transform.parent.position = _goItem1.transform.position;
			}
			else if( eItemType == fcE_ITEM_TYPE.Armor )
			{
				_scEquipArrow.gameObject.transform.parent.position = _goItem2.transform.position;
				tween.from = _goItem2.transform.localPosition;
			}
			else if( eItemType ==  fcE_ITEM_TYPE.Accessory)
			{
				_scEquipArrow.gameObject.transform.parent.position = _goItem3.transform.position;
				tween.from = _goItem3.transform.localPosition;
			}

			tween.from = new Vector3(0, 10, -10);
			tween.to = new Vector3(0, 30, -10);
			tween.Play( true );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _scEquipArrow.gameObject, false );
		}
	}

	/// <summary>
	/// This card's selection is shown only through its background color.
	/// </summary>
	public void ShowSelectMark( bool bShow ){
		// 0410 인벤의 선택효과는 배경색
		SetBGColor( bShow );
	}

	/// <summary>
	/// True gives the bright color and false the dark one, each in the blue variant in friend mode.
	/// </summary>
	void SetBGColor( bool bSelect )
	{
		if (bSelect)
			_scCardBG.color = fcUIManager.m_VisitUI.p_bFriendMode ?  _FriendItemColor : _ItemColor;
		else
			_scCardBG.color = fcUIManager.m_VisitUI.p_bFriendMode ?  _FriendItemColorDark : _ItemColorDark;
	}
}
