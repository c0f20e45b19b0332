/*
 * Full-screen black fade overlay that registers itself as fcUIManager.m_FadeUI. Run tweens the BG
 * sprite's alpha in or out. InOut chains a fade-in and a fade-out, and Hide deactivates the sprite
 * once it is clear.
 */
using UnityEngine;

public class fcUIC_FadeInOut : MonoBehaviour
{
	private UISprite	_BG	= null;
	private float		_fadeOutTime	= 0.0f;
	
	private void Awake()
	{
		fcUIManager.m_FadeUI	= this;
		
		_BG = fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _BG);
		
	}

	// --------------------------------------------------------------------
	public void	SceneInit()
	{
		Hide();
	}
	
	// --------------------------------------------------------------------
	public void	InOut(float fTime)
	{
		// The total time is split into halves. For example, InOut(2) fades in over 1 s, then
		// FadeOut runs 1 s later and fades out over 1 s.
		_fadeOutTime	= fTime * 0.5f;
		
		Run(true, _fadeOutTime);
		Invoke("FadeOut", _fadeOutTime);
	}
	
	// --------------------------------------------------------------------
	private void	FadeOut()
	{
		Run(false, _fadeOutTime);
	}
	
	// --------------------------------------------------------------------
	public void	Run(bool bIn, float fTime)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_BG.gameObject, true);
		
		// Reuses one TweenColor on the sprite, creating it on first use as a linear one-shot.
		TweenColor	scTween	= _BG.gameObject.GetComponent<TweenColor>();
		if(scTween == null)
		{
			scTween	= _BG.gameObject.AddComponent<TweenColor>();
			scTween.method	= UITweener.Method.Linear;
			scTween.style	= UITweener.Style.Once;
		}
		
		
		if(bIn)
		{
			scTween.from	= new Color(0f, 0f, 0f, 0f);
			scTween.to		= new Color(0f, 0f, 0f, 1f);
		}
		else
		{
			scTween.from	= new Color(0f, 0f, 0f, 1f);
			scTween.to		= new Color(0f, 0f, 0f, 0f);
			
			// Deactivates the sprite once the fade-out has had time to finish.
			Invoke("Hide", fTime);
		}
		
		// Resets before setting the duration so each call replays from its new from colour.
		scTween.ResetToBeginning();
		scTween.duration	= fTime;
		scTween.Play(true);
	}
	
	// --------------------------------------------------------------------
	public void	Hide()
	{
		if(_BG != null)
			fcSingleton<fcUIManager>.Instance.SetActive(_BG.gameObject, false);
	}
}
