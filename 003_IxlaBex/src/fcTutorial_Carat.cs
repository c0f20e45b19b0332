/// <summary>
/// Tutorial with m_bServerTutorial set that focuses MainBtnShop and then the shop's 00ShopDragItem,
/// and afterwards waits for the resulting message box to close. CheckRun skips it for guests, for
/// players above level 2 and for players with under 30 carats. Otherwise it runs from the main or
/// mission screen at loaded level 2. Update opens the first box and watches step 6, while
/// ClickButton advances steps 1 to 6.
/// </summary>
public class fcTutorial_Carat : fcTutorial
{
	/// <summary>
	/// Set once the step 6 message box has been seen, so its cancel button is disabled only once
	/// and its later closing can be detected.
	/// </summary>
	bool _bShowMessageBox = false;

	public fcTutorial_Carat()
	{
		m_bServerTutorial = true;
	}

	public override string GetName()
	{
		return "Carat";
	}

	public override bool Update()
	{
		if(m_iTutorialStep == 0)
		{
			if(CheckRunCommon() == true)
			{
				SetTutorialBox(0, "Tutorial_Carat_0");
			}
		}
		else if(m_iTutorialStep == 6)
		{
			if(_bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true)
			{
				fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
				_bShowMessageBox = true;
			}

			if(_bShowMessageBox == true && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			}
		}
		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_IsGuest == true) 
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}
		
		if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > 2)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}
		
		if(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat < 30) 
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
		   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Main && 
		   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
		{
			return true;
		}
		else if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
		   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Mission && 
		   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
		{
			// From the mission screen it first switches to the main screen, then reports that the
			// tutorial can run.
			if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Mission)
				fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.Main, (int)fcE_SCENE_PART.Default);
			return true;
		}

		return false;
	}

	public override void ClickButton()
	{
		// When SetTutorialBox returns true for step 1, the click is handled and nothing below
		// runs.
		if(SetTutorialBox(1, "Tutorial_Carat_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnShop", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_Carat_2") == true) return;
		else if(m_iTutorialStep == 4) 
		{
			UnityEngine.GameObject comboObject = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.p_DraggableUI, "00ShopDragItem");
			UnityEngine.GameObject tutorialPos = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.gameObject, "TutorialPos");
			// If either object is missing, the tutorial box is closed and the tutorial is skipped
			// instead of focusing anything.
			if(comboObject == null || tutorialPos == null) 
			{
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
				return;
			}
			// The shop item is moved onto the TutorialPos marker before it is focused.
			comboObject.transform.position = tutorialPos.transform.position;
			
			if(FocusTutorialButton(fcUIManager.m_ShopUI.p_DraggableUI, "00ShopDragItem", 5) == false) return;
		}
		else if(m_iTutorialStep == 5)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.Main, (int)fcE_SCENE_PART.Default);
			// Setting step 6 hands control to Update, which ends the tutorial once the message box
			// closes.
			m_iTutorialStep = 6;
		}
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
	}
}
