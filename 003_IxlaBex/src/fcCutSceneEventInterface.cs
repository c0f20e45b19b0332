/*
 * Per-event settings component; the run and return speeds feed the execute class.
 */
using UnityEngine;

public class fcCutSceneEventInterface : MonoBehaviour
{
	public bool m_Rotate;
	public bool m_Plane;
	
	public float m_RunMoveSpeed = 1f;
	public float m_ReturnMoveSpeed = 1f;
	
	public bool m_Active = true;
	public bool m_Background = true;
}
