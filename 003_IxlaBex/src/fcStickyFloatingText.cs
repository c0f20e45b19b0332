/*
 * Pins this UI object over m_goTarget. Awake finds the cameras for both layers, so m_goTarget must
 * be set by then, and every LateUpdate maps the target's world position into UI space.
 */
using UnityEngine;

public class fcStickyFloatingText : MonoBehaviour
{
	public  	GameObject			m_goTarget			= null;			// 붙일 오브젝트	
	private 	Camera				_WorldCamera		= null;
	private 	Camera				_UICamera			= null;

	void Awake()
	{
		_WorldCamera = NGUITools.FindCameraForLayer(m_goTarget.layer);
		_UICamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	
	void LateUpdate()
	{
		transform.position = fcWorldPosToScreenPos.GetWP2SP(_WorldCamera, _UICamera, m_goTarget.transform.position);
	}
}
