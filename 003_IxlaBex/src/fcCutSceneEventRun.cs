/*
 * Moves one object in a straight line toward a destination, one step per Update call. SetRunInfo
 * picks the destination from a target and run type, or from a given point. It can also turn the
 * object to face that point, and it sets the speed. Update steps the object until it reaches or
 * passes the point, snaps it there and raises p_bEnd for the caller to clear.
 */
using UnityEngine;

public class fcCutSceneEventRun
{
	private GameObject _ControlObject;

	private bool _bRunTarget;
	private bool _bEnd;
	
	private Vector3 _vTargetDir = Vector3.zero;
	private Vector3 _vTargetPosition = Vector3.zero;
	
	private float _fMoveSpeed = 1.0f;
	
	private const float STANDARD_DISTANCE = 4.0f;
	
	public bool p_bEnd { get { return _bEnd; } set { _bEnd = value; } }
	public bool p_bRun { get { return _bRunTarget; } }
	
	private void _Reset()
	{
		_bRunTarget = false;
		_ControlObject = null;
	}
	
	public void Update()
	{
		if(!_bRunTarget || _ControlObject == null)
			return;
		
		_ControlObject.transform.position += _vTargetDir * (_fMoveSpeed * Time.deltaTime);
		
		
		Vector3 vDir = _vTargetPosition - _ControlObject.transform.position;
		vDir.Normalize();
		
		float fDot = Vector3.Dot(vDir, _vTargetDir);
		// A dot product of zero or less means the point was reached or passed; a zero travel
		// direction also ends the run on the first call.
		if(fDot <= 0)
		{
			_ControlObject.transform.position = _vTargetPosition;
			
			_Reset();
			_bEnd = true;
		}
	}
	
	public bool SetRunInfo(GameObject attacker, GameObject target, float fMoveSpeed, fcE_CutSceneRun_Type eType, float fAttach = 1.0f, bool bSetRotate = true)
	{
		if(attacker == null || target == null)
			return false;
		
		_bEnd = false;
		_ControlObject = attacker;
		
		Vector3 vTargetPosition = target.transform.position;
		if(eType == fcE_CutSceneRun_Type.Forward_Center || eType == fcE_CutSceneRun_Type.Position_Center || eType == fcE_CutSceneRun_Type.Back_Center)
		{
			// Center types aim half the target collider's height up, so they need a Collider on
			// the target.
			vTargetPosition = target.transform.position + Vector3.up * target.transform.GetComponent<Collider>().bounds.size.y * 0.5f;
		}
		
		
		// This direction is flattened to the ground, so the stop-short offset is horizontal: with
		// widths 1 and 2 it is 1.5, or 3 with fAttach 2.
		Vector3 vAimDir = new Vector3(vTargetPosition.x, 0f, vTargetPosition.z) - new Vector3(_ControlObject.transform.position.x, 0, _ControlObject.transform.position.z);
		vAimDir.Normalize();
		
		
		float fDistance = 0.0f;
		if(attacker != null)
		{
			if(attacker.GetComponent<Collider>() != null)
				fDistance += attacker.GetComponent<Collider>().bounds.size.x * 0.5f;
		}
		if(target != null)
		{
			if(target.GetComponent<Collider>() != null)
				fDistance += target.GetComponent<Collider>().bounds.size.x * 0.5f;
		}
		
		
		fDistance *= fAttach;
		
		switch(eType)
		{
		case fcE_CutSceneRun_Type.Forward:
		case fcE_CutSceneRun_Type.Forward_Center:
			_vTargetPosition = vTargetPosition - vAimDir * fDistance;
			break;
			
		case fcE_CutSceneRun_Type.Position:
		case fcE_CutSceneRun_Type.Position_Center:
			_vTargetPosition = vTargetPosition;
			break;
			
		case fcE_CutSceneRun_Type.Back:
		case fcE_CutSceneRun_Type.Back_Center:
			_vTargetPosition = vTargetPosition + vAimDir * fDistance;
			break;
		}
		
		_vTargetDir = _vTargetPosition - _ControlObject.transform.position;
		_vTargetDir.Normalize();
		
		if(bSetRotate)
			_ControlObject.transform.rotation = Quaternion.LookRotation(_vTargetDir);
		
		Vector3 vDistance = _vTargetPosition - _ControlObject.transform.position;
		float fDist = vDistance.magnitude;
		// Distance cancels: with fMoveSpeed 1 over 8 units, fTime is 2 and the speed about 5.33,
		// so the move takes 1.5 seconds. Every move lasts about 1.5 / fMoveSpeed seconds.
		float fTime = fDist / STANDARD_DISTANCE;
		
		_fMoveSpeed = fMoveSpeed * 2.666666667f * fTime;
		
		_bRunTarget = true;
		
		return true;
	}
	
	/// <summary>
	/// Point form with no offset and no flattening, so the path can climb or drop.
	/// </summary>
	public bool SetRunInfo(GameObject attacker, Vector3 vTargetPos, float fMoveSpeed, bool bSetRotate = true)
	{
		if(attacker == null)
			return false;
		
		_bEnd = false;
		_ControlObject = attacker;
		
		_vTargetDir = vTargetPos - _ControlObject.transform.position;
		_vTargetDir.Normalize();
		
		_vTargetPosition = vTargetPos;
		if(bSetRotate)
			_ControlObject.transform.rotation = Quaternion.LookRotation(_vTargetDir);
		
		
		Vector3 vDistance = _vTargetPosition - _ControlObject.transform.position;
		float fDist = vDistance.magnitude;
		float fTime = fDist / STANDARD_DISTANCE;
		
		_fMoveSpeed = fMoveSpeed * 2.666666667f * fTime;
		
		_bRunTarget = true;
		
		return true;
	}
}
