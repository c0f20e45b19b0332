/*
 * Runs tutorial 4, which leads the player into the shop and onto the cheapest paid hero item
 * there, shown through a clone. Step 0 shows an intro box and starts a camera timer. ClickButton
 * at step 1 heads for the shop, and step 2 waits for the shop's drag panel to have children. Step
 * 3 polls _FocusOnCaratSummonItem until it builds the clone, and clicking it at step 4 hides it.
 * Steps 5 and 6 wait for a message box and then an effect notify message. ClosedMessageBox and
 * ClosedEffectNotifyMessage advance past each, and Update returns false at step 7 once completion
 * is recorded.
 */
using UnityEngine;

public class fcTutorial_SummonCaratHero : fcTutorial
{
	/// <summary>
	/// Clone of the selected shop item. It is created at step 3, hidden by the step-4 click and
	/// destroyed in ClosedMessageBox.
	/// </summary>
	GameObject			_goCaratHeroSummon = null;
	/// <summary>
	/// Makes steps 5 and 6 disable their box's button only once. ClosedMessageBox clears it so step
	/// 6 can reuse it.
	/// </summary>
	bool				_bShowMessageBox = false;
	/// <summary>
	/// Viewport added to the tutorial UI camera copying the drag camera's viewport; destroyed
	/// together with the clone.
	/// </summary>
	UIViewport			_viewportDummy = null;
	/// <summary>
	/// Reset when the intro box is shown; the item focus waits until 0.5 seconds have passed since
	/// then.
	/// </summary>
	fcElapsedTimer		_scTimerSetCamera = new fcElapsedTimer();	

	public fcTutorial_SummonCaratHero()
	{		
		m_iTutorialIndex		= 4;
	}

	public override string GetName()
	{
		return "SummonCaratHero";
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
			// Starts from scene type 0 only in part 0, or from scene type 1 in any part, and only
			// when the common run check passes.
			if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && ((fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)||
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1) && fcTutorial.CheckRunCommon() == true)
			{
				fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
				SetTutorialBoxCutScene(0, "Tutorial_SummonCarat_1");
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

					// Advances only once the drag panel is active and holds at least one item,
					// since step 3 searches those children.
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
			_FocusOnCaratSummonItem();
			break;

		case 4:
			UICamera.useInput = true;
			break;

		case 5:
			{
				// The delay is held at zero on every frame of this wait.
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
		// Steps 5 and above are driven by the shop's own boxes, so the tutorial box is only closed
		// before step 5.
		if(m_iTutorialStep < 5)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
		}

		if(m_iTutorialStep == 1)
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			// Scene type 0 focuses "MainBtnShop" with step 2 as its target, while scene type 1
			// sets step 2 directly.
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
			fcSingleton<fcUIManager>.Instance.SetActive(_goCaratHeroSummon, false);
			UICamera.useInput = false;
			++m_iTutorialStep;
		}
	}

	bool _FocusOnCaratSummonItem()
	{
		// Returns false when "DragCam" is missing, no item matches, or 0.5 seconds have not
		// passed. Update calls it again on the next frame.
		GameObject goCamera = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.p_DraggableUI.gameObject, "DragCam");
		if(goCamera == null)
		{
			return false;
		}

		GameObject goCaratHeroSummon = null;
		fcUIM_Shop_DragItemInfo scItemInfo = null;

		foreach(Transform tr in fcUIManager.m_ShopUI.p_scDragPanel.gameObject.transform)
		{
			fcUIM_Shop_DragItemInfo scItemInfoTemp = tr.gameObject.GetComponent<fcUIM_Shop_DragItemInfo>();
			if(scItemInfoTemp != null)
			{
				// Keeps the Hero item with the lowest positive m_iOrginalPrice, and the strict
				// comparison keeps the first on ties. Example: prices 300, 100, 100 select the
				// first 100.
				if(scItemInfoTemp.p_info.m_eType == fcE_SHOPITEM_TYPE.Hero && scItemInfoTemp.p_info.m_iOrginalPrice > 0)
				{
					if(goCaratHeroSummon == null)
					{
						goCaratHeroSummon = tr.gameObject;
						scItemInfo = scItemInfoTemp;
					}
					else
					{
						if(scItemInfo.p_info.m_iOrginalPrice > scItemInfoTemp.p_info.m_iOrginalPrice)
						{
							goCaratHeroSummon = tr.gameObject;
							scItemInfo = scItemInfoTemp;
						}
					}
				}
			}
		}

		if(goCaratHeroSummon != null && _scTimerSetCamera.CheckElapsedTime(0.5f))
		{
			// Centres the drag camera on the item and takes tutorial camera parameters from the
			// drag camera. The viewport is copied onto the tutorial UI camera so the focused clone
			// lines up with the shop view.
			fcUIManager.m_ShopUI.p_scDragPanel.SetCameraTarget(goCaratHeroSummon.transform.position, true, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.xy);

			fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(goCamera.GetComponent<Camera>());

			UIViewport viewportOrigin = goCamera.GetComponent<UIViewport>();
			_viewportDummy = fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
			_viewportDummy.fullSize = viewportOrigin.fullSize;
			_viewportDummy.topLeft = viewportOrigin.topLeft;
			_viewportDummy.bottomRight = viewportOrigin.bottomRight;
			_viewportDummy.sourceCamera = viewportOrigin.sourceCamera;	

			// The clone sits under the drag panel with the source's scale, rotation, position and
			// item data. Its collider is on and its UIDragCamera is off, so pressing it does not
			// drag the shop view.
			_goCaratHeroSummon = GameObject.Instantiate(goCaratHeroSummon) as GameObject;
			fcSingleton<fcUIManager>.Instance.ChangeParent(_goCaratHeroSummon, fcUIManager.m_ShopUI.p_scDragPanel.gameObject, false);
			_goCaratHeroSummon.transform.localScale = goCaratHeroSummon.transform.localScale;
			_goCaratHeroSummon.transform.localRotation = goCaratHeroSummon.transform.localRotation;
			_goCaratHeroSummon.transform.position = goCaratHeroSummon.transform.position;
			_goCaratHeroSummon.GetComponent<fcUIM_Shop_DragItemInfo>().SetData(goCaratHeroSummon.GetComponent<fcUIM_Shop_DragItemInfo>().p_info);
			_goCaratHeroSummon.GetComponent<BoxCollider>().enabled = true;
			_goCaratHeroSummon.GetComponent<UIDragCamera>().enabled = false;

			FocusTutorialButton(fcUIManager.m_ShopUI.p_scDragPanel.gameObject, _goCaratHeroSummon.name, m_iTutorialStep+1, false, true);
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
		// Acts only at step 6 and only once the notify message has closed.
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
			// The clone and its viewport are removed before the camera reset, and the guard flag
			// is cleared for step 6.
			Object.Destroy(_goCaratHeroSummon);
			_goCaratHeroSummon = null;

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
