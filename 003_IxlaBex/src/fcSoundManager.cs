using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton that plays looping background sounds as AudioSources on a shared object and one-shot
/// sounds through NGUITools, scaled by separate music and effect volumes.
/// </summary>
public class fcSoundManager : fcSingleton<fcSoundManager>
{
	private GameObject _goListener;
	private bool _bMute;

	/// <summary>
	/// One looping sound that is playing now, tracked so its volume can be changed and it can be
	/// stopped and destroyed by clip name.
	/// </summary>
	public class fcSoundInfo
	{
		public fcSoundInfo(string strName, AudioSource audio, bool bLoop)
		{
			m_strName = strName;
			m_BGSound = audio;
			m_bLoop = bLoop;
		}	
		
		public string m_strName = string.Empty;					
		public AudioSource m_BGSound = null;
		public bool m_bLoop;						
	}
	
	List<fcSoundInfo> _SoundList = new List<fcSoundInfo>();

	/// <summary>
	/// One row of SoundList.txt, keyed by its Name column in _TextInputSoundList.
	/// </summary>
	private class fcTextInputSound
	{
		public string m_strName = string.Empty;	
		public float m_fVolume = 1.0f;
		public bool m_bLoop;	
		public string m_strPlayScene = string.Empty;	
	}
	
	Dictionary<string, fcTextInputSound> _TextInputSoundList = new Dictionary<string, fcTextInputSound>();

	float _fBGMVolume = 1.0f;
	public float p_fBGMVolume
	{
		get { return _fBGMVolume; }
	}
	float _fEffectVolume = 1.0f;
	public float p_fEffectVolume
	{
		get { return _fEffectVolume; }
	}
	public bool p_bMute
	{
		get { return _bMute; }
	}

	List<string> _listBattleSound = new List<string> ();
	public List<string> p_listBattleSound
	{
		get { return _listBattleSound; }
	}
	
	/// <summary>
	/// Must run after LoadSoundList, or the battle list stays empty. Calling it twice adds every
	/// battle sound a second time.
	/// </summary>
	public void Init()
	{
		_goListener = GameObject.Find("GlobalObject");
		
		foreach (fcTextInputSound soundInfo in _TextInputSoundList.Values)
        {
			// The scene match ignores case, so "battle" and "BATTLE" also count.
			if (string.Compare(soundInfo.m_strPlayScene, "Battle", true) == 0) 
			{
				_listBattleSound.Add(soundInfo.m_strName);
			}
        }
	}
	
	/// <summary>
	/// 지정된 사운드를 읽어온다.
	/// </summary>
	/// <param name="strSound">로딩하는 사운드 파일이름</param>
	AudioClip _LoadSound(string strSound)
	{
		return fcSingleton<fcResourceManager>.Instance.Load(strSound, typeof(AudioClip)) as AudioClip;
	}
	
	/// <summary>
	/// 사운드를 사운드파일을 통해 조작하다.
	/// </summary>
	/// <param name="strSound">플레이 시키는 사운드 파일이름</param>
	/// <param name="fVolume">사운드 볼륨</param>
	/// <param name="bLoop">반복여부</param>
	/// <param name="bEffectSound">이펙트 소스사운드 여부</param>
	public void PlaySound(string strSound, float fVolume, bool bLoop, bool bEffectSound = false)
	{
		AudioClip clip = _LoadSound( strSound );
		PlaySound(clip, fVolume, bLoop, bEffectSound);
	}
	/// <summary>
	/// 지정된 사운드를 지정된 스피커로 플레이 시킨다.
	/// </summary>
	/// <param name="clip">플레이 시키고 싶은 AudioClip</param>
	/// <param name="fVolume">사운드 볼륨</param>
	/// <param name="bLoop">반복여부</param>
	/// <param name="bEffectSound">이펙트 소스사운드 여부</param>
	public void PlaySound(AudioClip clip, float fVolume, bool bLoop, bool bEffectSound = false)
	{
		if(clip == null)
			return;

		// The requested volume is scaled by the category volume, so 0.5 with a BGM volume of 0.8
		// plays at 0.4.
		fVolume = (bEffectSound) ? _fEffectVolume * fVolume : _fBGMVolume * fVolume;

		if(_bMute)
			fVolume = 0.0f;

		// A muted loop still gets created at volume 0, so it keeps its place in _SoundList and can
		// be raised again later. Effects are dropped instead.
		if(fVolume == 0.0f && bEffectSound)		//이펙트 소스는 0.0f(mute)일 경우 플레이를 하지 말아야 껐다.
			return;

		if(bLoop)
		{
			// Each loop adds its own AudioSource to the same object, so one object can hold
			// several loops at once.
			if(_goListener == null)
				_goListener = new GameObject("GlobalObject");
			
			AudioSource bgsnd = _goListener.AddComponent<AudioSource>();
			bgsnd.priority = 255;
			bgsnd.volume = fVolume;	
			bgsnd.clip = clip;
			bgsnd.Play();
			bgsnd.loop = bLoop;
			
			_SoundList.Add (new fcSoundManager.fcSoundInfo(clip.name, bgsnd, bLoop));
		}
		else
		{
			NGUITools.PlaySound(clip, fVolume);
		}
	}

	/// <summary>
	/// This only changes loops that are already playing, and caps them at the BGM volume. It does
	/// nothing while muted, so SetMute(false) has to clear _bMute before it restores the
	/// volumes.
	/// </summary>
	public void SetVolumeSound (float fVolume)
	{
		if(_bMute)
			return;

		foreach (fcSoundInfo playSound in _SoundList)
		{
			playSound.m_BGSound.volume = (fVolume > _fBGMVolume) ? _fBGMVolume : fVolume;
		}
	}
	
	/// <summary>
	/// 지정된 이름의 타입에 맞는 사운드파일을 플레이 시킨다.
	/// </summary>
	/// <param name="strName">SoundList.txt에 지정한 사운드 레퍼런스 키 명칭</param>
	public void PlaySound(string strName)
	{
		fcTextInputSound sndInfo = null;
		_TextInputSoundList.TryGetValue(strName, out sndInfo);
				
		if(sndInfo == null)
		{
			fcDebug.LogError("Not Exist Sount - " + strName);
			return;
		}
		//UI이펙트 사운드의 경우 예외
		bool bEffectSound = (strName == "ButtonSound");
		PlaySound(sndInfo.m_strName, sndInfo.m_fVolume, sndInfo.m_bLoop, bEffectSound);
	}

	private void AddSound(string strName, string strSound, float fVolume, bool bLoop, string strPlayScene)
	{
		fcTextInputSound sound = new fcTextInputSound();
		sound.m_strName = strSound;
		sound.m_fVolume = fVolume;
		sound.m_bLoop = bLoop;	
		sound.m_strPlayScene = strPlayScene;	
		// Dictionary.Add throws on a repeated Name, which aborts the rest of the list.
		_TextInputSoundList.Add (strName, sound);
	}

	/// <summary>
	/// 기존 생성된 배경음을 제거한다.
	/// </summary>
	/// <param name="strSound">제거하는 사운드의 이름</param>
	public void RemoveSound (string strSound)
	{
		foreach (fcSoundInfo snd in _SoundList)
		{
			// Only the first loop with this clip name is removed. The break is needed because
			// removing from the list while the foreach goes on would throw.
			if (snd.m_strName == strSound)
			{
				if (snd.m_BGSound != null)
				{
					snd.m_BGSound.Stop();
					GameObject.Destroy(snd.m_BGSound);
				}
				_SoundList.Remove(snd);
				break;
			}
		}			
	}
	
	public void RemoveAll()
	{
		foreach (fcSoundInfo snd in _SoundList)
		{
			snd.m_BGSound.Stop();
			GameObject.Destroy(snd.m_BGSound);
		}
		_SoundList.Clear();
	}

	public bool IsPlayingSound()
	{
		if (_SoundList.Count>0)
			return true;

		return false;
	}

	public void SetVolume (float fBGMVolume, float fEffectVolume)
	{
		_fBGMVolume = fBGMVolume;
		_fEffectVolume = fEffectVolume;
	}

	/// <summary>
	/// Every entry is stored at volume 1.0. A missing column in any row fails the whole load, and
	/// rows read before it stay registered.
	/// </summary>
	public bool LoadSoundList (fcDataLoader dataLoader)
	{
		if (!dataLoader.LoadText("SoundList.txt"))
			return false;

		fcDataSheet sheet = dataLoader.FindSheet("SoundList.txt");
		if (sheet == null)
		{
			fcDebug.LogError("Error SoundList data!");
			return false;
		}
			
		sheet.Begin();	
		while(sheet.Next())
		{
			string Name = string.Empty;
			string ObjName = string.Empty;
			string strPlayScene = string.Empty;

			bool bLoop = false;
			
			if(sheet.GetData("Name", ref Name) == false) return false;
			Name = Name.Trim();
			if(sheet.GetData("ObjName", ref ObjName) == false) return false;			
			ObjName = ObjName.Trim();
			
			if(sheet.GetData("Loop", ref bLoop) == false) return false;
			
			if(sheet.GetData("PlayScene", ref strPlayScene) == false) return false;
			strPlayScene = strPlayScene.Trim();
			
			AddSound(Name, ObjName, 1.0f, bLoop, strPlayScene);
		}
		
		return true;
	}
	
	/// <summary>
	/// 음소거 여부 설정 함수
	/// </summary>
	/// <param name="bMute">True = 음소거 된 상태로 시작, False = 음소거 풀린상태로 시작</param>
	public void SetMute(bool bMute)
	{
		// When muting, the volume change runs before _bMute is set; when unmuting, after it is
		// cleared. SetVolumeSound does nothing while muted, so this order lets unmuting restore the volumes.
		if(bMute)
		{
			SetVolumeSound(0);
		}
		else
		{
			_bMute = bMute;
			SetVolumeSound(_fBGMVolume);
		}
		
		_bMute = bMute;
	}
}
