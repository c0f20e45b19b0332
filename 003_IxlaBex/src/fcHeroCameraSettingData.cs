/*
 * Plain holder for a pair of camera position and rotation vectors.
 */
using UnityEngine;

public class fcHeroCameraSettingData
{    
	public Vector3 m_vPos;
	public Vector3 m_vRot;
}
