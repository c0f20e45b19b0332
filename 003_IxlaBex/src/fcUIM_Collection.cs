/*
 * Runs the collection screen, which shows either an achievement list or a hero board in a shared
 * draggable list. _Awake first registers the instance in fcUIManager.m_Collection, which the drag
 * panel reads to find its scroll view and clipping anchors. It then wires the drag panel, preview,
 * close button and the two sub-panels. _ChangeScene hides both sub-panels and shows only the one
 * chosen by iPart. The close button returns to scene 0, and _CloseScene hides everything and
 * clears the new-achievement marks.
 */
using UnityEngine;

public class fcUIM_Collection : fcUIScene {

	//%%PROPERTY_START%%//
	//%%PROPERTY_END%%//

	//%%EVENTTRIGGER_START%%//
	private fcUIM_Collection_DragUIPanel	_scDragPanel;
	/// <summary>
	/// Found by scene name in _Awake and handed to the drag panel as its m_DragUI. ShowDragUI
	/// toggles it later.
	/// </summary>
	private GameObject						_DraggablelUI;
	private fcUIM_Collection_HeroPreview	_scPreview;
	private fcUIM_Collection_Achievement	_scAchievement;
	private fcUIM_Collection_Hero			_scHero;
	private GameObject						_goCloseFocus;
	/// <summary>
	/// Child name that gets the click component, and the same string Event_Click compares against.
	/// </summary>
	public string							_CloseButton = "CloseButton";
	//%%EVENTTRIGGER_END%%//

	public fcUIM_Collection_DragUIPanel p_scDragPanel {
		get {
			return _scDragPanel;
		}
	}
	public GameObject p_DraggableUI {
		get {
			return _DraggablelUI;
		}
	}
	public fcUIM_Collection_HeroPreview p_scPreview {
		get {
			return _scPreview;
		}
	}
	public fcUIM_Collection_Achievement	p_scAchievement {
		get {
			return _scAchievement;
		}
	}
	public fcUIM_Collection_Hero p_scHero {
		get {
			return _scHero;
		}
	}
	public GameObject p_goCloseFocus {
		get {
			return _goCloseFocus;
		}
	}
	/// <summary>
	/// If "DragHeroCollection" is not found, this returns early. The drag panel, preview, close
	/// focus, achievement and hero fields then stay unassigned, and _ChangeScene and _CloseScene
	/// use them without null checks.
	/// </summary>
	protected override void _Awake() {
		//%%UICODE_START%%//
		fcUIManager.m_Collection = this;
		//드래그-캐릭터 컬렉션
		_DraggablelUI = UnityEngine.GameObject.Find("DragHeroCollection");
		if (_DraggablelUI == null) {
			fcDebug.LogError("Faild find DragMailList!", "None");
			return;
		}

		fcSingleton<fcUIManager>.Instance.FindComponent< fcUIM_Collection_DragUIPanel >(_DraggablelUI, "DragUIPanel", ref _scDragPanel);
		_scDragPanel.m_DragUI = _DraggablelUI;
		// The list starts hidden, and only ShowDragUI shows it again.
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI	, false);

		//캐릭터 프리뷰
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_HeroPreview>(this.gameObject, "HeroPreview", ref _scPreview);

		GameObject goBB = fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseButton);
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(
			out	 _goCloseFocus,
			goBB,
			new Vector3(-2.0f,2.0f,0.0f),
			new Vector3(0.8f,0.8f,.8f),
			string.Empty,
			6,0
		);
		// The focus effect starts hidden and is hidden again when the close button is clicked.
		fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus	, false);

		//드래그 카메라 셋팅
		GameObject goCenterUI = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "CenterUI");
		// Goes through the static set at the top of _Awake, which refers to this instance, so it
		// reaches the same _scDragPanel.
		fcUIManager.m_Collection.p_scDragPanel.SetDragCamera(goCenterUI);

		//업적
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_Achievement>(this.gameObject, "Achievement", ref _scAchievement);
		//영웅보드
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Collection_Hero>(this.gameObject, "HeroCollection", ref _scHero);
		//%%UICODE_END%%//
	}
	/// <summary>
	/// iPart 0 selects the achievement list, and any other value selects the hero board with its
	/// own stored p_iCollectionPart. Both panels are hidden first, so exactly one is visible
	/// afterwards.
	/// </summary>
	protected override void _ChangeScene(int iPart) {
		fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(true, true, "Stage01_Kepler22b.png");

		fcSingleton<fcUIManager>.Instance.SetActive(this._scPreview.gameObject	, false);

		p_scAchievement.Show(false);
		p_scHero.Show(false);

		//목록은 일단 갱신.
		if(iPart == 0) {
			// The cached list is emptied before the request goes out, so it only holds entries
			// that arrive after this scene change.
			fcSingleton<fcPlayerInfo>.Instance.m_AchievementList.Clear();
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetPlayerAchievementReq();
			p_scAchievement.Show(true);
			p_scAchievement.Init();
		} else {
			p_scHero.Show(true);
			p_scHero.Init(p_scHero.p_iCollectionPart);
		}

		// Resets the drag camera after the visible panel has switched.
		p_scDragPanel.InitCameraPos();
	}
	/// <summary>
	/// Only the close button acts here: it hides the focus effect and goes to scene 0, part 0.
	/// </summary>
	void Event_Click(string strName) {
		if (strName == _CloseButton) {
			fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus	, false);
			fcSingleton<fcUIManager>.Instance.ChangeScene( 0 , 0);
		}
	}
	/// <summary>
	/// Turns off the same backdrop image that _ChangeScene turned on.
	/// </summary>
	protected override void _CloseScene() {
		fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(false, true, "Stage01_Kepler22b.png");

		//new 마크 출력 분기 갱신
		foreach( var info in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values )
		{
			// Cleared on every owned character, so no new mark remains after leaving the screen.
			info.m_bNewHeroAchievement = false;	
		}

		_scDragPanel.OnCloseUI();
		fcSingleton<fcUIManager>.Instance.SetActive(this._scPreview.gameObject	, false);
		_scAchievement.Show(false);
		_scHero.Show(false);
	}

	/// <summary>
	/// Hiding also calls OnCloseUI, which deletes every list item. Showing adds no items.
	/// </summary>
	public void ShowDragUI(bool bShow) {
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI	, bShow);
		if (bShow == false) {
			p_scDragPanel.OnCloseUI();
		}
	}
}
