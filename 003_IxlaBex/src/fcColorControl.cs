/*
 * Fades the material colour of this object's renderers, or only its own renderer, between each
 * renderer's starting colour and one shared target colour whenever the public m_FadeCommand flag
 * flips. Start records the renderers and their original colours once. Update notices the flag
 * change, waits out any delay set through SetDelayTime, blends over m_FadeTime seconds and then
 * runs the stored callback. p_bOnlyThis only matters if it is set before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcColorControl : MonoBehaviour {
	float _fAccumTime;
	List<Renderer>	_listRenderers	= new List<Renderer>();		
	List<Color>		_listOriginColor= new List<Color>();		
	bool 			_bRun;	
	bool 			_bFade;
	public bool		m_FadeCommand;	
	bool 			_bPrev;	

	float 			_DelayTime;
	Callback		_pCallback;

	public Color	m_NextColor			= new Color(1,1,1,0.35f);
	public float	m_FadeTime			= 0.5f;	

	/// <summary>
	/// Neither value is cleared after use: the callback runs after every later fade, while the
	/// delay keeps counting down and so only holds back the first fade.
	/// </summary>
	public void			SetDelayTime( float setDelay, Callback pCall=null ){
		_DelayTime	= setDelay;
		_pCallback	= pCall;
	}
	bool _bOnlyThis;
	public bool p_bOnlyThis{
		set{
			_bOnlyThis = value;
		}
	}

	void Start () {
		List<Renderer> listRenderers = new List<Renderer>();
		if( _bOnlyThis ){
			Renderer r = gameObject.GetComponent<Renderer>();
			if( r == null ){
				enabled	= false;
				return;
			}
			listRenderers.Add(r);			
		}else{
			Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
			listRenderers.AddRange( rs );
		}
		
		if( listRenderers.Count == 0  ){
			enabled	= false;
			return;
		}
		
		foreach( Renderer rd in listRenderers ){
			// Inactive renderers are skipped, so both lists cover only renderers active at Start
			// and stay index-aligned.
			if( !rd.gameObject.activeInHierarchy ){
				continue;
			}
			
			// One renderer without a _Color property disables the whole component, even if others
			// were already collected.
			if( !rd.material.HasProperty("_Color") ){
				fcDebug.LogError( "Error! Has not property _Color - "+gameObject.name+", renderer - "+rd.name+", rootname - "+gameObject.transform.root.name,"None" );
				enabled = false;
				return;
			}
		
			_listRenderers.Add( rd );	
			_listOriginColor.Add( rd.material.color );	
		}
		
		if( _listRenderers.Count == 0  ){
			enabled	= false;
			return;
		}
	}

	void Update (){
		// _bPrev starts false, so if m_FadeCommand is already true the first frame starts a fade
		// toward m_NextColor.
		if( _bPrev != m_FadeCommand ){
			_bPrev	= m_FadeCommand;
			_SetFade( m_FadeCommand );
		}			
		
		if ( !_bRun ){
			return;
		}		
		//-----------------------------------------
		// Delay.
		//-----------------------------------------
		_DelayTime -= Time.deltaTime;
		if( _DelayTime > 0 ){
			return;
		}		
		//-----------------------------------------
		// Fade.
		//-----------------------------------------
		_fAccumTime += Time.deltaTime;
		if( _bFade ){
			for( int i = 0 ; i < _listRenderers.Count ;  i++ ){
				// Lerp clamps t to 0..1; with m_FadeTime 0.5 and 0.25 s accumulated, each colour
				// sits halfway to m_NextColor.
				_listRenderers[i].material.color =Color.Lerp( _listOriginColor[i],m_NextColor , _fAccumTime/m_FadeTime );			
			}
		}else{
			
			for( int i = 0 ; i < _listRenderers.Count ;  i++ ){
				_listRenderers[i].material.color =Color.Lerp( m_NextColor , _listOriginColor[i], _fAccumTime/m_FadeTime );			
			}				
		}

		// The test is strictly greater, so the frame that ends the run has already applied the
		// fully clamped colour.
		if( _fAccumTime > m_FadeTime ){
			_fAccumTime = 0;	
			_bRun 		= false;
			if( _pCallback != null ){
				_pCallback();
			}
		}
	}

	void _SetFade( bool bFade ){
		if( _bFade == bFade ){
			return;
		}
		
		_bFade 		= bFade;
		_bRun		= true;
		_fAccumTime = 0;
	}
}
