/*
 * Makes this object's renderers semi-transparent while the cutscene manager's current camera is
 * not the main camera, and opaque again when it is. Start gathers the renderers and their original
 * shaders into parallel lists. Update detects camera switches, and _FadeAlpha swaps to alpha
 * shaders and drives fcColorControl, which is given _ReturnShader as its callback on the way back
 * to opaque.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCutSceneCheckAlpha : MonoBehaviour
{
	/// <summary>
	/// True while faded, so each fade direction is issued once per camera switch.
	/// </summary>
	bool								_bAlpha = false;

	List<Renderer>						_listRenderers = new List<Renderer>();
	List<Shader>						_listShaders = new List<Shader>();
	Camera								_mainCam;

	public float m_Alpha = 0.2f;
	
	void Start( )
	{
		_mainCam = Camera.main;

		Renderer[] renderers = gameObject.GetComponentsInChildren< Renderer >();
		foreach( Renderer renderer in renderers )
		{
			if( renderer.gameObject.activeInHierarchy == false )
				continue;

			if( renderer.material == null )
				continue;

			// Exact type match, so only ParticleSystemRenderer itself is skipped, not types
			// derived from it.
			if( renderer.GetType() == typeof( ParticleSystemRenderer ) )
				continue;

			_listRenderers.Add( renderer );
			// Kept at the same index as its renderer, which _ReturnShader relies on.
			_listShaders.Add( renderer.material.shader );
		}		

		if( _listRenderers.Count == 0 )
		{
			enabled = false;
			return;
		}
	}
	
	void Update( )
	{
		Camera	pCurCam = fcSingleton< fcCutSceneManager>.Instance.p_CurrentCamera;
		if( pCurCam == _mainCam )
		{
			if( _bAlpha )
			{
				_FadeAlpha( 0f, 0f, false );
				_bAlpha = false;
			}
		}
		else
		{
			// The last attacker stays opaque while another camera is active.
			if( fcSingleton< fcCutSceneManager >.Instance.p_LastAttacker == gameObject )
				return;

			if( ! _bAlpha )
			{
				_FadeAlpha( 0f, 0f, true );
				_bAlpha = true;
			}

		}
	}
	
	void _FadeAlpha( float fFadeTime, float fDelayTime, bool bFadeCommand )
	{
		foreach( Renderer renderer in _listRenderers )
		{
			fcColorControl colorControl = renderer.gameObject.GetComponent< fcColorControl >();
			if( colorControl == null )
				colorControl = renderer.gameObject.AddComponent< fcColorControl >();
			
			colorControl.m_FadeCommand = bFadeCommand;
			colorControl.m_FadeTime = fDelayTime;
			
			// Shaders whose name already contains "_Alpha" are kept; others are replaced by the
			// alpha variant looked up by that name.
			if( renderer.material.shader.name.Contains( "_Alpha" ) == false )
				renderer.material.shader = fcBattleManager.Instance.GetCharacterAlphaShader( renderer.material.shader.name );
			
			if( bFadeCommand == true )
			{
				// Fading out starts from full opacity and targets m_Alpha, for example from 1 down
				// to 0.2.
				colorControl.m_NextColor = new Color( 1, 1, 1, 1 );
				renderer.material.SetColor( "_Color", colorControl.m_NextColor );
				colorControl.m_NextColor.a = m_Alpha;
				colorControl.SetDelayTime( fFadeTime, null );
			}
			else
			{
				colorControl.m_NextColor = new Color( 1, 1, 1, m_Alpha );
				renderer.material.SetColor( "_Color", colorControl.m_NextColor );
				colorControl.m_NextColor.a = 1;
				// Fading in goes from m_Alpha back to 1, and the original shaders are restored
				// through _ReturnShader.
				colorControl.SetDelayTime( fFadeTime, _ReturnShader );
			}
		}			
	}

	void _ReturnShader()
	{
		for( int i = 0; i < _listRenderers.Count; ++i )
			_listRenderers[i].material.shader = _listShaders[i];
	}
}
