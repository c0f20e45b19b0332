/*
 * Counts frames, and once Time.time passes the deadline it publishes the count as p_fFPS, resets
 * it and sets the deadline a second later. The value is therefore the frames seen in the last
 * window of roughly one second.
 */
using UnityEngine;

public class fcFrameRate
{
	//---------------------------------------------------------------
	//---------------------------------------------------------------
	public float	p_fFPS
	{
		get { return _fFPS; }
	}

	//---------------------------------------------------------------
	//---------------------------------------------------------------
	public void		Update()
	{
		_fFrameCount++;

		// The deadline starts at 0, so the first call publishes at once.
		if( Time.time > _fNextUpdate)
		{
			_fNextUpdate = Time.time + 1;		// 1초후에

			_fFPS = _fFrameCount;
			_fFrameCount = 0;
		}
	}


	private int					_fFrameCount = 0;
	private float				_fNextUpdate = 0;
	private float				_fFPS;
}
