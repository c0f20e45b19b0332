/*
 * Unity component that owns one fcFrameRate and advances it every frame in Update. It draws the
 * latest FPS count as an immediate-mode label in a 100 by 20 rectangle at the screen's top-left
 * corner.
 */
using UnityEngine;

public class fcFrameRateObject : MonoBehaviour
{
	private fcFrameRate _FrameRate = new fcFrameRate();


	//---------------------------------------------------------------
	//---------------------------------------------------------------
	private void Start () 
	{
	
	}


	//---------------------------------------------------------------
	//---------------------------------------------------------------
	private void Update () 
	{
		_FrameRate.Update();
	}


	//---------------------------------------------------------------
	//---------------------------------------------------------------
	private void OnGUI()
	{
		GUI.Label(new Rect(   1,  1,   100,  20), "FPS : " + _FrameRate.p_fFPS.ToString());
	}
}
