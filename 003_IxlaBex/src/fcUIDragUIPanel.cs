/*
 * Base component for a scrollable list whose items are children laid out by an NGUI UITable on
 * this object and viewed through a separate drag camera. AddDragItem instantiates the prefab named
 * by _strPrefab under this object, links it to the drag camera and hands it with its data to the
 * _AddDragItem hook. UpdateScroll then lays out the table and measures the scroll range from the
 * camera start position to the last child. It shows the scroll helper only when the panel is
 * larger than the camera view. The delayed variants call methods by name through Invoke, and
 * OnDisable cancels a pending UpdateScroll.
 */
using UnityEngine;
using System.Collections.Generic;


public class fcUIDragItem
{
	public string m_text = string.Empty;
}

public class fcUIDragUIPanel : MonoBehaviour
{
	/// <summary>
	/// Optional scroll helper; when null, UpdateScroll only lays out the table.
	/// </summary>
	protected fcScroll_ListView _scScroll;
	public GameObject m_DragUI;
	public GameObject m_goDragCam;
	public GameObject m_goDragCamStartPos;

	/// <summary>
	/// When true, later items get smaller name numbers so they sort before earlier ones, and
	/// _goLastAddItem keeps the first item added instead of the newest.
	/// </summary>
	protected bool _bAddItemSortedInverse;
	
	/// <summary>
	/// Item the scroll range is measured to; UpdateScroll replaces it with the table's last child
	/// whenever the table has children.
	/// </summary>
	protected GameObject _goLastAddItem;
	
	/// <summary>
	/// Prefab loaded on the first AddDragItem and reused for every later item.
	/// </summary>
	protected GameObject	_goResObj;
	protected string		_strPrefab = string.Empty;	
	/// <summary>
	/// Next sequence number for item name prefixes; starts at 1, and AllDeleteItem resets it to 0.
	/// </summary>
	protected int			_iAddItemCount = 1;
	
	/// <summary>
	/// Camera position saved by UpdateScrollDelayFinishPos and restored by _UpdateCameraPosToTarget
	/// after the delay.
	/// </summary>
	protected Vector3		_vTargetPos = Vector3.zero;
	
	void		Awake()
	{
		// Looks up DragCam under m_DragUI only when no camera was assigned, then snaps the camera
		// to its start position before the subclass hook runs.
		if (m_goDragCam == null)
		{
			m_goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(m_DragUI, "DragCam");
		}
		
		InitCameraPos();
		_Awake();
	}
	
	void Start()
	{
		_Start();
	}
		
	public void AddDragItem(object data, bool bReposition = true)
	{
		// Nothing is added while this object is inactive or no prefab name is set; pass
		// bReposition false when adding many items and call UpdateScroll once afterwards.
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		
		if ( 0 == _strPrefab.Length )
		{
			return;
		}
		
		if (_goResObj == null)
		{
			_goResObj = fcSingleton<fcResourceManager>.Instance.LoadPrefab(_strPrefab);
		}
		
		GameObject goAddItem = (GameObject)GameObject.Instantiate(_goResObj);
		goAddItem.name = _goResObj.name;
		goAddItem.transform.localPosition = gameObject.transform.localPosition;
		
		//추가 아이템이 n번째인지 표시
		int iNameSortedIndex = _iAddItemCount++;
		// Example: with inverse sorting off, the first item gets index 1 and the prefix "01". With
		// it on and the counter at 4, the counter becomes 5 and the index is 10000000 - 5 =
		// 9999995, so each later item gets a smaller number.
		if ( _bAddItemSortedInverse )
		{
			iNameSortedIndex = 10000000 - _iAddItemCount;
			if ( null == _goLastAddItem )
			{
				_goLastAddItem = goAddItem;
			}
		}
		else
		{
			_goLastAddItem = goAddItem;
		}

		// D2 pads indices below 10 with a leading zero, so prefixes "01" to "99" compare by name
		// in numeric order.
		goAddItem.name = string.Format("{0:D2}", iNameSortedIndex) + goAddItem.name;
		
		fcSingleton<fcUIManager>.Instance.SetLayer(goAddItem, gameObject.layer);
		goAddItem.transform.parent = gameObject.transform;
		// Reparenting keeps the world scale and so can change the local scale, which is why the
		// scale is reset to one afterwards.
		goAddItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		SetDragCamera(goAddItem);
		_AddDragItem(goAddItem, data);
		
		if ( bReposition )
		{
			UpdateScroll();
		}
	}
	
	public void UpdateScroll()
	{
		// UpdateScroll re-enables the drag camera, which the delayed variants disable until this
		// runs.
		if (m_goDragCam == null)
			return;
		
		fcSingleton<fcUIManager>.Instance.SetActive(m_goDragCam, true);
		
		UITable tb;
		tb = gameObject.GetComponent<UITable>();
		tb.Reposition();
		
		if (_scScroll != null)
		{
			GameObject goLastItem = null;
			
			// The table's last child is taken as the end of the list, overriding what AddDragItem
			// stored; with no children the stored item is kept, and if that is null too the method
			// stops.
			List<Transform> listChildObject = tb.GetChildList();
			int iLastIndex = listChildObject.Count - 1;
			if (iLastIndex > -1)
			{
				_goLastAddItem = listChildObject[iLastIndex].gameObject;
			}

			goLastItem = _goLastAddItem;
			
			if (goLastItem == null)
				return;
			
			// The scroll end is the last item's position pulled back by the offset that keeps the
			// camera's view inside the panel bounds.
			Vector3 vCameraOffset = GetCameraOffset(goLastItem.transform.position);
			
			_scScroll.SetInfo(m_goDragCam.transform, m_goDragCamStartPos.transform.position, goLastItem.transform.position - vCameraOffset);
			
			// The scroll helper is shown only when the panel is larger than the camera view in
			// width or height.
			if (IsPanelRecttInCameraRect() == false)
			{
				if (_scScroll.gameObject.activeInHierarchy == false)
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_scScroll.gameObject, true);
				}
			}
			else
			{
				if (_scScroll.gameObject.activeInHierarchy == true)
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_scScroll.gameObject, false);
				}
			}
		}
		
	}
	
	protected Vector3 GetCameraOffset(Vector3 vRectCenter)
	{
		// Returns the NGUIMath.ConstrainRect offset between the panel's world bounds and the
		// camera's view as it would be if centred on vRectCenter; returns zero when there is no
		// camera. The viewport rect is scaled to screen pixels before it is converted to world
		// points.
		if (m_goDragCam == null)
			return Vector3.zero;
		
		// 패널 영역
		Bounds panelbounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
		
		// 드래그 카메라 뷰 영역
		Camera cDragCam = m_goDragCam.GetComponent<Camera>();
		Rect dragcamrect = cDragCam.rect;
		Vector3 dragcamMin = new Vector3(dragcamrect.xMin * Screen.width, dragcamrect.yMin * Screen.height, 0);
		Vector3 dragcamMax = new Vector3(dragcamrect.xMax * Screen.width, dragcamrect.yMax * Screen.height, 0);

		Vector3 orgcamPos = m_goDragCam.transform.position;
		// Moving the camera for a moment makes ScreenToWorldPoint give the view corners as seen
		// from vRectCenter; the original position is put back right after, so the call leaves the
		// camera where it was.
		m_goDragCam.transform.position = vRectCenter;
		dragcamMin = cDragCam.ScreenToWorldPoint(dragcamMin);
		dragcamMax = cDragCam.ScreenToWorldPoint(dragcamMax);
		m_goDragCam.transform.position = orgcamPos;
		
		Vector3 vMin = new Vector3(panelbounds.min.x, panelbounds.min.y, 0);
		Vector3 vMax = new Vector3(panelbounds.max.x, panelbounds.max.y, 0);
		
		return NGUIMath.ConstrainRect(vMin, vMax, dragcamMin, dragcamMax);
	}
	
	protected bool IsPanelRecttInCameraRect()
	{
		// 패널 영역
		Bounds panelbounds = NGUIMath.CalculateRelativeWidgetBounds(transform);

		// 드래그 카메라 뷰 영역
		Camera cDragCam = m_goDragCam.GetComponent<Camera>();
		Rect dragcamrect = cDragCam.rect;
		Vector3 dragcamMin = new Vector3(dragcamrect.xMin * Screen.width, dragcamrect.yMin * Screen.height, 0);
		Vector3 dragcamMax = new Vector3(dragcamrect.xMax * Screen.width, dragcamrect.yMax * Screen.height, 0);
		Vector2 Camsize = dragcamMax - dragcamMin;
		
		Vector2 vMin = new Vector2(panelbounds.min.x, panelbounds.min.y);
		Vector2 vMax = new Vector2(panelbounds.max.x, panelbounds.max.y);
		Vector2 PanelSize = vMax - vMin;
	
		if ( PanelSize.x > Camsize.x || PanelSize.y > Camsize.y )
		{
			return false;
		}
		
		return true;
	}
	
	public void AllDeleteItem(bool bResetCamPos = true)
	{
		foreach (Transform t in gameObject.transform)
		{
			// Destroy takes effect only at the end of the frame, so DetachChildren is what empties
			// the hierarchy at once, before the table or the next add looks at it.
			Destroy(t.gameObject);
		}
		gameObject.transform.DetachChildren();
	
		_DeleteItemAll();
		if ( bResetCamPos )
		{
			InitCameraPos();
		}
		_goLastAddItem = null;
		
		// The counter restarts at 0 here, so the next item added without inverse sorting gets the
		// prefix "00".
		_iAddItemCount = 0;
	}
	
	public void ShowAllItem(bool bShow)
	{
		foreach (Transform t in gameObject.transform)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(t.gameObject, bShow);
		}
	}
	
	public void DeleteItem(GameObject go, bool bUpdateScroll = true)
	{
		if (go == null)
		{
			return;
		}
		
		// Destroy is deferred, so the item is detached first to keep the table from laying it out
		// again.
		go.transform.parent = null;
		Destroy(go);
		if ( bUpdateScroll )
		{
		UITable tb = gameObject.GetComponent<UITable>();
		// repositionNow is set around the call so the table lays itself out again straight away,
		// without the item detached above.
		tb.repositionNow = true;
		tb.Reposition();
		tb.repositionNow = false;
		// After the new layout the draggable camera recomputes its bounds and springs back inside
		// them rather than jumping, then the scroll range is rebuilt.
		UIDraggableCamera c = m_goDragCam.GetComponent<UIDraggableCamera>();
		c.RefreshBounds();
		c.ConstrainToBounds(false);
		
		UpdateScroll();
		}
	}
		
	/// <summary>
	/// Axes SetCameraTarget may change: for x the camera keeps its current y, and for y it keeps
	/// its current x.
	/// </summary>
	public enum fcE_MOVE_CAMERA_TYPE
	{
		x,
		y,
		xy,
	}
	
	public void	SetCameraTarget(
		Vector3 vTargetPos,
		bool imediately = false,
		bool bIgnoreOffset = false,
		fcE_MOVE_CAMERA_TYPE eMoveType = fcE_MOVE_CAMERA_TYPE.xy)
	{
		// When not immediate, a SpringPosition, added on first use, animates the camera in world
		// space regardless of time scale. The immediate path moves the camera directly and skips
		// the offset and the fixed z of -0.01 when bIgnoreOffset is true.
		Vector3 vCameraOffset = GetCameraOffset(vTargetPos);

		SpringPosition sp = m_goDragCam.GetComponent<SpringPosition>();
		
		if (sp == null)
		{
			sp = m_goDragCam.AddComponent<SpringPosition>();
		}
		
		if(!imediately)
		{
			sp.enabled = true;			
			sp.worldSpace = true;
			sp.ignoreTimeScale = true;
			
			vTargetPos -= vCameraOffset;	// 화면 컨스트레인
			vTargetPos.z = -0.01f;
			
			if (eMoveType == fcE_MOVE_CAMERA_TYPE.x)
				vTargetPos.y = m_goDragCam.transform.position.y;	// y축 값은 강제로 맞춘다.
			else if(eMoveType == fcE_MOVE_CAMERA_TYPE.y)
				vTargetPos.x = m_goDragCam.transform.position.x;	// x축 값은 강제로 맞춘다.
			
			sp.target = vTargetPos;
		}
		else
		{
			// Disabling the spring stops an earlier animated move from pulling the camera away
			// from the position set below.
			sp.enabled = false;
			
			if (bIgnoreOffset == false)
			{
				vTargetPos -= vCameraOffset;	// 화면 컨스트레인
				vTargetPos.z = -0.01f;
			}
			
			if (eMoveType == fcE_MOVE_CAMERA_TYPE.x)
				vTargetPos.y = m_goDragCam.transform.position.y;	// y축 값은 강제로 맞춘다.
			else if(eMoveType == fcE_MOVE_CAMERA_TYPE.y)
				vTargetPos.x = m_goDragCam.transform.position.x;	// x축 값은 강제로 맞춘다.
			
			m_goDragCam.transform.position = vTargetPos;
		}
	}
	
	public void InitCameraPos()
	{
		// Looks up CameraPos on first use, jumps the camera to it without the constraint offset,
		// and applies _bEnableCam to its UICamera; UpdateScrollDelay also invokes it by name.
		if (m_goDragCamStartPos == null)
		{
			m_goDragCamStartPos = fcSingleton<fcUIManager>.Instance.FindChild(m_DragUI, "CameraPos");
		}
		
		if (m_goDragCam == null || m_goDragCamStartPos == null)
			return;
		
		SetCameraTarget(m_goDragCamStartPos.transform.position, true, true );
		if (m_goDragCam != null)
		{
			UICamera cam = m_goDragCam.GetComponent<UICamera>();
			cam.enabled = _bEnableCam;
		}
	}
	
	void		OnEnable()
	{
		_OnEnable();
	}
	
	void OnDisable()
	{
		// Cancels a delayed UpdateScroll so it does not run after the panel is hidden.
		CancelInvoke("UpdateScroll");
	}
	
	public void SetDragCamera(GameObject go)
	{
		// If the camera was never found, Awake and Start run again to look it up; this also resets
		// the camera and reruns the subclass hooks.
		if (m_goDragCam == null)
		{
			Awake();
			Start();
		}
		
		UIDraggableCamera c = m_goDragCam.GetComponent<UIDraggableCamera>();
		if (c == null)
		{
			fcDebug.LogError("UIDraggableCamera is null");
			return;
		}
		
		UIDragCamera cam = go.GetComponent<UIDragCamera>();
		if (cam == null)
		{
			cam = go.AddComponent<UIDragCamera>();			
		}
		
		// The item's UIDragCamera now drives this panel's UIDraggableCamera, so dragging the item
		// scrolls the list.
		cam.draggableCamera = c;
	}
	
	public void UpdateScroll(bool bShowSroll)
	{
		// Same as UpdateScroll, but afterwards the scroll helper is forced visible or hidden,
		// overriding the size check.
		UpdateScroll();
		
		if (_scScroll != null)
		{
			_scScroll.gameObject.SetActive(bShowSroll);
		}
	}
	
	public void UpdateScrollDelay(float fDelayTime = 0.2f, bool bInitCamPos = true)
	{
		// Example: with the defaults, the camera is hidden now, UpdateScroll runs at 0.2 s and
		// InitCameraPos at 0.3 s.
		Invoke("UpdateScroll", fDelayTime );
		fcSingleton<fcUIManager>.Instance.SetActive(m_goDragCam, false );
		if ( bInitCamPos )
		{
			Invoke("InitCameraPos", fDelayTime + 0.1f );
		}
	}
	
	public void UpdateScrollDelayFinishPos(float fDelayTime)
	{
		// 원래 위치 저장
		_vTargetPos = m_goDragCam.transform.position;
		Invoke("UpdateScroll", fDelayTime );
		fcSingleton<fcUIManager>.Instance.SetActive(m_goDragCam, false );
		Invoke("_UpdateCameraPosToTarget", fDelayTime + 0.1f );
	}
	
	void _UpdateCameraPosToTarget()
	{
		if (m_goDragCamStartPos == null)
		{
			m_goDragCamStartPos = fcSingleton<fcUIManager>.Instance.FindChild(m_DragUI, "CameraPos");
		}
		
		if (m_goDragCam == null || m_goDragCamStartPos == null)
			return;
		
		SetCameraTarget(_vTargetPos, true );
	}
	
	public void		OnCloseUI()
	{
		_OnCloseUI();
	}
	
	protected bool	_bEnableCam = true;
	
	/// <summary>
	/// Hooks for subclasses; the base versions do nothing.
	/// </summary>
	protected virtual void	_Awake()	{}
	protected virtual void	_Start()	{}
	
	protected	virtual	void	_AddDragItem(GameObject goAddItem, object data)		{}

	// 스크롤 목록을 모두 삭제함
	protected	virtual	void	_DeleteItemAll()		{}
	
	protected	virtual	void	_OnEnable()		{}
	protected	virtual	void	_OnCloseUI()	{}
	public	virtual	void	DeleteItem(ulong id)			{}
	
	
	/// <summary>
	/// 새로 추가된 아이템들 대한 처리를 끝낸 후 호출
	/// </summary>
	public virtual void FinishAddItem(bool bUpdateScroll = true)
	{
		// The base ignores bUpdateScroll and only moves the camera back to its start position.
		InitCameraPos();
	}
	
	//현재 UI에 대한 처리를 진행중이라면 다른 메뉴버튼에 대한 처리를 막아준다.
	public void	SetEnableFocuManageMenuButton( string strName )
	{
		// strName must match the full child name, including any prefix AddDragItem added; each
		// child needs a BoxCollider.
		foreach (Transform t in gameObject.transform)
		{
			t.gameObject.GetComponent<BoxCollider>().enabled = (t.gameObject.name == strName) ? true : false;
		}
	}
	
	//현재 UI가 닫혔으면 다른 메뉴버튼에 대한 처리를 살려준다.
	public void	SetEnableAllManagerMenuButton()
	{
		// Re-enables every child's BoxCollider, undoing SetEnableFocuManageMenuButton.
		foreach (Transform t in gameObject.transform)
		{
			t.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
}
