/*
 * Shows a skill description with a background that hides itself three seconds after it appears,
 * and Update polls the background's enabled flag as the visible state.
 */
using UnityEngine;

public class fcUIB_Battle_Skill_Desc : MonoBehaviour
{
    private UILabel _scDesc						= null;
	private UISprite _scBG						= null;							// BG

	private float		_fAccTime;

    void Awake()
    {
		fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Desc", ref _scDesc);
		fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "BG", ref _scBG);

	    SetText(string.Empty, string.Empty, false);
	}

	public void SetText(string strName, string strDesc, bool bShow)
	{
		_fAccTime	= 0f;
		if (false == bShow)
		{
			_scDesc.text			= strDesc;
			_scBG.enabled			= false;
		}
		else
		{
			_scDesc.text			= strDesc;
			if (0 == strName.Length)
				_scBG.enabled		= false;
			else
				_scBG.enabled		= true;
		}
	}

	void Update()
	{
		if (false == _scBG.enabled)
			return;

		// The timer runs only while the background is enabled, and SetText resets it, so each new
		// call restarts the three-second window.
		_fAccTime					+= Time.deltaTime;
		if (3f < _fAccTime)
			SetText(string.Empty, string.Empty, false);
	}
};
