/*
 * Cutscene data entry that spawns a trail prefab on a named bone of the parent object. LoadData
 * reads the prefab name, bone and lifetime from XML. Execute attaches the instance and hands the
 * lifetime to its fcSwordTrail, while GetResourceName and GetResourceType describe the prefab to
 * load.
 */
using System.Xml.Schema;
using System.IO;
using System;
using UnityEngine;

public class fcCutSceneDataTrail : fcCutSceneDataBase
{
	public const string	TYPE_NAME = "Trail";

	float		_fLifeTime = 0.0f;
	string		_strObjectName = string.Empty;
	string		_strBoneName = string.Empty;

	public fcCutSceneDataTrail()
	{
	}

	public override bool LoadData( fcXmlNode xmlNode )
	{
		xmlNode.GetAttr( "Name", ref _strObjectName );
		xmlNode.GetAttr( "Bone", ref _strBoneName );
		xmlNode.GetAttr( "Life", ref _fLifeTime );

		return true;
	}

	public override void Execute( GameObject parent )
	{
		Transform pBoneTransform = parent.transform;
		// With no bone name, or no matching child, the trail is attached to the parent itself; the
		// first Transform with that exact name wins.
		if( _strBoneName.Length > 0 )
		{
			Transform[]	pChildren = parent.GetComponentsInChildren<Transform>();
			foreach( Transform pChild in pChildren )
			{
				if( pChild.name != _strBoneName )
					continue;

				pBoneTransform = pChild;
				break;
			}
		}

		GameObject	pTrailGameObject = GameObject.Instantiate( fcSingleton< fcResourceManager >.Instance.LoadPrefab( _strObjectName ) ) as GameObject;
		Vector3		vPosition = pTrailGameObject.transform.position;
		Quaternion	qRotation = pTrailGameObject.transform.rotation;

		pTrailGameObject.transform.parent  		   = pBoneTransform;
		pTrailGameObject.transform.position 	   = pBoneTransform.position;
		pTrailGameObject.transform.rotation 	   = pBoneTransform.rotation;
		// The prefab's own position and rotation are reapplied as local values, which makes them
		// an offset from the bone.
		pTrailGameObject.transform.localPosition   = vPosition;
		pTrailGameObject.transform.localRotation   = qRotation;

		fcSwordTrail	pTrailScript = pTrailGameObject.GetComponent< fcSwordTrail >();
		if( pTrailScript == null )
		{
			// An instance without fcSwordTrail is destroyed, so nothing stays spawned.
			GameObject.Destroy( pTrailGameObject );

 			return;
		}

		pTrailScript.p_fUseLifeTime = _fLifeTime;
	}

	public override string GetResourceName()
	{
		// Drops folder and extension: "Effects/Trail01.prefab" gives "Trail01.prefab".
		return Path.GetFileNameWithoutExtension( _strObjectName ) + ".prefab";
	}

	public override System.Type GetResourceType()
	{
		return typeof( GameObject );
	}
}
