/*
 * Scales a UI object to the current screen relative to an 800x480 reference, using one uniform
 * factor so its proportions are kept. Awake captures the original scale, which is exposed as
 * p_vOrgSize. Resize multiplies that scale by the factor and writes the result as UIWidget width
 * and height, or as the transform scale when there is no widget. Resize runs in Awake and Start
 * and can be called again; p_StopResize blocks it.
 */
using UnityEngine;

public class fcScreenRateSize : MonoBehaviour 
{
	private bool			_bStopResize			= false;			// Resize 진행 여부
	private Vector3			_vOrgSize				= Vector3.zero;		// 원본 Transform 정보
	
	public Vector3 			p_vOrgSize				// 원본 Transform 값
	{
		set { _vOrgSize = value; }
		get { return _vOrgSize; }
	}
	
	public bool				p_StopResize			// Resize 진행 여부
	{
		set { _bStopResize = value; }
		get { return _bStopResize; }
	}
	
	void Awake()
	{
		_vOrgSize = gameObject.transform.localScale;
		// A zero scale is replaced by one, so the size is never multiplied down to nothing.
		if(_vOrgSize == Vector3.zero)
		{
			_vOrgSize = new Vector3(1.0f, 1.0f, 1.0f);
		}
		
		Resize();
	}
	
	void OnEnable()
	{
	}
	
	void Start () 
	{
		Resize();
	}
	
	/// <summary>
	/// Each call starts from _vOrgSize, so repeated calls give the same size instead of
	/// compounding.
	/// </summary>
	public void Resize()
	{
		if( true == _bStopResize )
		{
			return;
		}

		// Portrait screens (width below height) are left untouched.
		if( Screen.width < Screen.height )
			return;
				
		Vector2			vSize;
		vSize = new Vector2(Screen.width / g_ScreenRatePosition.GALAXYS2_WIDTH_PIXEL, Screen.height / g_ScreenRatePosition.GALAXYS2_HEIGHT_PIXEL);
		if( true == fcUserConfig.Instance.m_bWideMode
			&& "DragAnchor" != gameObject.name  )
		{
			// Wide mode derives the x ratio from the height instead, except on an object named
			// DragAnchor.
			vSize.x = Screen.height * g_ScreenRatePosition.WIDE_MODE_WIDTH_RATE / g_ScreenRatePosition.WIDE_MODE_HEIGHT_PIXEL;
		}
		// The smaller ratio wins: on a 1280x720 screen x is 1.6 and y is 1.5, so both become 1.5.
		if(vSize.x != vSize.y)
		{
			if(vSize.x > vSize.y)
			{
				vSize.x = vSize.y;
			}
			else
			{
				vSize.y = vSize.x;
			}
		}
		
		// UIWidgetContainer 처럼 Widget을 가진 물체가 scale에 들어온 경우  
		UIWidget			pWidget = gameObject.GetComponent<UIWidget>();
		if( null != pWidget )
		{
			pWidget.width = ( int )( _vOrgSize.x * vSize.x );
			pWidget.height = ( int )( _vOrgSize.y * vSize.y );
			gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
		else	// 아닌경우 그냥 스케일에 값을 넣어서 크기를 조절해도 됨
		{
			gameObject.transform.localScale = new Vector3( _vOrgSize.x * vSize.x, _vOrgSize.y * vSize.y, _vOrgSize.z );			
		}
	}
}
