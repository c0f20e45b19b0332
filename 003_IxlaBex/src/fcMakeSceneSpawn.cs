/*
 * Five player and five enemy slots filled in the editor; fcSceneMakerMain reads them in slot order
 * and skips empty slots.
 */
using UnityEngine;

public class fcMakeSceneSpawn : MonoBehaviour
{
	public GameObject m_Player1 = null;
	public GameObject m_Player2 = null;
	public GameObject m_Player3 = null;
	public GameObject m_Player4 = null;
	public GameObject m_Player5 = null;
	
	public GameObject m_Enemy1 = null;
	public GameObject m_Enemy2 = null;
	public GameObject m_Enemy3 = null;
	public GameObject m_Enemy4 = null;
	public GameObject m_Enemy5 = null;
}
