using UnityEngine;

public class fc3DObjectClick : MonoBehaviour
{	
	void Update()
	{
		if (Input.touchCount == 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(false == _IsPicking())
				{
					return;	
				}
				
				// m_BattleUI must be set, or this throws.
				fcUIManager.m_BattleUI.ClickCharacter(gameObject);				
			}			
		}	
		else if(Input.touchCount == 1)
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				// Drag 모드를 쓰지 않으면 Tap 이벤트가 두번 발생 될 수 있음
				//				(UIEventTrigger - SourceScript_UIManager::AddControllerClickBefore에서 다른 카메라의 Layer mask를
				//						이용하여 체크 필요)				
				
				if(false == _IsPicking())
				{
					return;	
				}
				
				fcUIManager.m_BattleUI.ClickCharacter(gameObject);							
			}
		}
	}
	
	/// <summary>
	/// Uses RaycastAll so the hit counts even when other colliders are in front of this object.
	/// </summary>
	private	bool _IsPicking()
	{
		Camera pCamera 	= NGUITools.FindCameraForLayer(gameObject.layer);
		Ray pRay 		= pCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] pHits = Physics.RaycastAll(pRay);
		
		if (pHits.Length != 0)
		{
			foreach (RaycastHit hit in pHits)
			{
				if (hit.collider.gameObject == gameObject)
				{
					return true;
				}
			}
		}
		
		return false;		
	}
}
