/*
 * Drives a test scene for cut scenes. Awake loads resources and cut-scene data, Start loads
 * animation data for the characters in the SceneMakeSpawn object, and an OnGUI button calls
 * _SetInit to start the left and/or right cut scene through fcCutSceneManager. Update drives the
 * manager and turns each reported damage into a floating number, a damage animation and a camera
 * shake; after playback it checks that the damage values add up to 100. Floating numbers live in
 * two lists that swap each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolDamageNumber
{
	/// <summary>
	/// Seconds this number has been shown; Update drops it once this reaches 1.
	/// </summary>
	public float fLife;
	public Vector3 vPosition = Vector3.zero;
	public string strNumber = string.Empty;
	public float fHeight = 1.0f;

	public ToolDamageNumber( Vector3 vPos, float fH, string strNum )
	{
		vPosition = vPos;
		strNumber = strNum;
		fHeight = fH;
	}
}

public class fcSceneMakerMain : MonoBehaviour {
	public int								m_LeftAttackerIndex					= 0;
	public int								m_LeftTargetIndex					= 0;
	public bool								m_LeftTargetMyTeam					= false;
	public GameObject						m_LeftSelectCutScene				= null;

	public int								m_RightAttackerIndex				= 0;
	public int								m_RightTargetIndex					= 0;
	public bool								m_RightTargetMyTeam					= false;
	public GameObject						m_RightSelectCutScene				= null;

	public float							m_CutSceneTime						= 3.0f;
	public string							m_CutScenePlaneTexture				= string.Empty;

	/// <summary>
	/// Set in Start from the "SceneMakeSpawn" object, which must exist and carry fcMakeSceneSpawn,
	/// since OnGUI and _SetInit read its slots.
	/// </summary>
	private	fcMakeSceneSpawn				_mss								= null;
	private	GameObject						_Plane								= null;

	private	bool							_bAnimNameToggle					= false;
	private	List<int>						_listDamage							= new List<int>();
	private	string							_strError							= string.Empty;
	private	GUIStyle						_labelStyle							= new GUIStyle();

	/// <summary>
	/// Two lists used alternately: each frame the survivors move from the current list to the other
	/// one.
	/// </summary>
	private List<ToolDamageNumber>[]		_listToolDamage						= new List<ToolDamageNumber>[2];
	private int								_iToolDamageIndex					= 0;
	private	bool							_bLog								= false;
	void Awake()
	{
		fcResourceManager.Instance.Init();
		fcCutSceneManager.Instance.LoadData();

		_labelStyle.normal.textColor = Color.red;

		_listToolDamage[0] = new List<ToolDamageNumber>();
		_listToolDamage[1] = new List<ToolDamageNumber>();
	}

	// Use this for initialization
	void Start () {
		// Hidden by _SetInit when a cut scene turns its background off, and shown again by Update
		// once playback ends.
		_Plane = GameObject.Find( "Plane" );

		GameObject spawnObj = GameObject.Find( "SceneMakeSpawn" );
		_mss = spawnObj.GetComponent<fcMakeSceneSpawn>() as fcMakeSceneSpawn;

		GameObject[] prefabObjs = new GameObject[]{
													_mss.m_Player1,
													_mss.m_Player2,
													_mss.m_Player3,
													_mss.m_Player4,
													_mss.m_Player5,
													_mss.m_Enemy1,
													_mss.m_Enemy2,
													_mss.m_Enemy3,
													_mss.m_Enemy4,
													_mss.m_Enemy5,
												};

		foreach( GameObject prefabObj in prefabObjs )
		{
			if( prefabObj == null )
				continue;

			// Each character gets an fcAnimationController, added if missing, because Update and
			// OnGUI read it later.
			fcAnimationController Anim = prefabObj.GetComponent<fcAnimationController>() as fcAnimationController;
			if( Anim == null )
				Anim = prefabObj.AddComponent<fcAnimationController>();

			Anim.LoadData( "" );
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The manager's Update runs from here, so play time advances only while this component
		// updates.
		fcCutSceneManager.Instance.Update();

		if( !fcCutSceneManager.Instance.p_bIsPlay )
		{
			if( _listDamage.Count > 0 )
			{
				// Runs once per cut scene, because the list is cleared right after. For example,
				// hits of 30, 30 and 40 pass, while 30 and 60 report "(90)".
				int iTotal = 0;
				for( int i = 0; i < _listDamage.Count; i++ )
				{
					iTotal += _listDamage[i];
				}

				_listDamage.Clear();

				if( iTotal != 100 )
				{
					_strError = "Error!!! Total damage must have 100.(" + iTotal.ToString() + ")";
				}
			}

			if( _Plane != null && !_Plane.activeInHierarchy )
				_Plane.SetActive( true );
		}

		// p_DamageCutSceneRoot must be set whenever the percent is above 0. The value is consumed
		// by zeroing both afterwards. If the target is null, both are kept and tried again next
		// frame.
		if( fcCutSceneManager.Instance.p_iDamagePercent > 0 )
		{
			GameObject target = fcCutSceneManager.Instance.p_DamageCutSceneRoot.GetTarget();
			if( target != null )
			{
				fcDebug.Log( "[Display] Damage - " + fcCutSceneManager.Instance.p_iDamagePercent.ToString(), "CutScene" );
				// The target needs a Collider for the label height and an fcAnimationController
				// for the damage animation.
				ToolDamageNumber dn = new ToolDamageNumber( target.transform.position, target.GetComponent<Collider>().bounds.size.y, fcCutSceneManager.Instance.p_iDamagePercent.ToString() );
				_listToolDamage[_iToolDamageIndex].Add( dn );

				fcAnimationController Anim = target.GetComponent<fcAnimationController>() as fcAnimationController;
				Anim.Play( "Damage", "Idle", 0.0f );

				fcCutSceneManager.Instance.ExecuteCameraShake( false );
				_listDamage.Add( fcCutSceneManager.Instance.p_iDamagePercent );
				fcCutSceneManager.Instance.p_iDamagePercent = 0;
				fcCutSceneManager.Instance.p_DamageCutSceneRoot = null;
			}
		}

		// Index flips between 0 and 1. Each number rises one unit per second and is kept only
		// while its life is under one second.
		int iNextDamageNumberIndex = 1 - _iToolDamageIndex;

		_listToolDamage[iNextDamageNumberIndex].Clear();
		foreach( ToolDamageNumber dn in _listToolDamage[_iToolDamageIndex] )
		{
			dn.vPosition += (Vector3.up * Time.deltaTime);
			dn.fLife += Time.deltaTime;
			
			if( dn.fLife < 1.0f )
				_listToolDamage[iNextDamageNumberIndex].Add( dn );
		}
		_listToolDamage[_iToolDamageIndex].Clear();

		_iToolDamageIndex = iNextDamageNumberIndex;
	}

	void OnGUI()
	{
		GUILayout.Space( 17 );

		GUILayout.Label( _strError, _labelStyle );

		GUILayout.Label( "Play Time : " + fcCutSceneManager.Instance.p_fPlayTime.ToString() );
		// The button shows only while no cut scene is playing.
		if( !fcCutSceneManager.Instance.p_bIsPlay && GUILayout.Button( "Start CutScene" ) )
		{
			if( m_LeftSelectCutScene != null || m_RightSelectCutScene != null )
				_SetInit();
		}

		_bAnimNameToggle = GUILayout.Toggle( _bAnimNameToggle, "Show AniName" );
		if( _bAnimNameToggle )
		{
			GameObject[] prefabObjs = new GameObject[]{
				_mss.m_Player1,
				_mss.m_Player2,
				_mss.m_Player3,
				_mss.m_Player4,
				_mss.m_Player5,
				_mss.m_Enemy1,
				_mss.m_Enemy2,
				_mss.m_Enemy3,
				_mss.m_Enemy4,
				_mss.m_Enemy5,
			};

			foreach( GameObject prefabObj in prefabObjs )
			{
				if( prefabObj == null )
					continue;

				// Places the label at the top of the collider, as seen through the current
				// cut-scene camera.
				Vector3 vPosition = _GetObjectScreenPos( prefabObj.transform.position, prefabObj.GetComponent<Collider>().bounds.size.y );
				GUI.Label( new Rect( vPosition.x, vPosition.y, 100, 25 ), prefabObj.GetComponent<fcAnimationController>().p_CurrentAnimationName );
			}
		}

		bool bLog = GUILayout.Toggle( _bLog, "Show Log" );
		if( bLog != _bLog )
		{
			_bLog = bLog;
			// Switches fcDebug between the "CutScene" mask and "None", and only when the toggle
			// changes.
			fcDebug.SetMask( _bLog ? "CutScene" : "None" );
		}

		foreach( ToolDamageNumber dn in _listToolDamage[_iToolDamageIndex] )
		{
			Vector3 v = _GetObjectScreenPos( dn.vPosition, dn.fHeight );
			GUI.Label( new Rect( v.x, v.y, 100, 25 ), dn.strNumber );
		}
	}

	/// <summary>
	/// Each non-empty slot's current pose is saved, so the manager's Reset can put the characters
	/// back when the scene ends.
	/// </summary>
	private void _SetInit()
	{
		_strError = string.Empty;

		GameObject[] listPlayer = new GameObject[]{
			_mss.m_Player1,
			_mss.m_Player2,
			_mss.m_Player3,
			_mss.m_Player4,
			_mss.m_Player5,
		};

		GameObject[] listEnemy = new GameObject[]{
			_mss.m_Enemy1,
			_mss.m_Enemy2,
			_mss.m_Enemy3,
			_mss.m_Enemy4,
			_mss.m_Enemy5,
		};

		List<fcCutSceneCharacterInfo> listPlayersInfo = new List<fcCutSceneCharacterInfo>();
		List<fcCutSceneCharacterInfo> listEnemysInfo = new List<fcCutSceneCharacterInfo>();

		foreach( GameObject player in listPlayer )
		{
			if( player != null )
				listPlayersInfo.Add( new fcCutSceneCharacterInfo( player, player.transform.position, player.transform.rotation ) );
		}

		foreach( GameObject enemy in listEnemy )
		{
			if( enemy != null )
				listEnemysInfo.Add( new fcCutSceneCharacterInfo( enemy, enemy.transform.position, enemy.transform.rotation ) );
		}

		if( m_LeftSelectCutScene != null )
		{
			fcCutSceneManager.Instance.SetCutSceneInfo( m_CutSceneTime, listPlayersInfo.ToArray(), listEnemysInfo.ToArray(), m_CutScenePlaneTexture );

			// Indexes refer to the five fixed slots, so they must be 0–4; an empty slot gives a
			// null target or attacker.
			GameObject target = m_LeftTargetMyTeam ? listPlayer[m_LeftTargetIndex] : listEnemy[m_LeftTargetIndex];

			// Team 0 for the left side. A null attacker makes StartCutScene return with no effect.
			fcCutSceneManager.Instance.StartCutScene( m_LeftSelectCutScene, listPlayer[m_LeftAttackerIndex], target, 0 );

			fcCutSceneEventInterface CutSceneEvent = m_LeftSelectCutScene.GetComponent<fcCutSceneEvent>() as fcCutSceneEventInterface;
			if( CutSceneEvent == null )
				CutSceneEvent = m_LeftSelectCutScene.GetComponent<fcCutSceneEventCommand>() as fcCutSceneEventInterface;
			if( _Plane != null && CutSceneEvent != null && !CutSceneEvent.m_Background )
				_Plane.SetActive( false );
		}

		if( m_RightSelectCutScene != null )
		{
			// For the right side the lists are swapped, so the enemies are passed as players and
			// team 1 is used.
			fcCutSceneManager.Instance.SetCutSceneInfo( m_CutSceneTime, listEnemysInfo.ToArray(), listPlayersInfo.ToArray(), m_CutScenePlaneTexture );

			GameObject target = m_RightTargetMyTeam ? listEnemy[m_RightTargetIndex] : listPlayer[m_RightTargetIndex];

			fcCutSceneManager.Instance.StartCutScene( m_RightSelectCutScene, listEnemy[m_RightAttackerIndex], target, 1 );

			fcCutSceneEventInterface CutSceneEvent = m_RightSelectCutScene.GetComponent<fcCutSceneEvent>() as fcCutSceneEventInterface;
			if( CutSceneEvent == null )
				CutSceneEvent = m_RightSelectCutScene.GetComponent<fcCutSceneEventCommand>() as fcCutSceneEventInterface;
			if( _Plane != null && CutSceneEvent != null && !CutSceneEvent.m_Background )
				_Plane.SetActive( false );
		}

	}

	/// <summary>
	/// Returns GUI coordinates for a point fHeight above vOriginPos. Screen y grows upward and GUI
	/// y downward, so y is flipped: with a screen height of 600, screen y 450 becomes GUI y 150.
	/// </summary>
	private Vector3 _GetObjectScreenPos( Vector3 vOriginPos, float fHeight )
	{
		Camera cam = fcCutSceneManager.Instance.p_CurrentCamera;
		Vector3 vPosition = new Vector3();
		vPosition.x = vOriginPos.x;
		vPosition.y = vOriginPos.y + fHeight;
		vPosition.z = vOriginPos.z;
		vPosition = cam.WorldToScreenPoint( vPosition );
		vPosition.y = -( vPosition.y - Screen.height );

		return vPosition;
	}
}
