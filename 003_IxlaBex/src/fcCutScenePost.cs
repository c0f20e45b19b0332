/*
 * Implements the camera image effects that cut-scene entries request: a mesh-based distortion, a
 * radial motion blur, and a blur that blends stored past frames. fcCutScenePostFX sits on the
 * camera, creates each effect component on demand, and destroys any effect that has disabled
 * itself in its Update. Each effect does its work in OnRenderImage and advances its own timer
 * there or in Update. It sets enabled to false when finished or when image effects are
 * unsupported, which is the signal the host acts on.
 */
using UnityEngine;

/// <summary>
/// Draws the camera image through a hidden plane mesh whose material warps it around a viewport
/// point, with a progress value that rises over the effect's lifetime.
/// </summary>
public class fcCutScenePostDistort : MonoBehaviour
{
	float           _fAccumTime			    = 0.0f;
	float           _fSubAccum				= 0.0f;
	
	MeshFilter      _PlaneMesh				= null;
	GameObject      _PostPlane				= null;

	bool            _bEnd					= false;
	Vector3         _vPosition				= Vector3.zero;
	bool            _bNoPos					= false;

	/// <summary>
	/// Stays at the screen centre (0.5, 0.5) when _bNoPos is set, because it is then never
	/// recomputed.
	/// </summary>
	Vector3         _vVeiwPort				= new Vector3(0.5f, 0.5f, 0.0f);

	float			_fScale					= 1.0f;
	float			_fDistort				= 1.0f;
	float			_fWave					= 10.0f;
	float			_fLifeTime				= 1.0f;
	
	/// <summary>
	/// The host calls SetDistortInfo right after AddComponent, so the parameters are already set
	/// when Start runs. Any failed step here disables the component, and the host then removes it.
	/// </summary>
	void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{

			
			enabled = false;
			return;
		}


		GameObject LoadedPlaneObj = fcSingleton<fcResourceManager>.Instance.LoadPrefab("PostDistortionPlane");
		if (LoadedPlaneObj == null)
		{
			enabled = false;
			return;
		}
		
		_PostPlane = (GameObject)(GameObject.Instantiate(LoadedPlaneObj));
		
		_PostPlane.transform.parent = transform;
		_PlaneMesh = _PostPlane.GetComponent<MeshFilter>();
		if (_PlaneMesh == null)
		{
			enabled = false;
			return;
		}
		
		// The plane serves only as a mesh source for DrawMeshNow, so its own renderer is kept
		// hidden.
		_PostPlane.SetActive(false);
	}
	
	
	/// <summary>
	/// Disabling here hands the component to fcCutScenePostFX.Update, which destroys it; the plane
	/// instance is destroyed here first.
	/// </summary>
	void Update()
	{
		// End!
		if (_bEnd == true)
		{
			enabled = false;
			
            GameObject.Destroy( _PostPlane );
            _PostPlane = null;
		}
	}
	
	
    // Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
		// Progress runs from 0 to 1 over _fLifeTime seconds, e.g. a life of 2 at 60 fps adds about
		// 0.0083 per frame and ends after 120 frames.
		_fSubAccum += 1.0f / _fLifeTime* Time.deltaTime;
		if (_fSubAccum >= 1.0f)
		{
			_fSubAccum = 1.0f;
			
			// End!!
			_bEnd = true;
		}

		// Scale
		Graphics.SetRenderTarget(destination);
		
		float			fScale		= 1.0f;
		if (_bNoPos == false)
		{
			// Half the camera distance scales the effect, e.g. 10 units away gives fScale 5, so
			// _Scale becomes 5 times the stored scale and _Power becomes 0.6 times _fDistort.
			fScale = Vector3.Distance(this.GetComponent<Camera>().transform.position, _vPosition) * 0.5f;
			_vVeiwPort = this.GetComponent<Camera>().WorldToViewportPoint(_vPosition);
		}
		
        // Wave phase, growing by _fWave per second.
        _fAccumTime += _fWave * Time.deltaTime;
		
		
		// Packs four values into one colour: phase, progress, then the viewport x and y.
		Color data = new Color(_fAccumTime, _fSubAccum, _vVeiwPort.x, _vVeiwPort.y);
		
		
		_PlaneMesh.GetComponent<Renderer>().material.SetTexture("_MainTex", source);
		_PlaneMesh.GetComponent<Renderer>().material.SetColor("_Data", data);
		
		_PlaneMesh.GetComponent<Renderer>().material.SetFloat("_Scale", fScale * _fScale);
		_PlaneMesh.GetComponent<Renderer>().material.SetFloat("_Power", (3.0f / fScale) * _fDistort);
		
		_PlaneMesh.GetComponent<Renderer>().material.SetPass(0);
		// Drawn straight into destination with the material pass set just above and an identity
		// transform.
		Graphics.DrawMeshNow(_PlaneMesh.sharedMesh, Vector3.zero, Quaternion.identity);
    }
	

	public void SetDistortInfo(Vector3 vPosition, float fScale, float fDistort, float fWave, float fLifeTime, bool bNoPos)
	{
		_vPosition		= vPosition;
		// Stored inverted, so a Scale argument of 2 halves the value sent as _Scale.
		_fScale			= 1.0f / fScale;
		_fDistort		= fDistort;
		_fWave			= fWave;
		_fLifeTime		= fLifeTime;
		_bNoPos			= bNoPos;
	}


}




/// <summary>
/// Per-camera host that holds at most one reference per effect kind and drops each effect once it
/// has disabled itself.
/// </summary>
public class fcCutScenePostFX : MonoBehaviour
{
	fcCutScenePostDistort				_Distort;
	fcCutScenePostMotionBlur			_MotionBlur;
	fcCutScenePostMotionBlurEx			_MotionBlurEx;
	
	// Use this for initialization
	void Start ()
	{

	}
	
    // Update is called once per frame
    void Update()
    {

		
		if (_Distort != null && _Distort.enabled == false)
		{
			GameObject.Destroy(_Distort);
			_Distort = null;
		}
        if (_MotionBlur != null && _MotionBlur.enabled == false)
        {
            GameObject.Destroy(_MotionBlur);
            _MotionBlur = null;
        }    

        		
		if (_MotionBlurEx != null && _MotionBlurEx.enabled == false)
		{
			GameObject.Destroy(_MotionBlurEx);
			_MotionBlurEx = null;
		}


    }
	
    
	/// <summary>
	/// A new distortion request is dropped while one is still alive.
	/// </summary>
	public void AddDistort(Vector3 vPosition, float fScale, float fDistort, float fWave, float fLifeTime, bool bNoPos)
	{
		if (_Distort != null)
			return;

		_Distort = gameObject.AddComponent<fcCutScenePostDistort>();
		_Distort.SetDistortInfo(vPosition, fScale, fDistort, fWave, fLifeTime, bNoPos);
	}


    /// <summary>
    /// Reuses an existing blur component and restarts it, so a new request replaces the running
    /// blur.
    /// </summary>
    public void AddMotionBlur(Vector3 vPosition, float fInterval, float fFadeStart, float fFadeEnd, bool bNoPos)
    {
        _MotionBlur = gameObject.GetComponent<fcCutScenePostMotionBlur>();
        if ( _MotionBlur == null )
            _MotionBlur = gameObject.AddComponent<fcCutScenePostMotionBlur>();


        _MotionBlur.SetMotionBlurInfo(vPosition, fInterval, fFadeStart, fFadeEnd, bNoPos);	
    }        

	/// <summary>
	/// As with distortion, a new request is dropped while one is still alive.
	/// </summary>
	public void AddMotionBlurEx(float fChangeTime, float fLifeTime)
	{
		if (_MotionBlurEx != null)
			return;
			
		
		_MotionBlurEx = gameObject.AddComponent<fcCutScenePostMotionBlurEx>();
		_MotionBlurEx.SetMotionBlurEx(fChangeTime, fLifeTime);
	}


}



/// <summary>
/// Radial blur that ramps its strength up, fades out, then disables itself.
/// </summary>
public class fcCutScenePostMotionBlur : MonoBehaviour
{
    Material _matBlur;

    // ing
    float _fBlurValue = 0.0f;
    bool _bEnd = false;
    int _iState = 0;
    /// <summary>
    /// Starts at 0.25 and falls only in the second phase.
    /// </summary>
    float _Fade = 0.25f;


    // init
    float _fAddInterval = 0.25f;
    float _fFadeStart = 5.0f;
    float _fFadeEnd = 5.0f;
    bool _bNoPosition = true;
    Vector3 _vPosition = Vector3.zero;
    Vector3 _vViewPort = new Vector3(0.5f, 0.5f, 0.0f);

    bool _bPlay = true;
    
    	// Use this for initialization
	void Start ()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}


        Material loadingMaterial = fcSingleton<fcResourceManager>.Instance.Load("MotionBlurPostFX.mat", typeof(Material)) as Material;

        _matBlur = loadingMaterial;
        
	}
	
     /// <summary>
     /// Disabling hands the component to the host for destruction; _bEnd is cleared at the same
     /// time.
     /// </summary>
     void Update()
	{
		if (_bEnd == true)
		{
			enabled = false;
			_bEnd = false;
		}
	}


    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_bPlay == true)
        {
            // State 0 raises the blur at _fFadeStart per second; once the blur exceeds 1, state 1
            // lowers Fade from 0.25 at a tenth of _fFadeEnd per second. For example, _fFadeEnd 5
            // gives 0.5 per second, so the effect ends after half a second.
            switch (_iState)
            {
                // Generate
                case 0:
                    _fBlurValue += Time.deltaTime * _fFadeStart;

                    break;

                // Adjust Move
                case 1:
                    _Fade -= Time.deltaTime * _fFadeEnd * 0.1f;
                    if (_Fade < 0.0f)
                    {
                        _Fade = 0.0f;
                        _bEnd = true;
                    }
                    break;
            }

            // Only a negative fade-in rate can drive the value below zero; that case stops
            // playback and ends the effect as well.
            if (_fBlurValue < 0.0f)
            {
                _fBlurValue = 0.0f;
                _bPlay = false;
                _bEnd = true;
            }

            if (_fBlurValue > 1.0f)
                _iState = 1;


            // Position
            if (_bNoPosition == false)
            {
                _vViewPort = GetComponent<Camera>().WorldToViewportPoint(_vPosition);
            }
        }

        // The blit still runs when _bPlay is false, using the last values.
        _matBlur.SetVector("_Data", new Vector4(_fBlurValue, _fAddInterval, _vViewPort.x, _vViewPort.y));
        _matBlur.SetFloat("_Fade", _Fade);
        Graphics.Blit(source, destination, _matBlur);
    }


    /// <summary>
    /// Resets all progress and re-enables the component, so calling this on a running blur restarts
    /// it.
    /// </summary>
    public void SetMotionBlurInfo(Vector3 vPosition, float fInterval, float fFadeStart, float fFadeEnd, bool bNoPosition)
    {
        _vPosition = vPosition;
        _bNoPosition = bNoPosition;
        _fAddInterval = fInterval;
        _fFadeStart = fFadeStart;
        _fFadeEnd = fFadeEnd;


        this.enabled = true;
        _fBlurValue = 0.0f;
        _bPlay = true;
        _bEnd = false;
        _iState = 0;
        _Fade = 0.25f;
    }

}


/// <summary>
/// Blends the current frame with two quarter-resolution copies of earlier frames for _fLifeTime
/// seconds.
/// </summary>
public class fcCutScenePostMotionBlurEx : MonoBehaviour
{
	Material			_matBlur				= null;
 
	RenderTexture		_prevTexture			= null;
    RenderTexture		_prevTexture2			= null;
	
	/// <summary>
	/// _index picks which history texture is overwritten next; _indexRender is 0 when a capture is
	/// due.
	/// </summary>
	int					_index					= 0;
    int					_indexRender			= 0;

	float				_fAccumTime				= 0.0f;

	float				_fChangeTime			= 0.05f;
	float				_fLifeTime				= 1.0f;

	void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		_matBlur = fcSingleton<fcResourceManager>.Instance.Load("MotionBlurExPostFX.mat", typeof(Material)) as Material;
	}
	
    /// <summary>
    /// Roughly every _fChangeTime seconds _indexRender flips, which allows the next render to
    /// capture a frame. The lifetime countdown disables the component so the host destroys it.
    /// </summary>
    void Update()
	{
		_fAccumTime += Time.deltaTime;
		if (_fAccumTime > _fChangeTime)
		{
			_fAccumTime	-= _fChangeTime;
			
			_indexRender = 1 -  _indexRender;
		}
			
		_fLifeTime -= Time.deltaTime;
		if (_fLifeTime < 0.0f)
		{
			enabled = false;
		}
	}
	
	
	/// <summary>
	/// The history textures are created by this component, so they are released here when the host
	/// destroys it.
	/// </summary>
	void OnDestroy()
	{
		enabled = false;
        if (_prevTexture != null)
		{
			GameObject.Destroy(_prevTexture);
			_prevTexture = null;
		}
		
		if (_prevTexture2 != null)
		{
			GameObject.Destroy(_prevTexture2);
			_prevTexture2 = null;
		}
	}
	

	void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		if (enabled == false)
			return;


        if (_prevTexture == null)
        {
            // Created on the first rendered frame at a quarter of the source size (e.g. 1920 by
            // 1080 gives 480 by 270), and both are seeded with that frame so the first blend has
            // real data.
            _prevTexture = new RenderTexture(source.width / 4, source.height / 4, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            _prevTexture2 = new RenderTexture(source.width / 4, source.height / 4, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            Graphics.Blit(source, _prevTexture);
            Graphics.Blit(source, _prevTexture2);
        }
		
		_matBlur.SetTexture("_PrevTex", _prevTexture);
		_matBlur.SetTexture("_PrevTex2", _prevTexture2);
		
		Graphics.Blit(source, destination, _matBlur);

        
		// Store Texture
		if (_indexRender == 0)
		{
			// Captures alternate between the two textures, which then hold the two most recent
			// captures. Flipping _indexRender blocks further captures until Update flips it back.
			Graphics.Blit(source, _index == 0 ? _prevTexture : _prevTexture2);

			_index = 1 - _index;
			_indexRender = 1 - _indexRender;
		}	
	}
	
	


	
	/// <summary>
	/// The host calls this right after AddComponent, before Start runs.
	/// </summary>
	public void SetMotionBlurEx(float fChangeTime, float fLifeTime)
	{
		_fChangeTime = fChangeTime;
		_fLifeTime = fLifeTime;
	}	
}
