/*
 * Shakes this object's transform with decaying sine offsets along its own right and up axes.
 * SetShakeInfo replaces any running shakes with up to one horizontal and one vertical fcShake_Info
 * and enables the component. FixedUpdate steps each shake until all have ended, then clears the
 * list and disables itself. Each shake removes its own last offset before adding a new one, so two
 * shakes can move the same transform without drifting.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCutSceneCameraShake : MonoBehaviour
{
	List< fcShake_Info >	_listShakeInfo = new List< fcShake_Info >();

	public void SetShakeInfo( float fLifeTime, float fAmpH, float fFreqH, float fPhaseH, float fAmpV, float fFreqV, float fPhaseV )
	{
		// Undo the offsets still applied so the new shakes start from the unshaken position.
		foreach( fcShake_Info pInfo in _listShakeInfo )
			pInfo.RemoveOffset();
		_listShakeInfo.Clear();
		// An amplitude of zero or less skips that axis; with both skipped the list stays empty and
		// FixedUpdate returns at once.
		if( fAmpH > 0 )
			_listShakeInfo.Add( new fcShake_Info( transform, fLifeTime, fcE_Camera_Shake_Type.Horizontal, fAmpH, fFreqH, fPhaseH ) );
		if( fAmpV > 0 )
			_listShakeInfo.Add( new fcShake_Info( transform, fLifeTime, fcE_Camera_Shake_Type.Vertical, fAmpV, fFreqV, fPhaseV ) );
		enabled = true;
	}

	public void FixedUpdate()
	{
		if( _listShakeInfo.Count == 0 )
			return;

		bool	bAllEnd = true;
		foreach( fcShake_Info pInfo in _listShakeInfo )
		{
			pInfo.Update();
			if( !pInfo.p_bEnd )
				bAllEnd = false;
		}


		if( bAllEnd )
		{
			_listShakeInfo.Clear();
			enabled = false;
		}

	}

	public class fcShake_Info
	{
		Vector3					_vOffset = Vector3.zero;
		float					_fLifeTime = 0, _fStartTime;
		float					_fAmp = 0.1f, _fFreq = 5, _fPhase;
		fcE_Camera_Shake_Type	_eShakeType;
		
		Transform				_transform;
		bool					_bEnd = false;
		Vector3					_vBackupPosition = Vector3.zero;

		public fcShake_Info( Transform trans, float fLifeTime, fcE_Camera_Shake_Type eType, float fAmp, float fFreq, float fPhase )
		{
			_transform = trans;
			_eShakeType = eType;
			_fAmp = fAmp;
			_fFreq = fFreq;
			_fPhase = fPhase;

			_fStartTime = Time.time;
			// The start is read from Time.time but elapsed time is measured with Time.fixedTime,
			// so the lifetime is shifted by their gap: fLifeTime 1, time 10.0 and fixedTime 9.98
			// give 0.98, and the shake ends when fixedTime reaches 10.98.
			_fLifeTime = fLifeTime + Time.fixedTime - _fStartTime;

			_vBackupPosition = _transform.position;
		}

		public bool p_bEnd
		{
			get { return _bEnd; }
		}

		internal void RemoveOffset()
		{
			if( _transform == null || _bEnd )
				return;
			_transform.position -= _vOffset;
			_vOffset = Vector3.zero;
		}

		public void Update()
		{
			if( _transform == null || _bEnd )
				return;

			float deltaTime = Time.fixedTime - _fStartTime;
			if( deltaTime < _fLifeTime )	// 흔들어라!
			{
				Vector3 vPosition = _transform.position;
				vPosition -= _vOffset;
				
				Vector3 vDir = _transform.up;
				if( _eShakeType == fcE_Camera_Shake_Type.Horizontal )
					vDir = _transform.right;

				// Sine at _fFreq cycles per second whose amplitude falls linearly to zero at the
				// end; with amp 0.1, freq 5, phase 0, lifetime 1 and deltaTime 0.05 the offset is
				// 0.1 × 0.95 = 0.095.
				_vOffset =  vDir * ( Mathf.Sin( 6.28318f * ( deltaTime * _fFreq ) + _fPhase ) ) * _fAmp * ( _fLifeTime - deltaTime ) / _fLifeTime;
				vPosition += _vOffset;

				_transform.position = vPosition;
			}
			else
			{
				// On ending, the transform snaps to its parent's position, or to the position
				// saved at construction if it has no parent.
				if( _transform.parent != null )
					_transform.position = _transform.parent.transform.position;
				else
					_transform.position = _vBackupPosition;
				_bEnd = true;
			}
		}
	}
}
