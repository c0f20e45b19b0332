/*
 * Runs one cut scene at a time as a singleton. SetCutSceneInfo first calls Reset, then stores the
 * characters' spawn data and prepares a hidden backdrop plane. StartCutScene then instantiates the
 * cut-scene prefab, attaches an fcCutSceneRoot and picks the camera to show. Update adds frame
 * time and, once the maximum is passed, calls Reset, which brings back hidden UI and stage,
 * returns characters to their spawn poses and destroys the plane and cut-scene objects. The
 * current camera is the last entry of a camera stack, with Camera.main as the fallback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcCutSceneManager : fcSingleton<fcCutSceneManager>
{
	/// <summary>
	/// Length in seconds, set by SetCutSceneInfo; Update ends the scene once _fPlayTime is greater
	/// than this.
	/// </summary>
	private	float							_fMaxPlayTime						= 0f;
	private	float							_fPlayTime							= 0f;
	private	bool							_bPlay								= false;
	/// <summary>
	/// Camera stack; its last element becomes _CurrentCamera in AddAciveCamera and
	/// RemoveUnAciveCamera.
	/// </summary>
	private List<Camera>					_listActiveCameras					= new List<Camera>();
	private Camera							_CurrentCamera						= null;
	private int								_iDamagePercent						= 0;
	private fcCutSceneRoot					_DamageCutSceneRoot					= null;
	private bool							_bUIVisible							= true;
	/// <summary>
	/// Set only when StartCutScene hides the stage, so Reset turns the stage back on only in that
	/// case.
	/// </summary>
	private bool							_bBackgroundHide					= false;
	private Queue<int>						_queueDamage						= new Queue<int>();

	private	fcCutSceneData					_CutSceneData						= new fcCutSceneData();

	private	List<GameObject>				_listCutScene						= new List<GameObject>();

	/// <summary>
	/// Returned by GetTeamCutScenePosition: z -2 for the team equal to _iPlayerTeamID, z +2 for any
	/// other team.
	/// </summary>
	private Vector3							_vCutScenePlayersPos				= new Vector3( 0.0f, 0.0f, -2.0f );
	private Vector3							_vCutSceneEnemysPos					= new Vector3( 0.0f, 0.0f, 2.0f );

	private	GameObject						_PlaneObject						= null;
	private List<GameObject>				_listPlane							= new List<GameObject>();
	private List<fcCutSceneCharacterInfo>	_listPlayerSpwanInfo				= new List<fcCutSceneCharacterInfo>();
	private List<fcCutSceneCharacterInfo>	_listEnemySpwanInfo					= new List<fcCutSceneCharacterInfo>();

	private	int								_iPlayerTeamID						= 0;

	private	GameObject						_LastAttacker						= null;
	private	GameObject						_LastTarget							= null;

	public float							p_fMaxPlayTime
	{
		get
		{
			return _fMaxPlayTime;
		}
	}

	public float							p_fPlayTime
	{
		get
		{
			return _fPlayTime;
		}
	}

	public bool								p_bIsPlay
	{
		get
		{
			return _bPlay;
		}
	}

	public int								p_iDamagePercent
	{
		get
		{
			return _iDamagePercent;
		}

		set
		{
			_iDamagePercent = value;
		}
	}

	public fcCutSceneRoot					p_DamageCutSceneRoot
	{
		set
		{
			_DamageCutSceneRoot = value;
		}

		get
		{
			return _DamageCutSceneRoot;
		}
	}

	public bool								p_bUIVisible
	{
		set
		{
			_bUIVisible = value;
		}

		get
		{
			return _bUIVisible;
		}
	}

	/// <summary>
	/// Each read removes a value. For example, after setting 30 and then 70, reads return 30, then
	/// 70, then 0 because the queue is empty.
	/// </summary>
	public int								p_QueueDamage
	{
		set
		{
			_queueDamage.Enqueue( value );
		}

		get
		{
			return _queueDamage.Count == 0 ? 0 : _queueDamage.Dequeue();
		}
	}

	public Camera							p_CurrentCamera
	{
		set
		{
			_CurrentCamera = value;
		}

		get
		{
			// Assigning null means "use Camera.main", because the getter falls back to it.
			return _CurrentCamera == null ? Camera.main : _CurrentCamera;
		}
	}

	public int								p_iPlayerTeamID
	{
		set
		{
			_iPlayerTeamID = value;
		}
	}

	public GameObject						p_LastAttacker
	{
		get
		{
			return _LastAttacker;
		}
	}

	public GameObject						p_LastTarget
	{
		get
		{
			return _LastTarget;
		}
	}

	/// <summary>
	/// Characters are returned before the cut-scene objects are destroyed, and RetrunData clears
	/// each character's parent, so a character placed under a cut-scene object is not destroyed
	/// with it.
	/// </summary>
	public void Reset()
	{
		_fMaxPlayTime = 0.0f;
		_fPlayTime = 0.0f;
		_bPlay = false;
		_iDamagePercent = 0;
		// This goes through the singleton Instance rather than this object, and the HP gauge is
		// re-shown only if StartCutScene hid it.
		if( !fcCutSceneManager.Instance.p_bUIVisible )
		{
			fcUIManager.Instance.ShowHPGauge( true );
			fcCutSceneManager.Instance.p_bUIVisible = true;
		}
		_queueDamage.Clear();

		_listActiveCameras.Clear();

		if( _bBackgroundHide )
		{
			_bBackgroundHide = false;
			fcStageManager.Instance.SetActive( true );
		}

		for( int i = 0; i < _listPlane.Count; i++ )
			Object.Destroy( _listPlane[i] );
		_listPlane.Clear();

		for( int i = 0; i < _listPlayerSpwanInfo.Count; i++ )
			_listPlayerSpwanInfo[i].RetrunData();
		_listPlayerSpwanInfo.Clear();

		for( int i = 0; i < _listEnemySpwanInfo.Count; i++ )
			_listEnemySpwanInfo[i].RetrunData();
		_listEnemySpwanInfo.Clear();

		if( _PlaneObject != null )
		{
			Object.Destroy( _PlaneObject );
			_PlaneObject = null;
		}

		for( int i = 0; i < _listCutScene.Count; i++ )
			Object.Destroy( _listCutScene[i] );
		_listCutScene.Clear();
	}

	/// <summary>
	/// Reset has just set _PlaneObject to null, so the plane prefab is loaded on every call. If the
	/// prefab is missing, the method returns with the scene already marked as playing.
	/// </summary>
	public void SetCutSceneInfo( float fMaxPlayTime, fcCutSceneCharacterInfo[] players, fcCutSceneCharacterInfo[] enemys, string strCutScenePlaneTexture )
	{
		Reset();

		_listPlayerSpwanInfo.AddRange( players );
		_listEnemySpwanInfo.AddRange( enemys );

		_fMaxPlayTime = fMaxPlayTime;
		_bPlay = true;

		p_CurrentCamera = null;
		_listActiveCameras.Clear();
		
		if( _PlaneObject == null )
		{
			GameObject prefabPlane = fcResourceManager.Instance.LoadPrefab( "CutScenePlane00" );
			if( prefabPlane == null )
				return;

			_PlaneObject = GameObject.Instantiate( prefabPlane ) as GameObject;

			// An empty texture name keeps the prefab's own texture.
			if( strCutScenePlaneTexture.Length > 0 )
			{
				Texture2D tex2d = fcResourceManager.Instance.Load( strCutScenePlaneTexture, typeof( Texture2D ) ) as Texture2D;
				if( tex2d != null )
				{
					int iChildCount = _PlaneObject.transform.GetChildCount();
					for( int i = 0; i < iChildCount; i++ )
					{
						Transform childTransform = _PlaneObject.transform.GetChild( i );
						// Only the first direct child with this name gets the texture.
						if( childTransform.gameObject.name == "CutScenePlane00" )
						{
							childTransform.GetComponent<Renderer>().material.SetTexture( "_MainTex", tex2d );
							break;
						}
					}
				}
			}

			// The plane stays hidden until StartCutScene runs an event with m_Plane set.
			_PlaneObject.SetActive( false );
		}
	}

	/// <summary>
	/// Needs SetCutSceneInfo first, because the character lists it passes on are the ones that call
	/// filled. A null attacker leaves everything unchanged.
	/// </summary>
	public void StartCutScene( GameObject prefabCutScene, GameObject attacker, GameObject target, int iTeam )
	{
		if( attacker == null )
			return;

		_LastAttacker = attacker;
		_LastTarget = target;

		GameObject cutScene = GameObject.Instantiate( prefabCutScene ) as GameObject;

		// fcCutSceneEvent is looked for first and fcCutSceneEventCommand second; with neither,
		// stage, rotation and plane are left alone.
		fcCutSceneEventInterface CutSceneEvent = cutScene.GetComponent<fcCutSceneEvent>() as fcCutSceneEventInterface;
		if( CutSceneEvent == null )
			CutSceneEvent = cutScene.GetComponent<fcCutSceneEventCommand>() as fcCutSceneEventInterface;
		if( CutSceneEvent != null )
		{
			if( !CutSceneEvent.m_Background )
			{
				fcStageManager.Instance.SetActive( false );
				_bBackgroundHide = true;
			}

			// Applies the prefab's own rotation on top of the attacker's facing, so the scene
			// turns with the attacker.
			if( CutSceneEvent.m_Rotate )
				cutScene.transform.rotation = attacker.transform.rotation * cutScene.transform.rotation; 
		}

		if( CutSceneEvent != null && CutSceneEvent.m_Plane && _PlaneObject != null )
			_PlaneObject.SetActive( true );

		List<GameObject> players = new List<GameObject>();
		foreach( fcCutSceneCharacterInfo info in _listPlayerSpwanInfo )
			players.Add( info.m_Character );

		List<GameObject> enemys = new List<GameObject>();
		foreach( fcCutSceneCharacterInfo info in _listEnemySpwanInfo )
			enemys.Add( info.m_Character );

		fcCutSceneRoot CutSceneRoot = cutScene.AddComponent<fcCutSceneRoot>();
		// Characters are passed in the same order as the spawn info lists, which is the order
		// fcCutSceneRoot.GetPlayer and GetEnemy index by.
		CutSceneRoot.SetRootInfo( players.ToArray(), enemys.ToArray(), attacker, target, iTeam );

		_listCutScene.Add( cutScene );

		List<Camera> listActiveCam = new List<Camera>();
		List<Component> listCutSceneCams = new List<Component>();
		// Only descendants are searched, not the cut-scene root itself.
		fcCutSceneUtil.GetChildComponents( cutScene.transform, "Camera", listCutSceneCams );

		// Any camera found hides the HP gauge, even an inactive one; only active cameras are
		// pushed below.
		if( listCutSceneCams.Count > 0 )
		{
			fcUIManager.Instance.ShowHPGauge( false );
			_bUIVisible = false;
		}

		foreach( Camera cam in listCutSceneCams )
		{
			if( cam.gameObject.activeInHierarchy )
				listActiveCam.Add( cam );
		}

		AddAciveCamera( listActiveCam.ToArray() );

	}


	public void Update()
	{
		if( !_bPlay )
			return;

		_fPlayTime += Time.deltaTime;
		// The test is strictly greater. With a maximum of 3.0 the scene ends on the first frame
		// where the total passes 3.0.
		if( _fMaxPlayTime < _fPlayTime )
		{
			_bPlay = false;
			_fMaxPlayTime = 0.0f;
			_fPlayTime = 0.0f;

			Reset();
		}
	}

	public void LoadData()
	{
		_CutSceneData.LoadData( "CutSceneData", "CutSceneData" );
	}

	public fcCutSceneDataBase GetData( string strIndex )
	{
		return _CutSceneData.GetData( strIndex );
	}

	public Object[] PreloadData()
	{
		List<Object> objs = new List<Object>();

		objs.Add( fcResourceManager.Instance.LoadPrefab( "PostDistortionPlane" ) );
		objs.Add( fcResourceManager.Instance.Load( "MotionBlurPostFX.mat", typeof ( Material ) ) );
		objs.Add( fcResourceManager.Instance.Load( "MotionBlurExPostFX.mat", typeof ( Material ) ) );
		objs.Add( fcResourceManager.Instance.LoadPrefab( "CutScenePlane00" ) );

		return objs.ToArray();
	}


	/// <summary>
	/// New cameras go on the end of the stack and the last one becomes current. With an empty stack
	/// the current camera is Camera.main. In wide mode a cut-scene camera copies the main camera's
	/// viewport rect.
	/// </summary>
	public void AddAciveCamera( Camera[] cams )
	{
		p_CurrentCamera = null;

		_listActiveCameras.AddRange( cams );

		if( _listActiveCameras.Count > 0 )
		{
			p_CurrentCamera = _listActiveCameras[_listActiveCameras.Count - 1];
		}

		if( p_CurrentCamera == null )
			p_CurrentCamera = Camera.main;
		else if( fcUserConfig.Instance.m_bWideMode )
			p_CurrentCamera.rect = Camera.main.rect;
	}

	public void RemoveUnAciveCamera()
	{
		p_CurrentCamera = null;

		// Cameras are gathered first and removed afterwards, because removing from a List during
		// foreach throws.
		List<Camera> removeCamList = new List<Camera>();
		foreach( Camera cam in _listActiveCameras )
		{
			if( !cam.gameObject.activeInHierarchy )
				removeCamList.Add( cam );
		}

		foreach( Camera cam in removeCamList )
		{
			_listActiveCameras.Remove( cam );
		}

		if( _listActiveCameras.Count > 0 )
		{
			p_CurrentCamera = _listActiveCameras[_listActiveCameras.Count - 1];
		}

		if( p_CurrentCamera == null )
			p_CurrentCamera = Camera.main;
		else if( fcUserConfig.Instance.m_bWideMode )
			p_CurrentCamera.rect = Camera.main.rect;
	}

	public Vector3 GetTeamCutScenePosition( int iTeam )
	{
		return iTeam == _iPlayerTeamID ? _vCutScenePlayersPos : _vCutSceneEnemysPos;
	}

	public void ExecuteCameraShake( bool bCritical )
	{
		// Two independent random strengths in [1, 10]; the amount is 0.2 for a critical hit and
		// 0.05 otherwise.
		float fPower = UnityEngine.Random.Range( 1.0f, 10.0f );
		float fSecondPower = UnityEngine.Random.Range( 1.0f, 10.0f );
		float fAmount = bCritical ? 0.2f : 0.05f;

		fcCutSceneDataCameraShake CameraShake = new fcCutSceneDataCameraShake( 0.3f, fAmount, 8.0f, fPower, fAmount, 8.0f, fSecondPower );

		CameraShake.Execute( null );
	}
}
