/*
 * Drives a UIScrollBar from the vertical position of another transform. SetInfo supplies that
 * transform and its start and end points. Each frame, while the transform is active in the
 * hierarchy, its y is mapped linearly between start and end into the bar's value.
 */
using UnityEngine;

public class fcScroll_ListView : MonoBehaviour
{
	public Transform 				m_tfFactor			= null;
	public Vector3 					m_vStart			= Vector3.zero;
	public Vector3 					m_vEnd				= Vector3.zero;
	
	private UIScrollBar				_scScroll			= null;
	private float					_fPreValue			= -1.0f;
	
	void Awake()
	{
		_scScroll = gameObject.GetComponent<UIScrollBar>();
		
		if(null == _scScroll)
		{
			fcDebug.LogError("Not Exit UIScrollBar" + gameObject.name);
			return;
		}
	}
	
	public void SetInfo( Transform tfFactor, Vector3 vStart, Vector3 vEnd )
	{
		m_tfFactor = tfFactor;
		m_vStart = vStart;
		m_vEnd = vEnd;
	}
	
	void Update()
	{
		if(null == m_tfFactor || false == m_tfFactor.gameObject.activeInHierarchy)
		{
			return;
		}
		
		UpdateScrollValue();
	}
												// 스크롤바 조절
	private	void UpdateScrollValue()
	{ 
		// Example: start y 0, end y 10 and position y 2.5 give 0.25. Positions past either end
		// give values outside 0 to 1.
		float		fValue = (m_tfFactor.position.y - m_vStart.y) / (m_vEnd.y - m_vStart.y);
		_scScroll.value = fValue;
		
		// 값이 변하는 경우 ScrollBar 포지션 갱신을 위해 껏다켬
		if(_fPreValue != fValue)
		{
			_fPreValue = fValue;
			// Toggling active twice refreshes the bar's position, and _fPreValue limits this to
			// frames where the value changed.
			bool	bActive = gameObject.activeInHierarchy;
			gameObject.SetActive(!bActive);
			gameObject.SetActive(bActive);
		}
	}
	
	protected virtual void _Awake()
	{
		
	}
	
	protected virtual void _Start()
	{
		
	}
}
