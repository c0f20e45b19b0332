/*
 * Plays a sprite-sheet animation on a renderer's material by scaling its texture to one frame of
 * an m_iWidthCount by m_iHeightCount grid. It then moves the texture offset frame by frame, left
 * to right and top row first.
 */
using UnityEngine;

public class fcUvSprite : MonoBehaviour
{
	private float	_fAccum	= 0.0f;

	public int		m_iWidthCount	= 1;
	public int		m_iHeightCount	= 1;
	public float	m_fNextTime		= 1;
	
	private float	_fWidthTiling	= 1;
	private float	_fHeightTiling	= 1;

	void Start ()
	{
		// Turns itself off when there is no material to animate, or when a ParticleSystem is on
		// the same object.
		if( gameObject.GetComponent< Renderer >() == null || gameObject.GetComponent< Renderer >().material == null || gameObject.GetComponent< ParticleSystem >() != null )
		{
			enabled	= false;
			return;
		}

		_fWidthTiling	= 1.0f / m_iWidthCount;
		_fHeightTiling	= 1.0f / m_iHeightCount;
		gameObject.GetComponent< Renderer >().material.mainTextureScale	= new Vector2( _fWidthTiling, _fHeightTiling );
	}
	
	void Update ()
	{
		// m_fNextTime is the number of frames per second.
		_fAccum	+= Time.deltaTime * m_fNextTime;
		int		_iNextFram	= (int)_fAccum;
		if( _iNextFram >= m_iWidthCount * m_iHeightCount )
		{
			_fAccum		-= _iNextFram;
		}

		// For example, on a 4×2 sheet frame 5 is column 1, row 1, giving an offset of (0.25, 0).
		// Frame 0 gives (0, 0.5), because row 0 is the top half of the texture.
		int	iWidthIndex		= _iNextFram % m_iWidthCount;
		int	iHeightIndex	= _iNextFram / m_iWidthCount;
		gameObject.GetComponent< Renderer >().material.mainTextureOffset	= new Vector2( _fWidthTiling * iWidthIndex, _fHeightTiling * ( m_iHeightCount - 1 ) - ( _fHeightTiling * iHeightIndex ) );
	}
}
