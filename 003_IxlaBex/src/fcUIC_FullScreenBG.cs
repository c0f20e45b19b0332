/*
 * Manages three background cameras found by child name. Camera1 is reference-counted and placed
 * just below the camera that draws a given layer. Camera2 shows a caller's UI reparented under
 * "CustomPanel". Camera3 shows a texture built under "CustomBG" and can skip wide screens.
 * SetLutTexture attaches a LUT component to one of them.
 */
using UnityEngine;

public class fcUIC_FullScreenBG : MonoBehaviour
{
	private	Camera		_cam1		= null;
	/// <summary>
	/// Number of SetShow(true, layer) calls not yet matched by SetShow(false, layer). Camera1 is
	/// turned off only when it reaches zero.
	/// </summary>
	private int			_RefCount	= 0;
	
	private	Camera		_cam2		= null;
	
	private	Camera		_cam3		= null;
	
	private GameObject	_goInst		= null;
	private GameObject	_goCustomBG	= null;
	
	private void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(gameObject, "Camera1", ref _cam1);
		fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(gameObject, "Camera2", ref _cam2);
		fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(gameObject, "Camera3", ref _cam3);
		
		_goCustomBG	= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "CustomBG");
		
		// Camera3 starts off until SetShow with text turns it on.
		fcSingleton<fcUIManager>.Instance.SetActive(_cam3.gameObject, false);
	}
	
	// --------------------------------------------------------------------
	// bShow = TRUE		: FullScreenBG ON
	// bShow = FALSE	: FullScreenBG OFF
	public void	SetShow(bool bShow, int ilayer)
	{
		if(bShow)
		{
			if( _cam1 != null )
			{
				Camera cam = NGUITools.FindCameraForLayer( ilayer );
				// Depth one lower draws Camera1 before the layer's camera, so it sits behind that
				// UI.
				_cam1.depth = cam.depth - 1;
			}
				
			++_RefCount;
			fcSingleton<fcUIManager>.Instance.SetActive(_cam1.gameObject, true);
		}
		else
		{
			// 꺼줄때는...
			--_RefCount;
			if(_RefCount <= 0)			// 끄기 전에 하나라도 켜져있어야 함.
			{
				// Clamped so that extra hide calls cannot leave the count negative.
				_RefCount	= 0;
				fcSingleton<fcUIManager>.Instance.SetActive(_cam1.gameObject, false);
			}
		}
	}
	
	// --------------------------------------------------------------------
	public void SetShow(bool bShow, GameObject goBGUI)
	{
		if(_cam2 == null)
			return;
		
		fcSingleton<fcUIManager>.Instance.SetActive(_cam2.gameObject, bShow);
		
		if(bShow)
		{
			GameObject goParent	= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "CustomPanel");
			// Only showing reparents. Hiding turns Camera2 off but leaves goBGUI under
			// CustomPanel.
			fcSingleton<fcUIManager>.Instance.ChangeParent(goBGUI, goParent);
		}
	}

    public void SetShow(bool bShow, bool bAutoOnoff, string strText)
    {
        float ratio = 1.66666f;
        float screenRatio = (float)Screen.width / (float)Screen.height;
        // 1.66666 is about 5:3. With bAutoOnoff, 1920×1080 (1.78) returns unchanged, while
        // 1024×768 (1.33) goes on.
        if (bAutoOnoff && screenRatio >= ratio)
        {
            return;
        }

        fcSingleton<fcUIManager>.Instance.SetActive(_cam3.gameObject, bShow);
        
        // The previous texture is destroyed on every call, whether showing or hiding.
        if (_goInst != null)
			Destroy(_goInst);
        
        if (bShow)
        {
            _goInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goCustomBG, strText, true);
        }
    }
	
	public bool	IsActive()
	{
		return	_cam1.gameObject.activeInHierarchy;
	}
        
    /// <summary>
    /// cameraNum must be 1–3. Any other value, an empty name or a failed load returns without
    /// change. The fcLUT_Camera component is added once and reused afterwards.
    /// </summary>
    public void SetLutTexture(int cameraNum, string textureName)
    {
        Camera camera = null;
        if (cameraNum == 1)
            camera = _cam1;
        else if (cameraNum == 2)
            camera = _cam2;
        else if (cameraNum == 3)
            camera = _cam3;
        
        if( camera == null ) return;

        if(textureName == string.Empty) return;

        var texture_lut = (Texture2D)fcSingleton<fcResourceManager>.Instance.Load(textureName, typeof(Texture2D));
        if (texture_lut == null) return;
        var lutCamera = camera.gameObject.GetComponent<fcLUT_Camera>();
        if( lutCamera == null ) 
        {
            lutCamera = camera.gameObject.AddComponent<fcLUT_Camera>();
        }
        lutCamera._texture_lut = texture_lut;
    }
}
