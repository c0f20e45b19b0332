/*
 * Popup that lists a weekly (continuation) quest row and a daily quest row in a draggable list.
 * Awake finds the list object by name, hides the scroll bar, wires the drag panel and close
 * button, and puts a collider on the background. Show(true) adds the two rows, schedules a scroll
 * update and clears the daily-quest notify flag. Show(false) and the close button remove the rows.
 */
using UnityEngine;

public class fcUIM_DailyQuestPanel : MonoBehaviour {
	const string			_ColseButton = "CloseButton";

	//%%PROPERTY_START%%//
	fcUIM_DailyQuest_DragPanel	_scDragPanel;
	GameObject					_DraggableUI;
	/// <summary>
	/// Set to false whenever the popup is shown. It is not set to true in this class.
	/// </summary>
	public bool	m_bReqShowUI = false;
	//%%PROPERTY_END%%//
	
	//%%EVENTTRIGGER_START%%//
	GameObject					_goCloseFocus;
	//%%EVENTTRIGGER_END%%//

	public fcUIM_DailyQuest_DragPanel	p_scDragPanel {
		get {
			return _scDragPanel;
		}
	}
	public GameObject p_goCloseFocus {
		get {
			return _goCloseFocus;
		}
	}

	void Awake() {
		//드래그-일일퀘스트
		_DraggableUI = UnityEngine.GameObject.Find("DragDailyQuestList");
		if (_DraggableUI == null) {
			fcDebug.LogError("Faild find DragDailyQuestList!", "None");
			// An early return leaves _scDragPanel and _goCloseFocus null, and Show then calls into
			// the drag panel without a check.
			return;
		}
		GameObject goScroll = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Scroll Bar");
		fcSingleton<fcUIManager>.Instance.SetActive(goScroll, false);

		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if(panel != null) {
			// Sorting order 1 places this panel's widgets above panels that use a lower order.
			panel.sortingOrder = 1;
		}

		fcSingleton<fcUIManager>.Instance.FindComponent< fcUIM_DailyQuest_DragPanel >(_DraggableUI, "DragUIPanel", ref _scDragPanel);
		_scDragPanel.m_DragUI = _DraggableUI;
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);

		//닫기버튼
		GameObject	goColseUI	= fcUIEventButtonClick.AddCompoent(this.gameObject, _ColseButton);
		//애니메이션
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(
			out	 _goCloseFocus,
			goColseUI,
			new Vector3(-2.0f,2.0f,0.0f),
			new Vector3(0.8f,0.8f,.8f),
			string.Empty,
			2,1
		);
		fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus	, false);

		//닫기 막자.
		GameObject goBG		= fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject	, "BGImage");
		if(goBG != null) {
			// The collider on the background is moved to z -20, toward the camera, so touches on
			// the background hit it instead of widgets behind the popup.
			NGUITools.AddWidgetCollider(goBG);
			BoxCollider		boxCollider;
			boxCollider	= goBG.GetComponent< BoxCollider >();
			boxCollider.center = new Vector3(0.0f, 0.0f, -20.0f);
		}
	}

	/// <summary>
	/// Rows are removed only by Show(false), through OnCloseUI. Each Show(true) adds two new rows.
	/// </summary>
	public void Show(bool bShow) {
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, bShow);
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, bShow);

		if(bShow) {
			//주간퀘스트
			fcUIM_DailyQuestInfo Info	= new fcUIM_DailyQuestInfo();
			// The continuation row carries only its type. Its item reads progress straight from
			// player info.
			Info.m_eType = fcE_DAILYQUEST_TYPE.ContinuationQuest;
			_scDragPanel.AddDragItem(Info, false);

			//일일퀘스트
			Info						= new fcUIM_DailyQuestInfo();
			Info.m_eType = fcE_DAILYQUEST_TYPE.DailyQuest;
			// The daily row carries the quest data key and the current progress value.
			Info.m_iKey	= fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey;
			Info.m_iValue = fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue;
	
			_scDragPanel.AddDragItem(Info, false);

			// The scroll update is scheduled 0.2 seconds later.
			_scDragPanel.UpdateScrollDelay(0.2f);
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.DailyQuest, false);
			m_bReqShowUI = false;
		} else {
			_scDragPanel.OnCloseUI();
		}
	}

	void Event_Click(string strName) {
		if (strName == _ColseButton) {
			fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus	, false);

			Show(false);
		}
	}
}
