/*
 * Records where a character stood before a cut scene and puts it back afterwards: the constructor
 * stores the object with a spawn position and rotation, and RetrunData restores that pose,
 * reactivates the object and its renderers, and detaches it from any parent.
 */
using UnityEngine;

public class fcCutSceneCharacterInfo
{
	public GameObject					m_Character							= null;
	public Vector3						m_vSpwanPosition					= Vector3.zero;
	public Quaternion					m_qSpwanRotation					= Quaternion.identity;

	public fcCutSceneCharacterInfo( GameObject gameObject, Vector3 vSpwanPos, Quaternion qSpwanRot )
	{
		m_Character = gameObject;
		m_vSpwanPosition = vSpwanPos;
		m_qSpwanRotation = qSpwanRot;
	}

	/// <summary>
	/// A null character is skipped, so an entry whose object was destroyed does nothing.
	/// </summary>
	public void RetrunData()
	{
		if( m_Character == null )
			return;

		m_Character.transform.position = m_vSpwanPosition;
		m_Character.transform.rotation = m_qSpwanRotation;
		_SetActiveRenderer( m_Character );
		m_Character.transform.parent = null;
	}

	private void _SetActiveRenderer( GameObject gameObject )
	{
		if( !gameObject.activeInHierarchy ) gameObject.SetActive( true );
		for( int i = 0; i < gameObject.transform.childCount; i++ )
		{
			Transform child = gameObject.transform.GetChild( i );
			Renderer renderer = child.gameObject.GetComponent<Renderer>();
			if( renderer != null )
			{
				if( !child.gameObject.activeInHierarchy )
				{
					child.gameObject.SetActive( true );
					// Particle renderers are left as they are once their object is reactivated;
					// other renderers are switched on.
					if( renderer.GetType() != typeof( ParticleSystemRenderer ) )
						renderer.enabled = true;
				}
				else
					renderer.enabled = true;
			}

			_SetActiveRenderer( child.gameObject );
		}
	}
}
