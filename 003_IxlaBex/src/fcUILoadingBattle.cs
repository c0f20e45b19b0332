/*
 * Drives the battle loading screen. Awake finds the progress slider, the tip and time labels and
 * the background holder. Start fills in a game tip and the clock and picks one of two background
 * textures at random. OnDisable destroys that texture.
 */
using UnityEngine;

public class fcUILoadingBattle : MonoBehaviour {

	/// <summary>
	/// Reads and writes the slider value directly, so Awake must have found the slider first.
	/// </summary>
	public float p_fProgress
	{
		get
		{
			return _fSpr.sliderValue;
		}
		set
		{
			_fSpr.sliderValue = value;
		}
	}

	string[] strLoadingTexture = {"HOG_CharacterTotal_Scene01_"+fcGameServiceInfo.SERVICE_TYPE.ToString()+".png"					,
								  "HOG_CharacterTotal_Scene02_"+fcGameServiceInfo.SERVICE_TYPE.ToString()+".png"};
	UISlider			_fSpr;
	UILabel				_scGameTip;
	UILabel				_scTime;
	UnityEngine.GameObject _goBG;
	UnityEngine.GameObject 	_goLoadingTexture;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(this.gameObject,"LoadingBar",ref _fSpr);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject,"GameTip",ref _scGameTip);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject,"Time",ref _scTime);
		_goBG = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"BG");
	}
	
	void Start () 
	{
		System.DateTime date = System.DateTime.Now;
		// Local time minus the player's stored time difference is the time the clock shows.
		date -= fcSingleton<fcPlayerInfo>.Instance.m_dDifferentTime;

		_scGameTip.text = "Tip - " +fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetGameTip());

		_scTime.text = fcSingleton<fcGameText>.Instance.GetText("DisplayTime");

		// At 14:05 this gives "PM", then hour 14 % 12 = 2 gives "2", and minute 5 gives "05". Hour
		// 0 shows "12".
		_scTime.text = _scTime.text.Replace("{n}",date.Hour >= 12 ? "PM" : "AM");	
		int iHour = date.Hour%12;
		_scTime.text = _scTime.text.Replace("{h}",string.Format("{0:D2}",iHour == 0 ? "12" : iHour.ToString()));
		_scTime.text = _scTime.text.Replace("{m}",string.Format("{0:D2}",date.Minute));
				
		// The integer Random.Range excludes its upper bound, so the index is 0 or 1.
		int iTextureIndex = Random.Range(0, strLoadingTexture.Length);
		Texture2D bg = fcSingleton<fcResourceManager>.Instance.Load(strLoadingTexture[iTextureIndex], typeof (Texture2D)) as Texture2D;
		if(bg != null)
		{
			_goLoadingTexture = fcSingleton<fcUIManager>.Instance.CreateTexture(_goBG, bg);
			_goLoadingTexture.transform.localPosition = Vector3.zero;
		}
	}

	void OnDisable()
	{
		UnityEngine.Object.Destroy(_goLoadingTexture);
	}
}
