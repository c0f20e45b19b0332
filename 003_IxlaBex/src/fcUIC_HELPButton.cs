/*
 * Help button for the hero screens. SetType records the state and shows the button only for four
 * states. Clicking it opens a tutorial box with that state's help text.
 */
using UnityEngine;


/// 영웅의 각종 메시지 박스 정보.
public class fcUIC_HELPButton : MonoBehaviour 
{
	/// <summary>
	/// Used by OnClick to pick the help text. It changes only through SetType.
	/// </summary>
	private	fcE_HEROUI_STATE	_eState	= fcE_HEROUI_STATE.ReaderHero;
	
	// --------------------------------------------------------------------
	public	void SetType(fcE_HEROUI_STATE eState)
	{
		_eState	= eState;
		
		// Upgarde, ReaderHero, Combination and Transcend show the button. Every other state hides
		// it.
		switch(_eState)
		{
			case fcE_HEROUI_STATE.Upgarde:
			case fcE_HEROUI_STATE.ReaderHero:
			case fcE_HEROUI_STATE.Combination:
			case fcE_HEROUI_STATE.Transcend:
				fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);
				break;
				
			default:
				fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
				break;
		}
	}

	// --------------------------------------------------------------------
	private void OnClick()
	{
		string strTutorial	= string.Empty;

		// Activates the button first. The default case hides it again and returns without opening
		// a box.
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);
		switch(_eState)
		{
			case fcE_HEROUI_STATE.ReaderHero:
				strTutorial	= fcSingleton<fcGameText>.Instance.GetText("Help_ReaderHero");
				break;
				
			case fcE_HEROUI_STATE.Upgarde:
				strTutorial	= fcSingleton<fcGameText>.Instance.GetText("Help_Upgrade");
				break;
				
			case fcE_HEROUI_STATE.Combination:
				strTutorial	= fcSingleton<fcGameText>.Instance.GetText("Help_Combination");
				break;
				
			case fcE_HEROUI_STATE.Transcend:
				strTutorial	= fcSingleton<fcGameText>.Instance.GetText("Help_Transcend");
				break;
				
			default:
				fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
				return;
		}

		fcSingleton<fcUIManager>.Instance.ShowTutorialBox(
			strTutorial, true, null,
			true, null, null, fcE_Scenario_Image_Align.Right);
	}
}
