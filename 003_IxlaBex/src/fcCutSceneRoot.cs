/*
 * Attached by fcCutSceneManager.StartCutScene to each instantiated cut scene. It holds the
 * players, enemies, attacker, target and team for that scene, and saves the attacker's and
 * target's poses at setup; other code can read or replace these through the backup properties.
 * ActiveChild switches on a named descendant, or the root itself, and registers its cameras with
 * the manager.
 */
using UnityEngine;

public class fcCutSceneRoot : MonoBehaviour
{
	private GameObject[]						_Players							= null;
	private GameObject[]						_Enemys								= null;

	private GameObject							_Attacker							= null;
	private GameObject							_Target								= null;

	private	int									_iTeam								= 0;

	private	Vector3								_vAttackerBackupPosition			= Vector3.zero;
	private	Quaternion							_qAttackerBackupRotation			= Quaternion.identity;

	private	Vector3								_vTargetBackupPosition				= Vector3.zero;
	private	Quaternion							_qTargetBackupRotation				= Quaternion.identity;


	public Vector3		p_vAttackerBackupPosition
	{
		get
		{
			return _vAttackerBackupPosition;
		}

		set
		{
			_vAttackerBackupPosition = value;
		}
	}

	public Quaternion	p_qAttackerBackupRotation
	{
		get
		{
			return _qAttackerBackupRotation;
		}

		set
		{
			_qAttackerBackupRotation = value;
		}
	}

	public Vector3		p_vTargetBackupPosition
	{
		get
		{
			return _vTargetBackupPosition;
		}

		set
		{
			_vTargetBackupPosition = value;
		}
	}

	public Quaternion	p_qTargetBackupRotation
	{
		get
		{
			return _qTargetBackupRotation;
		}

		set
		{
			_qTargetBackupRotation = value;
		}
	}

	/// <summary>
	/// The attacker must be non-null because its transform is read at once. The target may be null,
	/// and then its backups keep their earlier values.
	/// </summary>
	public void SetRootInfo( GameObject[] players, GameObject[] enemys, GameObject attacker, GameObject target, int iTeam )
	{
		_Players = players;
		_Enemys = enemys;

		_Attacker = attacker;
		_Target = target;

		_vAttackerBackupPosition = _Attacker.transform.position;
		_qAttackerBackupRotation = _Attacker.transform.rotation;

		_iTeam = iTeam;

		// With no target, no target pose is stored.
		if( target == null )
			return;

		_vTargetBackupPosition = _Target.transform.position;
		_qTargetBackupRotation = _Target.transform.rotation;
	}

	/// <summary>
	/// An index at or past the end returns null, but a negative index throws. SetRootInfo must have
	/// run first.
	/// </summary>
	public GameObject GetPlayer( int iIndex )
	{
		if( iIndex >= _Players.Length )
			return null;

		return _Players[iIndex];
	}

	public GameObject GetEnemy( int iIndex )
	{
		if( iIndex >= _Enemys.Length )
			return null;

		return _Enemys[iIndex];
	}

	public GameObject GetAttacker()
	{
		return _Attacker;
	}

	public GameObject GetTarget()
	{
		return _Target;
	}

	public GameObject[] GetPlayers()
	{
		return _Players;
	}

	public GameObject[] GetEnemys()
	{
		return _Enemys;
	}

	public int GetTeam()
	{
		return _iTeam;
	}

	public void ActiveChild( string strFindName )
	{
		Transform trans = gameObject.transform;

		// An empty name activates the cut-scene root itself; an unknown name does nothing.
		if( strFindName.Length > 0 )
		{
			trans = fcCutSceneUtil.GetChildTransform( trans, strFindName );
			if( trans == null )
				return;
		}

		trans.gameObject.SetActive( true );
		// Finds cameras on the activated object and its active descendants, since inactive
		// components are skipped by default.
		Camera[] cams = trans.gameObject.GetComponentsInChildren<Camera>();
		if( cams.Length > 0 )
			fcCutSceneManager.Instance.AddAciveCamera( cams );
	}
}
