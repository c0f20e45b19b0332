/*
 * Shows a named child only while a named animation state on this object is enabled. Start looks up
 * the Animation, the state and the child once, and turns this component off if any of them is
 * missing. Update then toggles the child's active flag only when the state changes.
 */
using UnityEngine;

public class fcOnOffEffect : MonoBehaviour
{
	public string m_AnimationName = string.Empty;
	public string m_ChildName = string.Empty;

	private AnimationState _animState;
	private Transform _transFind;
	/// <summary>
	/// Starts true, so if the state is disabled on the first Update, the child is hidden then.
	/// </summary>
	private bool _bShow = true;

	void Start()
	{
		if ( gameObject.GetComponent<Animation>() == null ) 
		{
			enabled = false;
			return;
		}

		_animState = gameObject.GetComponent<Animation>()[ m_AnimationName ];
		
		if ( _animState == null ) 
		{
			enabled = false;
			return;
		}

		_transFind = fcCutSceneUtil.GetChildTransform( gameObject.transform, m_ChildName );

		if ( _transFind == null )
		{
			enabled = false;
			return;
		}
	}

	void Update()
	{
		if ( _animState.enabled )
		{
			if ( _bShow == false )
			{
				_transFind.gameObject.SetActive(true);
				_bShow = true;
			}
		}
		else
		{
			if ( _bShow == true )
			{
				_transFind.gameObject.SetActive(false);
				_bShow = false;
			}
		}
	}
}
