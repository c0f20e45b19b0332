/*
 * Plays its clip through fcSoundManager m_StartTime seconds after Start and then disables itself;
 * when the object is destroyed, a looping clip is removed by clip name.
 */
using UnityEngine;

public class fcSoundPlay : MonoBehaviour 
{
	public AudioClip	m_AudioClip;
	public float		m_StartTime;
	public bool			m_Loop;
	public float		m_Volume = 1f;

	void Start()
	{
		if( m_AudioClip == null )
		{
			this.enabled = false;
			return;
		}

		this.Invoke( "PlaySound", m_StartTime );
	}

	void OnDestroy()
	{
		if( m_Loop == true && m_AudioClip != null )
		{
			fcSingleton< fcSoundManager >.Instance.RemoveSound( m_AudioClip.name );
		}
	}

	void PlaySound()
	{
		fcSingleton< fcSoundManager >.Instance.PlaySound( m_AudioClip, m_Volume, m_Loop, true );
		this.enabled = false;
	}
}
