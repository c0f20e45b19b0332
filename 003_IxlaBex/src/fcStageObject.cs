/*
 * Sets up a test stage scene when it starts, then keeps it running. Start loads the named stage
 * through the fcStageManager singleton, creates a camera if the scene has none, and builds either
 * the full stage or only its spawn objects. It then places prefabs on the Respawn-tagged points
 * and attaches the LUT texture to the main camera. Update ticks the stage manager and reapplies
 * the LUT whenever the texture changes. An on-screen button starts or stops the stage movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcStageObject : MonoBehaviour
{
	/// <summary>
	/// Prefab names are paired by index with the Respawn-tagged objects in _CreateSpwanObject. An
	/// empty entry leaves that spawn point unused.
	/// </summary>
	public string	[] m_strObjectName;	// using Respawn Object Creator
	public Texture2D	m_lutTexture;
	private bool	_bMove						= false;

	/// <summary>
	/// Set only at the end of Start, so Update does not tick the stage manager until setup is done.
	/// </summary>
	private bool	_bLoad						= false;
	public bool		m_bLoadStage				= true;
	public string	m_strStageResName			= string.Empty;
	public bool		m_bCreateStageAll			= true;
	public float	m_fMoveSpeed				= 2.5f;
	public bool		m_bCreateObject				= true;

	/// <summary>
	/// Name of the LUT texture last given to the camera. Update compares against it to notice a
	/// swapped texture.
	/// </summary>
	private string	m_strLutTextureName			= string.Empty;
	/// <summary>
	/// Holds objects from team 1 spawn points. OnGUI plays Walk or Idle on them.
	/// </summary>
	private List< fcAnimationController >
					_PlayerObjectList			= new List< fcAnimationController >();
	/// <summary>
	/// Holds objects from every other team. OnGUI hides them while the stage moves and shows them
	/// again when it stops.
	/// </summary>
	private List< fcAnimationController >
					_EnemyObjectList			= new List< fcAnimationController >();
    
    void Start ()
	{
		// Initialised first because the stage load, the camera prefab and the spawn prefabs below
		// all go through the resource manager.
		fcSingleton< fcResourceManager >.Instance.Init();

		if( m_bLoadStage == true )
		{
			if( m_strStageResName.Length > 0 )
			{
				fcSingleton< fcStageManager >.Instance.Load( m_strStageResName );
				fcSingleton< fcStageManager >.Instance.m_fMoveSpeed	= m_fMoveSpeed;

				if( Camera.main == null )
				{
					GameObject	obj	= fcSingleton< fcResourceManager >.Instance.LoadPrefab( fcSingleton< fcStageManager >.Instance.p_strNormalCamera );
					Instantiate( obj );
				}
			}
			else
			{
				// With no resource name there is nothing to load, so the flag is cleared. This
				// picks the spawn-only branch below and hides the OnGUI button.
				m_bLoadStage	= false;
			}
		}

		if( m_bLoadStage == true )
		{
			fcSingleton< fcStageManager >.Instance.CreateGameObject( m_bCreateStageAll );
		}
		else
		{
			fcSingleton< fcStageManager >.Instance.CreateSpwanObject();
		}

		if( m_bCreateObject == true )
		{
			_CreateSpwanObject();
		}

		// Uses whatever Camera.main is at this point, including a camera just instantiated above,
		// and adds fcLUT_Camera if the camera lacks it.
		if( Camera.main != null && m_lutTexture != null )
		{
			m_strLutTextureName	= m_lutTexture.name;
			fcLUT_Camera	script	= Camera.main.gameObject.GetComponent< fcLUT_Camera >();
			if( script != null )
			{
				script._texture_lut	= m_lutTexture;
			}
			else
			{
				fcLUT_Camera	lutCamera	= Camera.main.gameObject.AddComponent< fcLUT_Camera >();
				lutCamera._texture_lut	= m_lutTexture;
			}
		}

		_bLoad	= true;
    }
	
	private void _CreateSpwanObject()
	{
		GameObject[]	arrayRespawnObject	= GameObject.FindGameObjectsWithTag( "Respawn" );
		if( arrayRespawnObject.Length <= 0 )
		{
			fcDebug.LogError( "Not found Respawn Tag GameObject", "None" );
			return;
		}

		int	iIndex = 0;
		foreach( GameObject objRespawn in arrayRespawnObject )
		{
			fcSpawnUnit	spwan	= objRespawn.GetComponent< fcSpawnUnit >();
			// A spawn point without fcSpawnUnit ends the whole loop, so later spawn points get
			// nothing.
			if( spwan == null )
			{
				fcDebug.LogError( "Not found fcSpawnUnit Script Component", "None" );
				return;
			}

			// When there are more spawn points than names, the extra points stay empty.
			if( iIndex >= m_strObjectName.Length )
			{
				break;
			}

			if( m_strObjectName[ iIndex ].Length > 0 )
			{
				GameObject	createObject	= fcSingleton< fcResourceManager >.Instance.LoadPrefab( m_strObjectName[ iIndex ] );
				if( createObject != null )
				{
					GameObject	objInstanceObject	= Instantiate( createObject, objRespawn.transform.position, objRespawn.transform.rotation ) as GameObject;
					// Replaces the "(Clone)" suffix that Instantiate adds with the prefab's own
					// name.
					objInstanceObject.name			= createObject.name;
					fcAnimationController	ctrl	= objInstanceObject.GetComponent< fcAnimationController >();
					if( ctrl == null )
					{
						ctrl	= objInstanceObject.AddComponent< fcAnimationController >();
					}
					
					// Team 1 counts as the player side. Any other team value goes to the enemy
					// list.
					if( spwan.m_iTeam == 1 )
					{
						_PlayerObjectList.Add( ctrl );
					}
					else
					{
						_EnemyObjectList.Add( ctrl );
					}
				}
			}

			// The index advances even for an empty name, which keeps names aligned with spawn
			// points.
			++iIndex;
		}
	}

    void Update()
	{
		if( _bLoad == true )
		{
			fcSingleton< fcStageManager >.Instance.Update();
		}

		if( Camera.main != null && m_lutTexture != null )
		{
			// Reapplies only when the name differs, for example after the texture is swapped in
			// the inspector at runtime.
			if( m_strLutTextureName != m_lutTexture.name )
			{
				m_strLutTextureName	= m_lutTexture.name;
				fcLUT_Camera	script	= Camera.main.gameObject.GetComponent< fcLUT_Camera >();
				if( script != null )
				{
					script._texture_lut	= m_lutTexture;
				}
				else
				{
					fcLUT_Camera	lutCamera	= Camera.main.gameObject.AddComponent< fcLUT_Camera >();
					lutCamera._texture_lut	= m_lutTexture;
				}
			}
		}
	}

    void OnGUI()
	{
		if( m_bLoadStage == true )
		{
			string	strMoveName	= _bMove ? "Stop" : "Move";
			// The button sits 100 px from the right edge and 80 px from the top, and is 80×40.
			if( GUI.Button( new Rect( Screen.width - 100, 80, 80, 40 ), strMoveName ) )
			{
				_bMove	= !_bMove;			
				fcSingleton< fcStageManager >.Instance.p_bMove		= _bMove;
				// Pushed again on every toggle, so edits to m_fMoveSpeed take effect without a
				// reload.
				fcSingleton< fcStageManager >.Instance.m_fMoveSpeed	= m_fMoveSpeed;

				if( _bMove == true )
				{
					foreach( fcAnimationController ctrl in _PlayerObjectList )
					{
						ctrl.Play( "Walk", string.Empty, 0.3f );
					}
					foreach( fcAnimationController ctrl in _EnemyObjectList )
					{
						ctrl.gameObject.SetActive( false );
					}
				}
				else
				{
					foreach( fcAnimationController ctrl in _PlayerObjectList )
					{
						ctrl.Play( "Idle", string.Empty, 0.3f );
					}
					foreach( fcAnimationController ctrl in _EnemyObjectList )
					{
						ctrl.gameObject.SetActive( true );
					}
				}
			}
		}
    }
}
