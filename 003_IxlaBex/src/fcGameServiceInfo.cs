/*
 * Works out which service build is running and which languages it may use, keeping both in static
 * fields shared by the whole program. ServiceInit must run first, because it builds a bitmask
 * table per service, restores the saved service and language from PlayerPrefs, and falls back to
 * the first allowed language. IsAbleLanguage and GetAbleLanguageList read that table,
 * EnableLanguage adds runtime checks for letting the player pick a language, and the two save
 * methods write the choices back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcGameServiceInfo {

	private const string SERVICE_KEY = "HH_ServiceType";
	private const string LANGUAGE_KEY = "HH_LanguageType";
	public const string FONT_NAME = "NotoSansCJKjp-Bold.ttf";
	public static fcE_SERVICE_TYPE SERVICE_TYPE = fcE_SERVICE_TYPE.GLOBAL;
	public static fcE_LANGUAGE_TYPE LANGUAGE_TYPE = fcE_LANGUAGE_TYPE.ENG;


	/// <summary>
	/// Static initializers run in textual order, so this starts as ENG, the value LANGUAGE_TYPE
	/// holds at that point.
	/// </summary>
	public static fcE_LANGUAGE_TYPE SAVE_LANGUAGE_TYPE = LANGUAGE_TYPE;

	// 서비스별 사용 가능한 언어
	public static int[] s_iAbleLanguage = null;
    public static void ServiceInit() 
	{
		string[] serviceTypeNames = System.Enum.GetNames(typeof(fcE_SERVICE_TYPE));
		if (s_iAbleLanguage == null)
		{
			// The table is built once and then kept. Slot i belongs to the service whose value is
			// i, and bit n allows the language whose value is n. KAKAO's mask 1 therefore allows
			// only the language with value 0, while DEV gets a bit for every language.
			s_iAbleLanguage = new int[serviceTypeNames.Length];
			for (int i = 0; i < serviceTypeNames.Length; i++)
			{
				switch ((fcE_SERVICE_TYPE)i)
				{
				case fcE_SERVICE_TYPE.DEV:
					{
						System.Array array = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
						foreach (fcE_LANGUAGE_TYPE type in array)
						{
							s_iAbleLanguage[i] |= (1 << (int)type);
						}
					}
					break;
				case fcE_SERVICE_TYPE.KAKAO:
					s_iAbleLanguage[i] |= 1;
					break;
				case fcE_SERVICE_TYPE.VALREVO:
					s_iAbleLanguage[i] |= 2;
					break;
				case fcE_SERVICE_TYPE.GLOBAL:
					s_iAbleLanguage[i] |= 1;
					s_iAbleLanguage[i] |= 4;
					s_iAbleLanguage[i] |= 32;
					s_iAbleLanguage[i] |= 64;
					s_iAbleLanguage[i] |= 128;
					s_iAbleLanguage[i] |= 256;
					s_iAbleLanguage[i] |= 4096;
					s_iAbleLanguage[i] |= 8192;
					s_iAbleLanguage[i] |= 16384;
					s_iAbleLanguage[i] |= 16;
					s_iAbleLanguage[i] |= 8;
					break;
				case fcE_SERVICE_TYPE.SELTENOR:
					s_iAbleLanguage[i] |= 16;
					break;
				case fcE_SERVICE_TYPE.LORDATO:
					s_iAbleLanguage[i] |= 8;
					break;
				}
			}
		}

		// A zero service value counts as unset, and only then is the saved service taken from
		// PlayerPrefs.
		if(SERVICE_TYPE == 0 && PlayerPrefs.HasKey(SERVICE_KEY)) 
		{
			SERVICE_TYPE = (fcE_SERVICE_TYPE)PlayerPrefs.GetInt(SERVICE_KEY);
		}

		// Only GLOBAL or the zero service restore the saved language. SAVE_LANGUAGE_TYPE follows
		// it, so a later save writes the same value back.
		if(SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL || SERVICE_TYPE == 0)
		{
			if(PlayerPrefs.HasKey(LANGUAGE_KEY)) {
				LANGUAGE_TYPE = (fcE_LANGUAGE_TYPE)PlayerPrefs.GetInt(LANGUAGE_KEY);
				SAVE_LANGUAGE_TYPE = LANGUAGE_TYPE;
			}
		}

		// Picks the first allowed language in enum order. SAVE_LANGUAGE_TYPE is not changed here,
		// and with an empty mask the language stays as it was.
		if (IsAbleLanguage(SERVICE_TYPE, LANGUAGE_TYPE) == false) 
		{
			System.Array array = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
			foreach (fcE_LANGUAGE_TYPE type in array)
			{
				if (IsAbleLanguage(SERVICE_TYPE, type) == false) 
				{
					continue;
				}
 				LANGUAGE_TYPE = type;
				break;
			}
		}
    }

	/// <summary>
	/// Indexes the table built by ServiceInit, so it must not be called before ServiceInit.
	/// </summary>
	public static bool IsAbleLanguage(fcE_SERVICE_TYPE eServiceType, fcE_LANGUAGE_TYPE eLanguageType)
	{
		int idxService = (int)eServiceType;
		return ((s_iAbleLanguage[idxService] & (1 << (int)eLanguageType)) != 0);
	}

	public static fcE_LANGUAGE_TYPE[] GetAbleLanguageList(fcE_SERVICE_TYPE eServiceType)
	{
		List<fcE_LANGUAGE_TYPE> list = new List<fcE_LANGUAGE_TYPE>();
		System.Array array = System.Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
		foreach (fcE_LANGUAGE_TYPE type in array)
		{
			if (IsAbleLanguage(eServiceType, type))
			{
				list.Add(type);
			}
		}
		return list.ToArray();
	}

	public static void SaveService() {
		PlayerPrefs.SetInt(SERVICE_KEY, (int)SERVICE_TYPE);		
		// The saved language is written here, not the active LANGUAGE_TYPE.
		PlayerPrefs.SetInt(LANGUAGE_KEY, (int)SAVE_LANGUAGE_TYPE);		
		PlayerPrefs.Save();
		Debug.Log("Save - " + SERVICE_TYPE.ToString() + "," + LANGUAGE_TYPE.ToString());
	}

	public static void SaveLanguageKey(fcE_LANGUAGE_TYPE type) {

		// Only the saved value changes here. LANGUAGE_TYPE stays as it is until ServiceInit reads
		// the key back.
		SAVE_LANGUAGE_TYPE = type;
		PlayerPrefs.SetInt(LANGUAGE_KEY, (int)SAVE_LANGUAGE_TYPE);		
		PlayerPrefs.Save();
		Debug.Log("Save - " + type.ToString());
	}

	public static bool EnableLanguage(fcE_SERVICE_TYPE eServiceType, fcE_LANGUAGE_TYPE languageType) 
	{

		if ((s_iAbleLanguage[(int)eServiceType] & (1 << (int)languageType)) == 0)
		{
			return false;
		}

		// This tests the running SERVICE_TYPE, not the eServiceType argument, so outside GLOBAL or
		// the zero service every language is refused.
		if (SERVICE_TYPE != fcE_SERVICE_TYPE.GLOBAL && SERVICE_TYPE != 0) {
			return false;
		}

		// When the resource manager allows selection, the per-language block list below is
		// skipped.
		if (fcResourceManager.Instance.EnableSelectLanguage() == true) {
			return true;
		}

		if (fcDataManager.Instance.m_OtherData.m_GlobalNotSupportLanguageList[(int)languageType] == true) {
			return false;
		}

		return true;
	}
}
