/*
 * Lets the user spin an object by dragging it with the mouse or one finger, with momentum and an
 * idle auto-spin. A drag starts only when a ray from the layer's camera hits this object's
 * collider. While the drag is held, pointer movement per frame is stored in _fXValue and _fYValue,
 * which then decay toward zero each frame and drive rotation about the world up and right axes.
 * After _fRotateTime seconds without rotation, a slow constant spin about the up axis begins.
 */
using UnityEngine;

public class fcTouchDragRotate : MonoBehaviour
{
	public bool				m_bActive				= true;			// 비활성화 시킴
	private static float	_fRotateTime			= 3.0f;			// 오토 로테이트 시작 시간
	public bool				m_bAutoRotate			= true;			// 오토로테이트 여부
	public bool				m_bEnable_X_Axis		= false;		// X축 회전 여부
	public bool				m_bEnable_Y_Axis		= true;			// Y축 회전 여부
	public float			m_fSencertive			= 3.0f;			// 회전 강도
	
	private bool			_bHolding				= false;		// 드래그 여부
	private float			_fXValue				= 0.0f;			// 회전에 사용되는 X축 변수
	private float			_fYValue				= 0.0f;			// 회전에 사용되는 Y축 변수
	/// <summary>
	/// Starts at the full delay, so auto-rotation can begin on the very first frame.
	/// </summary>
	private float			_fAccTime				= _fRotateTime; // 로테이트 시작시간 계산 변수
	
	private Vector3			_MousePos				= Vector3.zero;	// 마우스 위치 계산용 변수
	private Camera			_Camera					= null;
	
	void Start()
	{
		_Camera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	
	void Update()
	{
		bool				bIsRotate = false;
		
		if( true == m_bActive )
		{
			if (Input.touchCount == 0)
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(false == _IsPicking())
					{
						// A missed press returns from Update, which also skips decay and
						// auto-rotation for that frame.
						return;	
					}
					
					_MousePos = Input.mousePosition;
					_bHolding = true;
				}
				else if(Input.GetMouseButtonUp(0))
				{
					_bHolding = false;
				}
				
				if(true == _bHolding)
				{
					_fXValue = Input.mousePosition.x - _MousePos.x;
					_fYValue = Input.mousePosition.y - _MousePos.y;
					
					_MousePos = Input.mousePosition;
				}			
			}	
			else if(Input.touchCount == 1)	//Tap으로 드래그.
			{
				if ( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					if(false == _IsPicking())
					{
						return;	
					}
					
					_MousePos = Input.mousePosition;	
					_bHolding = true;
				}
				else if ( Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					_bHolding = false;
				}
				
				if(true == _bHolding)
				{
					// While the finger rests, the last delta is not overwritten, so it keeps
					// decaying as momentum. A held mouse that is not moving yields a delta of zero
					// instead.
					if(Input.GetTouch(0).phase != TouchPhase.Stationary)
					{
						_fXValue = Input.mousePosition.x - _MousePos.x;
						_fYValue = Input.mousePosition.y - _MousePos.y;
					
						_MousePos = Input.mousePosition;
					}

				}
			}
			
			if(true == m_bEnable_Y_Axis && 0 != _fXValue)
			{
				// The fixed time step is used on every Update, so each frame removes the same
				// fraction whatever the frame rate.
				_fXValue = NGUIMath.SpringLerp(_fXValue, 0.0f, m_fSencertive, Time.fixedDeltaTime);
				// Horizontal drag turns the object about world up, negated; 0.005 scales the
				// remaining pixel delta into the amount passed to RotateAround.
				gameObject.transform.RotateAround(Vector3.up, -_fXValue * 0.005f);
				bIsRotate = true;
				// Values under 0.01 snap to zero, so the 0 != test stops the spring.
				if(Mathf.Abs(_fXValue) < 0.01f)
				{
					_fXValue = 0;
				}
			}
			
			if(true == m_bEnable_X_Axis && 0 != _fYValue)
			{
				_fYValue = NGUIMath.SpringLerp(_fYValue, 0.0f, m_fSencertive, Time.fixedDeltaTime);			
				gameObject.transform.RotateAround(Vector3.right, _fYValue * 0.005f);	
				bIsRotate = true;
				if(Mathf.Abs(_fYValue) < 0.01f)
				{
					_fYValue = 0;
				}
			}
		}
		
			// 자동 회전 처리
		if(true == m_bAutoRotate)
		{
			if(true == bIsRotate)
			{
				// Any drag rotation this frame resets the idle timer.
				_fAccTime = 0.0f;
			}
			
			_fAccTime += Time.deltaTime;
			if(false == bIsRotate && _fAccTime > _fRotateTime)
			{
				// Multiplying by deltaTime keeps the idle spin rate the same at any frame rate.
				float 		fRotateValue = 0.1f * Time.deltaTime;
				gameObject.transform.RotateAround(Vector3.up, -fRotateValue);
			}				
		}		
	}
	
	private	bool _IsPicking()
	{
		Ray 		pRay 		= _Camera.ScreenPointToRay(Input.mousePosition);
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
