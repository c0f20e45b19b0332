/*
 * Keeps per-device user settings in memory and persists them as key-value pairs through
 * fcGameConfig. LoadOption reads the option keys into fields and applies frame rate, graphics
 * quality, sound and camera zoom; SaveOption writes them back. Several keys embed the current
 * server name from fcPlayerInfo, so those values are kept per server and depend on that name being
 * set first. Some setters call fcGameConfig.Save, while others only call Set or Delete without
 * Save.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// 유저 개별 세팅 정보를 저장(Registry) (단말기 단위로 세팅 정보가 저장됨)
/// </summary>  
public class fcUserConfig : fcSingleton<fcUserConfig> {
	/// <summary>
	/// A stored frame rate is accepted by LoadOption only within this range; anything outside 5..60
	/// is ignored.
	/// </summary>
	public const int		FRAME_RATE_MIN		= 5;
	public const int		FRAME_RATE_MAX		= 60;

	/// <summary>
	/// Auto Battle
	/// </summary>
	public bool m_bAutoBattle;
	
	public bool m_bBattleEndAlaram;

	/// <summary>
	/// Arena Turn List
	/// </summary>
	public bool m_bTurnList;

	/// <summary>
	/// 캐시 보유 제한
	/// </summary>
	public bool m_bLimitCash;

	/// <summary>
	/// Screen Save Mode
	/// </summary>
	public bool m_bScreenSaver;
	
	/// <summary>
	/// 배속
	/// </summary>
	public bool m_bSpeed2X;
	public bool m_bSpeed4X;

	/// <summary>
	/// Battle Prefab No Preload 
	/// </summary>
	public bool m_bNoPreload;

	/// <summary>
	///  자동 재대결 
	/// </summary>
	public bool m_bAutoAgainBattle;

	/// <summary>
	/// 전투 시 화면 회전
	/// </summary>
	public bool m_bBattleRotate;

	/// <summary>
	/// Graphic Quality 
	/// </summary>
	public fcE_GRAPHIC_QUALITY m_eGraphicQuality;
	public static class GRAPHIC_QUALITY
	{
		public const fcE_GRAPHIC_QUALITY GRAPHIC_QUALITY_HIGH = fcE_GRAPHIC_QUALITY.High;
	}

	/// <summary>
	/// Zoom let/Right
	/// </summary>
	public bool m_bWideMode;
	
	/// <summary>
	/// Zoom 
	/// </summary>
	public bool[] m_bLoadZoom;
	/// <summary>
	/// Both zoom arrays have one slot per fcE_Zoom_Type value and are indexed by the enum's
	/// integer, which assumes the enum values run from 0 to count minus 1.
	/// </summary>
	public float[] m_fCameraZoom;
	/// <summary>
	/// m_fCameraZoom index of the battle ground zoom (fcE_Zoom_Type).
	/// </summary>
	public enum fcUserConfigBattle
	{
		BattleGround = (int)fcE_Zoom_Type.Battle_H,
	}
	public fcE_CAMERA_VIEW_TYPE m_eCameraViewType;
		
	/// <summary>
	///  해상도 
	/// </summary>
	public fcE_GRAPHIC_QUALITY m_eGame_quality_resolution = 0;
	/// <summary>
	/// Applied to Application.targetFrameRate in LoadOption; it stays 30 unless a valid stored
	/// value replaces it.
	/// </summary>
	public int m_iFrameRate = 30;

	/// <summary>
	///  업적 보기 상태 
	/// </summary>
	public fcE_ACHIEVEMENT_SHOWTYPE m_eAchievementShowType = fcE_ACHIEVEMENT_SHOWTYPE.Continue;

	/// <summary>
	/// 스태미나 회복 알림
	/// </summary>
	public bool m_bAlarmStamina = true;
	/// <summary>
	/// 공격대 도전권 회복 알림
	/// </summary>
	public bool m_bAlarmRevive = true;
	/// <summary>
	/// 공격대 도전권 회복 알림
	/// </summary>
	public bool m_bAlarmWorldboss = true;
	/// <summary>
	/// 무료 카라트 알림
	/// </summary>
	public bool m_bAlarmFreeCarat = true;
	/// <summary>
	/// 원정대 완료
	/// </summary>
	public bool m_bAlarmExpedition = true;
	/// <summary>
	/// 무료 모집 알림
	/// </summary>
	public bool m_bAlarmFreeNoviceSummonHero = true;
	
	/// <summary>
	/// Stays true until LoadOption reads a stored FirstInstalled value into it.
	/// </summary>
	public bool	m_bFirstInstalled = true;

	/// <summary>
	/// Captured once, when the object is created; SetGraphicResolution caps the High height at the
	/// smaller of this value and 1080.
	/// </summary>
	public int _screen_max_height = Screen.currentResolution.height;
	

	/// <summary>
	/// Sizes both zoom arrays to the enum's value count. Each zoom starts at -7.2 with its loaded
	/// flag false, so GetCameraZoom returns -7.2 for any type never loaded or set.
	/// </summary>
	public fcUserConfig()
	{
		int num = Enum.GetValues(typeof(fcE_Zoom_Type)).Length;
		m_bLoadZoom = new bool[num];
		m_fCameraZoom = new float[num];
		for (int i = 0; i < num; i++)
		{
			m_bLoadZoom[i] = false;
			m_fCameraZoom[i] = -7.2f;
		}
	}
	
	
	/// <summary>
	/// Server List Choise One
	/// </summary>
	public void ResetLastServerName() 
	{
		fcGameConfig.Delete("LastServerName");
	}

	public void SaveLastServerName(string strServerName) 
	{
		fcGameConfig.Set("LastServerName", strServerName);
		fcGameConfig.Save();
	}

	public string LoadLastServerName()
	{
		// Returns an empty string when Get finds no saved name.
		string serverName = string.Empty;
		fcGameConfig.Get("LastServerName", ref serverName);

		return serverName;
	}

	public void SaveOption()
	{
		// Every option key is written and Save is called once at the end. Sound values are read
		// from fcSoundManager at the time of the call. Camera zoom values are written separately
		// by SaveCameraInfo.
		fcGameConfig.Set("AutoBattle", m_bAutoBattle);
		fcGameConfig.Set("BattleEndAlaram", m_bBattleEndAlaram);
		fcGameConfig.Set("TurnList", m_bTurnList);
		fcGameConfig.Set("LimitCash", m_bLimitCash);
		fcGameConfig.Set("ScreenSaver", m_bScreenSaver);
		fcGameConfig.Set("Speed2X", m_bSpeed2X);
		fcGameConfig.Set("Speed4X", m_bSpeed4X);
		fcGameConfig.Set("FrameRate", m_iFrameRate);
		fcGameConfig.Set("BattleRotate", m_bBattleRotate);

		// Enums are stored as ints and read back as ints in LoadOption.
		int iQuality = (int)m_eGraphicQuality;
		fcGameConfig.Set("Quality", iQuality);
		
		int iResolution = (int)m_eGame_quality_resolution;
		fcGameConfig.Set("Resolution", iResolution);

		fcGameConfig.Set("SoundVolumeBGM", fcSingleton<fcSoundManager>.Instance.p_fBGMVolume);
		fcGameConfig.Set("SoundVolumeEffect", fcSingleton<fcSoundManager>.Instance.p_fEffectVolume);
		fcGameConfig.Set("SoundVolumeMute", fcSingleton<fcSoundManager>.Instance.p_bMute);

		fcGameConfig.Set("AchievementShow", (int)m_eAchievementShowType);

		fcGameConfig.Set("AlarmStamina", m_bAlarmStamina);
		fcGameConfig.Set("AlarmRevive", m_bAlarmRevive);
		fcGameConfig.Set("AlarmWorldBoss", m_bAlarmWorldboss);
		fcGameConfig.Set("AlarmFreeCarat", m_bAlarmFreeCarat);
		fcGameConfig.Set("AlarmExpedition", m_bAlarmExpedition);
		fcGameConfig.Set("AlarmFreeNoviceSummonHero", m_bAlarmFreeNoviceSummonHero);

		fcGameConfig.Set("CameraViewType", (int)m_eCameraViewType);
		// FirstInstalled is written as the string "False", so the key exists after any save.
		fcGameConfig.Set("FirstInstalled", "False");
		fcGameConfig.Save();		

		fcDebug.Log(" Save config file", "None");
	}

	public void SaveCameraInfo()
	{
		// Keys are "CameraZoom_" plus the enum name; for example, Battle_H is stored under
		// "CameraZoom_Battle_H".
		for (int i = 0; i < m_fCameraZoom.Length; i++)
		{
			fcE_Zoom_Type eZoomType = (fcE_Zoom_Type)i;
			fcGameConfig.Set("CameraZoom_" + eZoomType.ToString(), m_fCameraZoom[i]);
		}

		fcGameConfig.Set("CameraViewType", (int)m_eCameraViewType);
		fcGameConfig.Save();
	}

	public void LoadCameraInfo()
	{
		for (int i = 0; i < m_fCameraZoom.Length; i++)
		{
			fcE_Zoom_Type eZoomType = (fcE_Zoom_Type)i;
			// Only slots whose Get returns true are flagged in m_bLoadZoom; the others keep their
			// current zoom and flag.
			if (fcGameConfig.Get("CameraZoom_" + eZoomType.ToString(), ref m_fCameraZoom[i]))
			{
				m_bLoadZoom[i] = true;
			}
		}
	}

	public void SaveBattleOption()
	{
		// Writes only the three battle keys that SaveOption also writes, then saves.
		fcGameConfig.Set("AutoBattle", m_bAutoBattle);
		fcGameConfig.Set("Speed2X", m_bSpeed2X);
		fcGameConfig.Set("Speed4X", m_bSpeed4X);
		fcGameConfig.Save();
	}
	
	/// <summary>
	/// option Config Save/Load 
	/// </summary>
	public void LoadOption()
	{
		fcGameConfig.Get("AutoBattle", ref m_bAutoBattle);
		fcGameConfig.Get("BattleEndAlaram", ref m_bBattleEndAlaram);
		fcGameConfig.Get("TurnList", ref m_bTurnList);
		fcGameConfig.Get("LimitCash", ref m_bLimitCash);
		fcGameConfig.Get("ScreenSaver", ref m_bScreenSaver);
		fcGameConfig.Get("Speed2X", ref m_bSpeed2X);
		fcGameConfig.Get("Speed4X", ref m_bSpeed4X);
		
		int iFrameRate = 0;
		// The stored value is used only when Get succeeds and it lies in 5..60; a stored 120, for
		// example, is ignored and m_iFrameRate keeps 30 by default.
		if (fcGameConfig.Get("FrameRate", ref iFrameRate)) {
			if (iFrameRate >= FRAME_RATE_MIN && iFrameRate <= FRAME_RATE_MAX) {
				m_iFrameRate = iFrameRate;
			}
		}
		// vSyncCount is set to 0 because Unity ignores targetFrameRate while vSync is on.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = m_iFrameRate;
		
		fcGameConfig.Get("BattleRotate", ref m_bBattleRotate);

		int iGraphicQuality = 0;
		// Quality is accepted only in 0..2 and applied through SetGraphicQuality, which also
		// changes Unity's quality level; other values leave m_eGraphicQuality unchanged.
		if(fcGameConfig.Get("Quality", ref iGraphicQuality) == true)
		{
			if(iGraphicQuality >= 0 && iGraphicQuality <= 2)
			{
				SetGraphicQuality(iGraphicQuality);
			}
		}
		
		// Volumes start at 1.0 and mute at false. SetVolume and SetMute run whatever the three Get
		// calls return.
		float fBGMVolume = 1.0f;
		float fEffectVolume = 1.0f;
		bool isMute = false;
		fcGameConfig.Get("SoundVolumeBGM", ref fBGMVolume);
		fcGameConfig.Get("SoundVolumeEffect", ref fEffectVolume);
		fcGameConfig.Get("SoundVolumeMute", ref isMute);
		fcSingleton<fcSoundManager>.Instance.SetVolume(fBGMVolume, fEffectVolume);
		fcSingleton<fcSoundManager>.Instance.SetMute(isMute);

		int iShowType = 0;
		// The stored show type is cast without a range check.
		if (fcGameConfig.Get("AchievementShow", ref iShowType))
		{
			m_eAchievementShowType = (fcE_ACHIEVEMENT_SHOWTYPE)iShowType;
		}

		fcGameConfig.Get("AlarmStamina", ref m_bAlarmStamina);
		fcGameConfig.Get("AlarmRevive", ref m_bAlarmRevive);
		fcGameConfig.Get("AlarmWorldBoss", ref m_bAlarmWorldboss);
		fcGameConfig.Get("AlarmFreeCarat", ref m_bAlarmFreeCarat);
		fcGameConfig.Get("AlarmExpedition", ref m_bAlarmExpedition);
		fcGameConfig.Get("AlarmFreeNoviceSummonHero", ref m_bAlarmFreeNoviceSummonHero);

		// If FirstInstalled is missing, it is written as "False" and saved at once, so the key
		// exists on every later load.
		if (!fcGameConfig.Get("FirstInstalled", ref m_bFirstInstalled)) {
			fcGameConfig.Set("FirstInstalled", "False");
			fcGameConfig.Save();
		}

		int iGameResolutionLevel = 0;
		// The resolution level is only stored here; changing the screen resolution is left to
		// LoadResolutionOption.
		if (fcGameConfig.Get("Resolution", ref iGameResolutionLevel) == true)
		{
			if (iGameResolutionLevel >= 0 && iGameResolutionLevel <= 2)
			{
				m_eGame_quality_resolution = (fcE_GRAPHIC_QUALITY)iGameResolutionLevel;
			}
		}

		fcDebug.Log(" Load config file ", "None");
		// Set after the alarm flags above have been loaded.
		fcSingleton<fcNotificationManager>.Instance.p_bReadContfig = true;

		// cameraType starts at 0, and a value outside 0..1 leaves m_eCameraViewType unchanged.
		int cameraType = 0;
		fcGameConfig.Get("CameraViewType", ref cameraType);
		if (cameraType >= 0 && cameraType <= 1)
		{
			m_eCameraViewType = (fcE_CAMERA_VIEW_TYPE)cameraType;
		}

		// Zoom slots are loaded last, after the camera view type.
		LoadCameraInfo();
	}

	public void LoadResolutionOption()
	{
		int iGameResolutionLevel = 0;
		// The level is applied through SetGraphicResolution only when Get succeeds and the value
		// is in 0..2, which changes the actual screen resolution.
		if (fcGameConfig.Get("Resolution", ref iGameResolutionLevel) == true)
		{
			if (iGameResolutionLevel >= 0 && iGameResolutionLevel <= 2)
			{
				SetGraphicResolution(iGameResolutionLevel);
			}
		}
	}
	
	/// <summary>
	/// Quality (0 ~ 2), (값이 낮을수록 품질이 좋음 )
	/// </summary>
	public void SetGraphicQuality(int iQualityLevel)
	{
		// Returns early when the level equals the current m_eGraphicQuality. Because that field
		// has no initializer, a first call with the enum's value 0 applies nothing to Unity.
		if ( iQualityLevel == (int)m_eGraphicQuality )
			return;

		// High, Normal and Low select Unity quality index 0, 1 and 2, and only High forces
		// anisotropic filtering on. Any other level falls through with no change.
		switch(iQualityLevel)
		{
		case (int)fcE_GRAPHIC_QUALITY.High:
			m_eGraphicQuality = fcE_GRAPHIC_QUALITY.High;
			// High
			// 값이 낮을수록 품질이 좋음 
			QualitySettings.SetQualityLevel(0);
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			break;
		case (int)fcE_GRAPHIC_QUALITY.Normal :
			m_eGraphicQuality = fcE_GRAPHIC_QUALITY.Normal;
			// Normal
			QualitySettings.SetQualityLevel(1);
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			break;
		case (int)fcE_GRAPHIC_QUALITY.Low :
			m_eGraphicQuality = fcE_GRAPHIC_QUALITY.Low;
			// Low
			QualitySettings.SetQualityLevel(2);
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			break;
		}
	}

	public void SetGraphicResolution(int iResolution)
	{
		// The level is stored without a range check; the branches below only test Normal and Low,
		// so any other value uses the High height.
		m_eGame_quality_resolution = (fcE_GRAPHIC_QUALITY)iResolution;
		
		// Example on a 2560x1440 screen: High gives min(1440, 1080) = 1080, a ratio of 0.75 and
		// 1920x1080. Normal gives 720/1440 = 0.5 and 1280x720.
		int height = Math.Min( _screen_max_height, 1080 );
		if ( fcSingleton<fcUserConfig>.Instance.m_eGame_quality_resolution == fcE_GRAPHIC_QUALITY.Normal )
		{
			height = 720;
		}
		else if ( fcSingleton<fcUserConfig>.Instance.m_eGame_quality_resolution == fcE_GRAPHIC_QUALITY.Low )
		{
			height = 480;
		}

		float sizeRatio = (float)height / (float)Screen.currentResolution.height;

		Screen.SetResolution(
			Mathf.FloorToInt(Screen.currentResolution.width * sizeRatio),
			Mathf.FloorToInt(Screen.currentResolution.height * sizeRatio),
			Screen.fullScreen);
	}


	/// <summary>
	/// 카메라 줌시 확대로 끝에서 끝까지 가도록 setting 했을 경우 true
	/// </summary>
	public bool IsLoadZoom(fcE_Zoom_Type eZoom)
	{
		// The enum's integer is used as an array index, so a value beyond the array length throws
		// IndexOutOfRangeException.
		int iZoom = (int)eZoom;
		return m_bLoadZoom[iZoom];
	}

	public void SetLoadZoom(fcE_Zoom_Type eZoom, bool bZoom)
	{
		int iZoom = (int)eZoom;
		m_bLoadZoom[iZoom] = bZoom;
	}

	public float GetCameraZoom(fcE_Zoom_Type eZoom)
	{
		int iZoom = (int)eZoom;
		return m_fCameraZoom[iZoom];
	}

	public void SetCameraZoom(fcE_Zoom_Type eZoom, float fZoom)
	{
		// Changes only the in-memory value; SaveCameraInfo writes zoom values to storage.
		int iZoom = (int)eZoom;
		m_fCameraZoom[iZoom] = fZoom;
	}
	
	/// <summary>
	/// 사용자 Unique Device ID (로컬에서만 사용)
	/// </summary>
	public string GetUserDevID()
	{
		string strDevID = string.Empty;
		// Returns an empty string when Get finds no stored id.
		fcGameConfig.Get("DevID", ref strDevID);

		return strDevID;
	}

	public void SaveUserDevID(string strID)
	{
		fcGameConfig.Set("DevID", strID);
		fcGameConfig.Save();
	}

	/// <summary>
	/// 가입 인증키 관련 정보 저장
	/// </summary>
	public long GetPublisherNo()
	{
		long PublisherNo = 0;
		// Returns 0 when Get finds no stored number.
		fcGameConfig.Get("PublisherNo", ref PublisherNo);

		return PublisherNo;
	}

	public void SavePublisherNo(long PublisherNo)
	{
		fcGameConfig.Set("PublisherNo", PublisherNo);
		fcGameConfig.Save();
	}
	
	public uint GetCertifiedKey()
	{
		uint uiCertifiedKey = 0;
		// Returns 0 when Get finds no stored key.
		fcGameConfig.Get("CertifiedKey", ref uiCertifiedKey);

		return uiCertifiedKey;
	}

	public void SaveCertifiedKey(uint uiCertifiedKey)
	{
		fcGameConfig.Set("CertifiedKey", uiCertifiedKey);
		fcGameConfig.Save();
	}
	
	// login
	public void SaveFacebookLogin(bool bOk)
	{
		fcGameConfig.Set("IsFacebookLogin", bOk);
		fcGameConfig.Save();
	}

	// login
	public bool HasFacebookLogin()
	{
		bool bOk = false;
		// Returns whether Get finds the key, not its stored value; GetFacebookLogin returns the
		// value itself.
		return fcGameConfig.Get("IsFacebookLogin", ref bOk);
	}

	// login
	public bool GetFacebookLogin()
	{
		bool bOk = false;
		fcGameConfig.Get("IsFacebookLogin", ref bOk);

		return bOk;
	}
	
	// login
	public void RemoveFacebookLogin()
	{
		// Deletes the key without calling Save.
		fcGameConfig.Delete("IsFacebookLogin");
	}

	/// <summary>
	/// Chat system
	/// </summary>
	public void SetChatChannelLanguage(string strLanguage)
	{
		fcGameConfig.Set("ChatLanguage", strLanguage);
		fcGameConfig.Save();
	}

	public string GetChatChannelLanguage()
	{
		string strLanguage = string.Empty;
		fcGameConfig.Get("ChatLanguage", ref strLanguage);

		return strLanguage;
	}

	public string GetAccountNickName()
	{
		string strKeyName = string.Empty;
		string strNickName = string.Empty;

		// The key is the server name plus "_NickName"; for example, server "S1" uses
		// "S1_NickName".
		strKeyName = fcSingleton<fcPlayerInfo>.Instance.m_strServerName + "_NickName";
		fcGameConfig.Get(strKeyName, ref strNickName);

		return strNickName;
	}

	public void SetAccountNickName(string strNickName)
	{
		string strKeyName = string.Empty;

		strKeyName = fcSingleton<fcPlayerInfo>.Instance.m_strServerName + "_NickName";
		fcGameConfig.Set(strKeyName, strNickName);
		fcGameConfig.Save();
	}

	public bool GetCheckedAccountLogin()
	{
		string strKeyName = string.Empty;
		bool bOk = false;

		// Stored per server under the server name plus "_CheckAccount"; returns false when Get
		// finds no key.
		strKeyName = fcSingleton<fcPlayerInfo>.Instance.m_strServerName + "_CheckAccount";
		fcGameConfig.Get(strKeyName, ref bOk);

		return bOk;
	}

	public void SetCheckedAccountLogin(bool bCheck)
	{
		string strKeyName = string.Empty;

		strKeyName = fcSingleton<fcPlayerInfo>.Instance.m_strServerName + "_CheckAccount";
		fcGameConfig.Set(strKeyName, bCheck);
		fcGameConfig.Save();
	}

	public bool GetSoundMute()
	{
		bool bMute = false;
		fcGameConfig.Get("SoundVolumeMute", ref bMute);

		return bMute;
	}

	public void SetSoundMute(bool bMute)
	{
		// Acts only when the value differs from the sound manager's. It writes the manager's
		// resulting mute state without calling Save.
		if (bMute != fcSingleton<fcSoundManager>.Instance.p_bMute)
		{
			fcSingleton<fcSoundManager>.Instance.SetMute(bMute);
			fcGameConfig.Set("SoundVolumeMute", fcSingleton<fcSoundManager>.Instance.p_bMute);
		}
	}

	public DateTime GetExpeditionEventTime()
	{
		string strKeyName = "ExpeditionEventTime_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName;
		string strValue = string.Empty;

		// Read back with DateTime.Parse from the DateTime.ToString text written by
		// SetExpeditionEventTime. Returns DateTime.MaxValue when Get finds no key.
		if (fcGameConfig.Get(strKeyName, ref strValue))
		{
			return DateTime.Parse(strValue);
		}

		return DateTime.MaxValue;
	}

	public void SetExpeditionEventTime(DateTime expeditionEventTime)
	{
		string keyName = "ExpeditionEventTime_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName;
		fcGameConfig.Set(keyName, expeditionEventTime.ToString());
	}

	public void RemoveExpeditionEventTime()
	{
		string keyName = "ExpeditionEventTime_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName;
		fcGameConfig.Delete(keyName);
	}

	public UInt64 GetRaidSeasonNo()
	{
		string strValue = string.Empty;

		// Returns 0 when Get finds no key; the stored text is parsed with UInt64.Parse.
		if (fcGameConfig.Get("RaidSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, ref strValue))
			return UInt64.Parse(strValue);

		return 0;
	}
	
	public void SetRaidSeasonNo()
	{
		// Stores the current season while one is running, and otherwise the previous one; for
		// example, season 12 with no season running stores 11.
		UInt64 uiSeasonNo = fcBattleManager.Instance.p_bWorldRaidSeasonDoing ? fcBattleManager.Instance.m_ulWorldRaidSeasonNo : fcBattleManager.Instance.m_ulWorldRaidSeasonNo - 1;
		fcGameConfig.Set("RaidSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, uiSeasonNo.ToString());
	}

	public UInt64 GetDarkRaidSeasonNo()
	{
		string strValue = string.Empty;

		if (fcGameConfig.Get("DarkRaidSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, ref strValue))
			return UInt64.Parse(strValue);

		return 0;
	}

	public void SetDarkRaidSeasonNo(int iSeasonNo = -1)
	{
		// The default of -1 means the battle manager's dark raid season number is stored; any
		// other value is stored as given.
		fcGameConfig.Set("DarkRaidSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, iSeasonNo == -1 ? fcBattleManager.Instance.m_ulDarkRaidSeasonNo.ToString() : iSeasonNo.ToString());
	}

	public int GetDarkDungeonSeasonNo()
	{
		string strValue = string.Empty;

		if (fcGameConfig.Get("DungeonSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, ref strValue))
			return int.Parse(strValue);

		return 0;
	}

	public void SetDarkDungeonSeasonNo()
	{
		fcGameConfig.Set("DungeonSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, fcBattleManager.Instance.m_iDarkDungeonSeasonNo.ToString());
	}

	public int GetArenaSeasonNo()
	{
		string strValue = string.Empty;

		if (fcGameConfig.Get("ArenaSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, ref strValue))
			return int.Parse(strValue);

		return 0;
	}
	
	public void SetArenaSeasonNo()
	{
		// Same rule as the raid season: the current PVP season while it runs, otherwise the season
		// number minus 1.
		int iSeasonNo = fcBattleManager.Instance.p_bPVPSeasonDoing ? fcBattleManager.Instance.m_iPVPSeasonNo : fcBattleManager.Instance.m_iPVPSeasonNo - 1;
		fcGameConfig.Set("ArenaSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, iSeasonNo.ToString());
	}


	public string GetEventDungeonSeasonNo()
	{
		string strValue = string.Empty;

		// The event dungeon season is kept as text and returned unchanged, or empty when Get finds
		// no key.
		if (fcGameConfig.Get("EventDungeonSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, ref strValue))
			return strValue;

		return string.Empty;
	}

	public void SetEventDungeonSeasonNo()
	{
		fcGameConfig.Set("EventDungeonSeasonNo_" + fcSingleton<fcPlayerInfo>.Instance.m_strServerName, fcBattleManager.Instance.m_strEventDungeonSeasonNo);
	}

	public void SavePackageShopAutoOpenDisable(string strServerName, string strHashID, DateTime dateTime)
	{
		// The key joins the server name and hash id. The value is "Year,Month,Day" with month and
		// day unpadded by int.ToString.
		fcGameConfig.Set("PackageShopAutoOpenDisable_" + strServerName + "_" + strHashID, dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString());
		fcGameConfig.Save();
	}

	/// <summary>
	/// PackageShop 오늘 하루 열지않기 설정정보 불러오기
	/// </summary>
	public string LoadPackageShopAutoOpenDisable(string strServerName, string strHashID)
	{
		string strTime = string.Empty;
		// Returns the raw "Year,Month,Day" text, or an empty string when Get finds no entry.
		fcGameConfig.Get("PackageShopAutoOpenDisable_" + strServerName + "_" + strHashID, ref strTime);

		return strTime;
	}

	public void SaveShopBannerAutoOpenDisable(string strServerName, string strHashID, DateTime dateTime)
	{
		fcGameConfig.Set("ShopBannerAutoOpenDisable_" + strServerName + "_" + strHashID, dateTime.Year.ToString() + "," + dateTime.Month.ToString() + "," + dateTime.Day.ToString());
		fcGameConfig.Save();
	}

	public string LoadShopBannerAutoOpenDisable(string strServerName, string strHashID)
	{
		string strTime = string.Empty;
		fcGameConfig.Get("ShopBannerAutoOpenDisable_" + strServerName + "_" + strHashID, ref strTime);

		return strTime;
	}

	/// <summary>
	/// 서버, 계정 단위로 등록됨
	/// </summary>
	public void SaveRecommend30CaratShopProduct(string strHashID, bool isEnable)
	{
		// Stores "True" or "False" through bool.ToString without calling Save.
		fcGameConfig.Set("ShopRecommend30CaratProduct_" + strHashID, isEnable.ToString());
	}

	public bool IsEnableRecommend30CaratShopProduct(string strHashID)
	{
		string strValue = string.Empty;
		if(fcGameConfig.Get("ShopRecommend30CaratProduct_" + strHashID, ref strValue))
		{
			// Only the exact text "True" counts as enabled; a missing key or "False" returns
			// false.
			if(strValue == "True")
				return true;
		}

		return false;
	}

	/// <summary>
	/// 서버, 계정 단위로 등록됨
	/// </summary>
	public void CheckUpdateRecommend30CaratShopProduct(string strHashID)
	{
		string strValue = string.Empty;
		fcGameConfig.Get("ShopRecommend30CaratProduct_" + strHashID, ref strValue);
		// The value is recomputed only when the key is missing or currently "True"; once "False"
		// is stored, this method leaves it as is.
		if(strValue == string.Empty || strValue == "True")
		{
			// Disabled when any remaining speed or extra-exp count is positive, or when the player
			// level is above the recommend limit level; all counts at 0 with the level at or below
			// the limit gives true.
			bool isEnable = !(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 ||
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp > 0 ||
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 > 0 ||
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 > 0 ||
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 > 0 ||
				
				fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iRecommendCaratShopItemLimitLevel);

			
			SaveRecommend30CaratShopProduct(strHashID, isEnable);
		}
	}
};
