/*
 * Runs a 25-slot attendance reward board. Awake looks up each slot's widgets by child name and
 * puts the current month in the title. Show(true) fills every slot from the event manager's reward
 * table and the player's attendance count, but only while the player's attendance flag is set; any
 * other call hides the panel. The close button clears that flag, hides the panel and starts the
 * main loading scene. Start adds a gray-tinted background texture, and OnEnable/OnDisable destroy
 * it.
 */
using UnityEngine;

public class fcUIE_Event_Attendace : MonoBehaviour {

	/// <summary>
	/// Used both to register the close button's click component and to recognise its name in
	/// Event_Click.
	/// </summary>
	private const string _CloseButton = "CloseButton";

	/// <summary>
	/// Handles to one slot's widgets: reward icon, claimed marking, select frame and count label.
	/// </summary>
	struct fcEventInfo
	{
		public UISprite m_scIcon;
		public UISprite m_scMarking;
		public UISprite m_scSelect;
		public UILabel m_scCount;
	};
	private UILabel	_scTitle;
	private UnityEngine.GameObject 	_goBGTex;
	private UnityEngine.GameObject 	_goBG;
	private UISprite _scTodayMark;
	/// <summary>
	/// Show reads the reward table at every index below this, so that table needs at least 25
	/// entries.
	/// </summary>
	private const int _EVENT_MAX = 25;
	private fcEventInfo[]	_EventList = new fcEventInfo[_EVENT_MAX];

	void Awake () 
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,"Title",ref _scTitle);
		string strTitle = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_AppearEventTitle");
		// The "{n}" placeholder becomes the month number without padding; March gives "3".
		strTitle = strTitle.Replace("{n}",System.DateTime.Now.Month.ToString());
		_scTitle.text = strTitle;

		for(int i = 0 ; i < _EVENT_MAX ; ++i)
		{
			_EventList[i] = new fcEventInfo();
			// Slot children are numbered from 1, so index 0 is "Item1" and index 24 is "Item25".
			UnityEngine.GameObject goRoot = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"Item"+(i+1).ToString());
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goRoot,"Gift",ref _EventList[i].m_scIcon);
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goRoot,"Marking",ref _EventList[i].m_scMarking);
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goRoot,"Select",ref _EventList[i].m_scSelect);
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goRoot,"Count",ref _EventList[i].m_scCount);

			UILabel scLabel = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goRoot,"Label",ref scLabel);
			// Each slot's plain label shows its day number, i + 1.
			scLabel.text = (i+1).ToString();
		}

		UnityEngine.GameObject goCloseButton = fcUIEventButtonClick.AddCompoent (gameObject, _CloseButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel (goCloseButton, fcSingleton<fcGameText>.Instance.GetText("NoticeCornfirm"));

		_goBG = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"BGImage");
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject,"TodayMark",ref _scTodayMark);

	}

	void Event_Click(string strName)
	{
		if( strName == _CloseButton )
		{
			Show(false);
			// With this flag cleared, any later Show(true) takes the hide branch instead of
			// refilling the board.
			fcSingleton<fcPlayerInfo>.Instance.m_bShowAttendanceUI = false;

			fcSingleton<fcGameManager>.Instance.GoToMainLoadingScene();
		}
	}

	public void Show(bool bShow)
	{
		if( fcSingleton<fcPlayerInfo>.Instance.m_bShowAttendanceUI && bShow )
		{
			// The today mark starts hidden and comes back only if some slot's day equals the
			// attendance count.
			fcSingleton<fcUIManager>.Instance.SetActive(_scTodayMark.gameObject,false);

			for(int i = 0 ; i < _EVENT_MAX ; ++i)
			{
				fcE_PRESENT_TYPE iPresentType = (fcE_PRESENT_TYPE)fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i].attendance_type;
				// An Unknown reward hides the icon and count, but the marking and select state
				// below are still set.
				if( fcE_PRESENT_TYPE.Unknown == iPresentType )
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_EventList[i].m_scIcon.gameObject,false);
					fcSingleton<fcUIManager>.Instance.SetActive(_EventList[i].m_scCount.gameObject,false);
				}
				else
				{
					_EventList[i].m_scIcon.spriteName = fcGAME_TYPE.GetPresentIconName(iPresentType);

					switch(iPresentType)
					{
						// Key rewards always show a count of "1", whatever attendance_value holds.
						case fcE_PRESENT_TYPE.HeroKey:		case fcE_PRESENT_TYPE.ItemKey:
							_EventList[i].m_scCount.text = "1";
						break;
						// Grade rewards show the grade name after the color prefix, and "[-]" is
						// NGUI's tag that ends that color.
						case fcE_PRESENT_TYPE.HeroGrade:	case fcE_PRESENT_TYPE.ItemGrade:
						{
							fcE_GRADE_TYPE grade = (fcE_GRADE_TYPE)fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i].attendance_value;
							_EventList[i].m_scCount.text = fcGAME_TYPE.GetColorForString(grade) + fcGAME_TYPE.GetGradeName(grade) + "[-]";						
						}
						break;
						default:
							// Any other reward type shows attendance_value as a plain number.
							_EventList[i].m_scCount.text = fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i].attendance_value.ToString();
						break;
					}
				}

				// Only days strictly before the count are marked. With a count of 5, days 1 to 4
				// are marked, day 5 is today and days 6 onward are unmarked.
				fcSingleton<fcUIManager>.Instance.SetActive(_EventList[i].m_scMarking.gameObject,((i+1) < fcSingleton<fcPlayerInfo>.Instance.m_iAttendanceCount) ? true : false );

				// The slot whose day equals the count is today: its select frame is hidden and the
				// today mark is moved onto it.
				if( (i+1) == fcSingleton<fcPlayerInfo>.Instance.m_iAttendanceCount )
				{
					// Today is here...
					fcSingleton<fcUIManager>.Instance.SetActive(_EventList[i].m_scSelect.gameObject,false);
					fcSingleton<fcUIManager>.Instance.SetActive(_scTodayMark.gameObject,true);


					// Adding the local positions of the select sprite, its parent and its
					// grandparent gives its offset three levels up. This ignores any scale or
					// rotation on those levels.
					Vector3 vLocalPos = _EventList[i].m_scSelect.gameObject.transform.localPosition;
					vLocalPos += _EventList[i].m_scSelect.gameObject.transform.parent.localPosition;
					vLocalPos += _EventList[i].m_scSelect.gameObject.transform.parent.parent.localPosition;

					// Only x and y are moved; the mark keeps its own z.
					_scTodayMark.transform.localPosition = new Vector3(vLocalPos.x, vLocalPos.y, _scTodayMark.transform.localPosition.z);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_EventList[i].m_scSelect.gameObject,true);
				}
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject,false);
		}
	}


	void Start()
	{
		// 배경 Texture를 로드합니다.				
		Texture2D bg = fcSingleton<fcResourceManager>.Instance.Load("HOG_CharacterTotal_Scene01_"+fcGameServiceInfo.SERVICE_TYPE.ToString()+".png", typeof(Texture2D)) as Texture2D;
		if(bg != null)
		{
			_goBGTex = fcSingleton<fcUIManager>.Instance.CreateTexture(_goBG, bg);
			_goBGTex.transform.localPosition = _goBG.transform.localPosition;
			
			UITexture utex = _goBGTex.GetComponent<UITexture>();
			if( utex != null)
			{
				// The texture is dimmed to gray so it sits behind the board.
				utex.color = Color.gray;
			}
		}
	}

	void OnEnable()
	{
		// Start runs only once, after the first enable. On any later enable the texture it made is
		// destroyed here and not created again.
		OnDisable();
	}
	void OnDisable()
	{
		if(_goBGTex != null)
		{
			Object.Destroy(_goBGTex);
		}
	}
}
