using UnityEngine;

/// <summary>
/// Base of the screens fcUIManager switches between. Unity's messages and the manager's
/// ChangeScene/CloseScene calls are handed on to the hooks the screens override.
/// </summary>
public class fcUIScene : MonoBehaviour
{
	void Awake()
	{
		_Awake();
	}

	void Start()
	{
		_Start();
	}

	void OnEnable()
	{
		_OnEnable();
	}

	void OnDisable()
	{
		_OnDisable();
	}

	public void ChangeScene(int iPart)
	{
		_ChangeScene(iPart);
	}

	public void CloseScene()
	{
		_CloseScene();
	}

	public virtual void ChangeResolution()	{}

	protected virtual void _Awake()		{}
	protected virtual void _Start()		{}
	protected virtual void _OnEnable()	{}
	protected virtual void _OnDisable()	{}
	protected virtual void _ChangeScene(int iPart)	{}
	protected virtual void _CloseScene()	{}
}
