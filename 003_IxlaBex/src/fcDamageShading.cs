/*
 * Flashes every child renderer red as a short hit effect. Start records each renderer's colour
 * property and value. Init starts a 0.3-second run, during which Update switches between red and
 * the recorded colour every 0.05 seconds. Revert then restores the recorded colours, and the flag
 * set in OnDestroy stops both from touching materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcDamageShading : MonoBehaviour {
	float	_fTime;
	float	_fChangeTime	= 0.05f;
	float	_fLifeTime		= 0.3f;
	
	List<Renderer>  _listRenderer		= new List<Renderer>();
	List<Color>		_listColor			= new List<Color>();
	List<string>	_listProperty		= new List<string>();
	
	bool	_bRed;
	bool	_bRun;
	float	_fAccumTime;
	
	bool	_bDestroy;

	void Start () {
		Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
		foreach( Renderer r in rs ){
			// _IlluminCol takes priority over _Color; renderers with neither are skipped, which
			// keeps the three lists index-aligned.
			string setProperty = "_IlluminCol";
			if( !r.material.HasProperty(setProperty) ){
				setProperty	= "_Color";
				if( !r.material.HasProperty(setProperty) ){
					continue;
				}					
			}
			
			_listProperty.Add( setProperty );
			_listColor.Add( r.material.GetColor(setProperty) );
			_listRenderer.Add( r );
		}		
	}	

	void OnDestroy(){
		_bDestroy = true;
	}			

	public void		Init(){
		_fTime			= Time.time;
		_bRun			= true;
		// Resetting _bRed makes the first switch after Init turn the renderers red.
		_bRed			= false;
		_fAccumTime		= 0;
	}	

	public void		Revert(){
		if( _bDestroy ){
			return;
		}
		
		for( int i = 0 ; i < _listRenderer.Count ; i++ ){
			if( _listRenderer[i] != null ){
				_listRenderer[i].material.SetColor(_listProperty[i],_listColor[i]);
			}
		}
		_bRun = false;
	}	

	void Update () {
		if( _bDestroy ){
			return;
		}
		
		if( !_bRun ){
			return;
		}

		_fAccumTime += Time.deltaTime;	
		if( _fAccumTime > _fLifeTime ){
			Revert();
			return;
		}

		float fNowGab = Time.time - _fTime;
		if( fNowGab > _fChangeTime ){
			// This moves _fTime to the current time, so the next switch comes at least 0.05 s
			// after this one.
			_fTime += fNowGab;
			for( int i = 0 ; i < _listRenderer.Count ; i++ ){
				if( _listRenderer[i] != null ){
					if( !_bRed ){
						_listRenderer[i].material.SetColor(_listProperty[i],Color.red);
					}else{
						_listRenderer[i].material.SetColor(_listProperty[i],_listColor[i]);					
					}
				}
			}		
			_bRed = !_bRed;
		}
	}
}
