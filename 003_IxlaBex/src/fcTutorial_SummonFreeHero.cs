/*
 * Runs tutorial 33, which leads the player into the shop and onto the first paid NoviceRandomHero
 * item, shown through a clone. Update polls the step. Step 0 shows an intro box and starts a
 * camera timer, ClickButton at step 1 heads for the shop, and step 2 waits for the drag panel to
 * fill. Step 3 polls _FocusOnSummonItem until it builds the clone, and clicking it at step 4 hides
 * it. Steps 5 and 6 wait for a message box and then an effect notify message, and each close
 * callback advances the step. Update returns false at step 7 once completion is recorded.
 */
using UnityEngine;

public class fcTutorial_SummonFreeHero : fcTutorial
{
	/// <summary>
	/// Clone of the found item. It is created at step 3, hidden by the step-4 click and destroyed
	/// in ClosedMessageBox.
	/// </summary>
	GameObject			_goCaratFreeSummon = null;
	/// <summary>
	/// Lets steps 5 and 6 disable their box's button only once; cleared in ClosedMessageBox for
	/// reuse at step 6.
	/// </summary>
	bool				_bShowMessageBox = false;
	/// <summary>
	/// Viewport on the tutorial UI camera copying the drag camera's viewport, destroyed with the
	/// clone.
	/// </summary>
	UIViewport			_viewportDummy = null;
	/// <summary>
	/// Reset at the intro box; the focus waits for 0.5 seconds from then.
	/// </summary>
	fcElapsedTimer		_scTimerSetCamera = new fcElapsedTimer();

	public fcTutorial_SummonFreeHero()
	{		
		m_iTutorialIndex		= 33;
	}

	public override string GetName()
	{
		return "SummonFreeHero";
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex);
	}

	public override void Start()
	{

	}

	public override bool Update()
	{
		switch(m_iTutorialStep)
		{
		case 0:
			// Starts from scene type 0 part 0, or from scene type 1 in any part, and only when the
			// common run check passes.
			if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && ((fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)||
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1) && fcTutorial.CheckRunCommon() == true)
			{
				fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
				SetTutorialBoxCutScene(0, "Tutorial_SummonFree_1");
				_scTimerSetCamera.Reset();
			}
			break;

		case 1:
			UICamera.useInput = true;
			break;

		case 2:
			{
				if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1)
				{
					if(fcUIManager.m_ShopUI.gameObject.activeInHierarchy == true)
					{
						fcUIManager.m_ShopUI.DisableAllMenu();
					}

					// Waits for an active drag panel with at least one child before searching it
					// at step 3.
					if(fcUIManager.m_ShopUI.p_scDragPanel.gameObject.activeInHierarchy == true && 
						fcUIManager.m_ShopUI.p_scDragPanel.gameObject.transform.childCount > 0)
					{
						fcUIManager.m_ShopUI.FocusEnableDragItem(string.Empty);

						++m_iTutorialStep;
					}
				}
				else
				{
					UICamera.useInput = true;
				}
			}
			break;

		case 3:
			_FocusOnSummonItem();
			break;

		case 4:
			UICamera.useInput = true;
			break;

		case 5:
			{
				// The delay is held at zero on every frame while waiting for the message box.
				fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.0f);
				if(_bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true)
				{
					UICamera.useInput = true;
					fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
					_bShowMessageBox = true;
				}
			}
			break;

		case 6:
			{
				fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.0f);
				if(_bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage == true)
				{
					UICamera.useInput = true;
					fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.DisablePrideButton();
					_bShowMessageBox = true;
				}
			}
			break;

		case 7:
			{
				if(fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex))
				{
					UICamera.useInput = true;
					return false;
				}
			}
			break;
		}
		
		return true;
	}

	public override void ClickButton()
	{
		// Steps 5 and above react to the shop's own boxes, so the tutorial box is closed only
		// before step 5.
		if(m_iTutorialStep < 5)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
		}

		if(m_iTutorialStep == 1)
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			// Scene type 0 focuses "MainBtnShop" targeting step 2, while scene type 1 sets step 2
			// directly.
			if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
			{
				FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnShop", m_iTutorialStep+1, false);
			}
			else if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1)
			{
				m_iTutorialStep = 2;
			}
		}
		else if(m_iTutorialStep == 4)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goCaratFreeSummon, false);
			UICamera.useInput = false;
			++m_iTutorialStep;
		}
	}

	bool _FocusOnSummonItem()
	{
		// Returns false when "DragCam" is missing, no item matches, or 0.5 seconds have not
		// passed, so Update retries each frame.
		GameObject goCamera = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.p_DraggableUI.gameObject, "DragCam");
		if(goCamera == null)
		{
			return false;
		}

		GameObject goCaratFreeSummon = null;
		foreach(Transform tr in fcUIManager.m_ShopUI.p_scDragPanel.gameObject.transform)
		{
			fcUIM_Shop_DragItemInfo scItemInfo = tr.gameObject.GetComponent<fcUIM_Shop_DragItemInfo>();
			if(scItemInfo != null)
			{
				// Takes the first NoviceRandomHero child with a positive m_iOrginalPrice in
				// transform order and stops searching.
				if(scItemInfo.p_info.m_eType == fcE_SHOPITEM_TYPE.NoviceRandomHero && scItemInfo.p_info.m_iOrginalPrice > 0 && goCaratFreeSummon == null)
				{
					goCaratFreeSummon = tr.gameObject;
					break;
				}
			}
		}

		if(goCaratFreeSummon != null && _scTimerSetCamera.CheckElapsedTime(0.5f))
		{
			// Moves the drag camera to the item and copies the drag camera's parameters and
			// viewport to the tutorial camera so the highlight lines up.
			fcUIManager.m_ShopUI.p_scDragPanel.SetCameraTarget(goCaratFreeSummon.transform.position, true, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.xy);

			fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(goCamera.GetComponent<Camera>());

			UIViewport viewportOrigin = goCamera.GetComponent<UIViewport>();
			_viewportDummy = fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
			_viewportDummy.fullSize = viewportOrigin.fullSize;
			_viewportDummy.topLeft = viewportOrigin.topLeft;
			_viewportDummy.bottomRight = viewportOrigin.bottomRight;
			_viewportDummy.sourceCamera = viewportOrigin.sourceCamera;

			// The clone copies the source's scale, rotation, position and data. Its collider is
			// enabled and its UIDragCamera disabled, so pressing it does not drag the view.
			_goCaratFreeSummon = GameObject.Instantiate(goCaratFreeSummon) as GameObject;
			fcSingleton<fcUIManager>.Instance.ChangeParent(_goCaratFreeSummon, fcUIManager.m_ShopUI.p_scDragPanel.gameObject, false);
			_goCaratFreeSummon.transform.localScale = goCaratFreeSummon.transform.localScale;
			_goCaratFreeSummon.transform.localRotation = goCaratFreeSummon.transform.localRotation;
			_goCaratFreeSummon.transform.position = goCaratFreeSummon.transform.position;
			_goCaratFreeSummon.GetComponent<fcUIM_Shop_DragItemInfo>().SetData(goCaratFreeSummon.GetComponent<fcUIM_Shop_DragItemInfo>().p_info);
			_goCaratFreeSummon.GetComponent<BoxCollider>().enabled = true;
			_goCaratFreeSummon.GetComponent<UIDragCamera>().enabled = false;

			FocusTutorialButton(fcUIManager.m_ShopUI.p_scDragPanel.gameObject, _goCaratFreeSummon.name, m_iTutorialStep+1, false, true);
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			return true;
		}
		
		return false;
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		if(iLoadedLevel == 2 && 
			iSceneType == 1 && m_iTutorialStep == 2)
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
	}

	public override void ClosedEffectNotifyMessage()
	{
		// Acts only at step 6 once the notify message has closed.
		if(m_iTutorialStep == 6 && fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage == false)
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			++m_iTutorialStep;
		}
	}

	public override void ClosedMessageBox()
	{
		if(m_iTutorialStep == 5 && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
		{
			// The clone and viewport are destroyed and the default camera restored before step 6
			// begins.
			Object.Destroy(_goCaratFreeSummon);
			_goCaratFreeSummon = null;

			Object.Destroy(_viewportDummy);
			_viewportDummy = null;

			fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			_bShowMessageBox = false;
			++m_iTutorialStep;
		}
	}
}
