/*
 * Plays a spin-in for the object. For one second it turns each frame and grows from nothing to 0.9
 * scale, then snaps upright and hands over to its TweenScale.
 */
using UnityEngine;

public class fcWantedSpin : MonoBehaviour
{
	float fAccTime = 0f;
	Vector3 Scale;
	TweenScale scScale;
	float fRotation = 80f;
	float fTime = 1f;
	public bool bUpdate = true;

	void Awake()
	{
		Scale = new Vector3(0.9f,0.9f,0.9f);
		scScale = this.gameObject.GetComponent<TweenScale>();
		scScale.enabled = false;
	}
	
	public void Init()
	{
		this.gameObject.transform.rotation = Quaternion.identity;
		this.gameObject.transform.localScale = Scale;
		scScale.enabled = false;

		bUpdate = false;
	}
	
	void Update()
	{
		if( !bUpdate ) return;

		fAccTime += Time.deltaTime;
		if( fAccTime < fTime )
		{
			float fMul = fAccTime/fTime;
			// The angle is added every frame, not per second, and grows by 20 degrees each second.
			// The scale grows with the elapsed fraction, so at 0.5 seconds it is 0.45.
			this.gameObject.transform.Rotate( 0f, 0f, fRotation );
			this.gameObject.transform.localScale = new Vector3( Scale.x * fMul, Scale.y * fMul, 1f );
			
			fRotation += 20f * Time.deltaTime;
		}
		else
		{
			// The finish step runs only while the TweenScale is still disabled. Init disables it
			// and stops the spin.
			if( scScale.enabled == false )
			{
				this.gameObject.transform.rotation = Quaternion.identity;
				this.gameObject.transform.localScale = Scale;
				scScale.enabled = true;
				
				bUpdate = false;
			}
			
		}
	}
	
	/// <summary>
	/// Rewinds the time, spin speed and tween so the next Update plays the spin again.
	/// </summary>
	void Reset()
	{
		fAccTime = 0f;
		fRotation = 80f;
		scScale.ResetToBeginning();
		bUpdate = true;
	}
}
