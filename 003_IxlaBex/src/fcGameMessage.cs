using UnityEngine;

public abstract class fcGameMessage
{
	/// <summary>
	/// Seconds left before Update may run; counts down each frame in UpdateDelayTime.
	/// </summary>
	protected float _fDelayTime = 0.0f;
	protected bool _bUseGlobalTime = false;
	/// <summary>
	/// When set, any open message box is closed just before Update runs.
	/// </summary>
	public bool m_bCloseBox = false;

	// method for updating. derived class must implement this
	// update and return true if this game message is finished.
	public abstract bool Update();

	/// <summary>
	/// If false, AddMessage always queues this message even with no delay.
	/// </summary>
	protected bool _bImmediatelyRun = true;
	protected fcGameMessage()
	{
	}

	/// <summary>
	/// Returns true once the delay has reached zero or below; the global delta time is used when
	/// _bUseGlobalTime is set.
	/// </summary>
	public bool UpdateDelayTime()
	{
		if(_bUseGlobalTime == true)
			_fDelayTime -= fcGlobalObject.p_GlobalObject.p_fDeltaTime;
		else
			_fDelayTime -= Time.deltaTime;

		if(_fDelayTime <= 0.0f)
			return true;
		return false;
	}

	/// <summary>
	/// Shallow copy: reference fields such as arrays are shared with the original.
	/// </summary>
	public fcGameMessage Copy()
	{
		return (fcGameMessage)MemberwiseClone();
	}

	public virtual void SetData(byte [] pData)
	{
	}

	public bool ImmediatelyRun()
	{
		if(_fDelayTime <= 0.0f && _bImmediatelyRun == true)
			return true;
		return false;
	}
}
