/*
 * Shows up to two account characters as 3D previews so the player can pick an account. Awake
 * finds, for each of the two slots, a spawn parent under the scene object "CharacterPreview", its
 * spawn point, a dummy widget and a camera. It gives each camera a RenderTexture sized from the
 * widget's scale, then hides the panel. A caller passes entries to setData and calls Show(true),
 * which builds the backdrop, places the main camera, loads each character under its spawn point
 * and shows the camera's render on the widget. Clicking a slot stores that account in the player
 * info and sends a basic-info request; Destory releases the preview widgets and the data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One selectable account entry: account number, character name, leader hero key, level and a
/// duplicate flag.
/// </summary>
public class fcUIL_AccountCharacterData
{
	public ulong	  		_accountNo;

	public string    		_charName = string.Empty;
	public int              _heroleaderKey;
	public int              _heroLevel;
	public bool             _bDuplicate;
    
	public fcUIL_AccountCharacterData(ulong accountNo, string charName, int HerorLeaderKey, int heroLevel,bool duplicate)
	{
		this._accountNo = accountNo;
		this._charName = charName;
		this._heroleaderKey = HerorLeaderKey;
		this._heroLevel = heroLevel;
		this._bDuplicate = duplicate;
	}   
}


public class fcUIL_AccountCharacter : MonoBehaviour
{
	private const string 	_ACCOUNT_HERO_INFO = "Account";
	private const string 	_DUMMYHERO = "3DViewer_Character";
	private const string	_SPAWNPOINT = "3DSpawn";
	private const string	_SPAWNCAMERA = "CharacterSelectCamera";
	private const string	_ACCOUNT_DESCRIPTION = "Desc";
	private const string	_ACCOUNT_CHECK      = "Bottom_Desc";
	private const string	_CHECK_NICK_NAME     = "CharacterSetting";

	/// <summary>
	/// ShowPrefebBG overwrites both values, so these initializers only matter before the first
	/// show.
	/// </summary>
	private float			CAMERA_NEAR = -7.2f;
	private float			CAMERA_FAR = -8.5f;
	/// <summary>
	/// The number of slots; Event_Click loops over the literal 2 instead.
	/// </summary>
	const int 				MAX_HERO_COUNT = 2;
	
	UIToggle                _CheckSelectedAccount;
    
	/// <summary>
	/// These lists are filled in Awake in slot order, and later code reads them by slot index i.
	/// Index i matches slot i only if every earlier lookup succeeded.
	/// </summary>
	private List<UnityEngine.GameObject> 	_goSpawnParent = new List<UnityEngine.GameObject>();
	private List<UnityEngine.GameObject> 	_goSpawn = new List<UnityEngine.GameObject>();
	private List<Camera>						_Camera = new List<Camera>();
	private List<UnityEngine.GameObject>	_goDummyHero = new List<UnityEngine.GameObject>();
	private List<UnityEngine.GameObject>	_goCreateHeroTex = new List<UnityEngine.GameObject>();
	private List<UILabel>					_uilHerorName = new List<UILabel>();
    
	/// <summary>
	/// Filled by setData; entry i is displayed in slot i and used when slot i is clicked.
	/// </summary>
	private List<fcUIL_AccountCharacterData>		_data = new List<fcUIL_AccountCharacterData>();
	
	public List<fcUIL_AccountCharacterData>		p_Data
	{
		get
		{
			return _data;
		}
	}

	UnityEngine.GameObject _bgAccountBG;
	void Awake () 
	{		
		UnityEngine.GameObject CharacterPreview = GameObject.Find("CharacterPreview");
		for(int i = 0			; i < MAX_HERO_COUNT	; ++i)
		{
			UnityEngine.GameObject go = fcSingleton<fcUIManager>.Instance.FindChild (CharacterPreview, _ACCOUNT_HERO_INFO + (i + 1));
			if(go != null)
			{
				_goSpawnParent.Add(go);
			}

			// This reads _goSpawnParent[i] straight away, so child "Account" + (i + 1) has to have
			// been found.
			UnityEngine.GameObject goSpawn = fcSingleton<fcUIManager>.Instance.FindChild (_goSpawnParent[i], _SPAWNPOINT);
			if(goSpawn != null)
			{
				_goSpawn.Add(goSpawn);
			}

			UnityEngine.GameObject goDummyHero = fcSingleton<fcUIManager>.Instance.FindChild (this.gameObject, _DUMMYHERO + (i + 1));
			if(goDummyHero != null)
			{
				_goDummyHero.Add(goDummyHero);
			}

			Camera Camera = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<Camera>(_goSpawnParent[i], _SPAWNCAMERA, ref Camera);
			if(Camera != null)
			{
				_Camera.Add(Camera);
				// Width and height are the widget's localScale x and y truncated to int; a scale
				// of (256, 256, 1) gives a 256 by 256 texture.
				_Camera[i].targetTexture = new RenderTexture((int)_goDummyHero[i].transform.localScale.x, (int)_goDummyHero[i].transform.localScale.y, 8, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
				_Camera[i].targetTexture.name = "AccountCharacter_TargetTexture" + i;
				// Cameras stay off until Show switches them on.
				fcSingleton<fcUIManager>.Instance.SetActive(_Camera[i].gameObject, false);
			}

			UILabel uilHeroName = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_ID_Character"+(i+1), ref uilHeroName);
			if(uilHeroName != null)
			{
				_uilHerorName.Add(uilHeroName);
			}

			// Click names "Account1" and "Account2" are the ones Event_Click matches.
			fcUIEventButtonClick.AddCompoent (gameObject, _ACCOUNT_HERO_INFO + (i + 1));
			fcSingleton<fcUIManager>.Instance.SetActive (_goSpawnParent[i], false);
			fcSingleton<fcUIManager>.Instance.SetActive (_goSpawn[i], false);
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel (gameObject, _ACCOUNT_DESCRIPTION, fcSingleton<fcGameText>.Instance.GetText ("LOGIN_ACCOUNT_DESC"));
		fcSingleton<fcUIManager>.Instance.SetUILabel (gameObject, _ACCOUNT_CHECK, fcSingleton<fcGameText>.Instance.GetText ("LOGIN_ACCOUNT_CHECK"));

		UnityEngine.GameObject goChacNickChoice = fcUIEventButtonClick.AddCompoent (gameObject, _CHECK_NICK_NAME);
		_CheckSelectedAccount = goChacNickChoice.GetComponent<UIToggle>();

		UnityEngine.GameObject goHeroListCamera = fcSingleton<fcUIManager>.Instance.FindChild(CharacterPreview, "HeroListCamera");
		if (null != goHeroListCamera)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(goHeroListCamera, false);
		}
		

		fcSingleton<fcUIManager>.Instance.SetActive (gameObject, false);
	}

	/// <summary>
	/// Releases the preview widgets, empties every list, then hides and destroys the backdrop,
	/// which ShowPrefebBG must have created.
	/// </summary>
	void OnDestory()
	{
		Destory();

		_goSpawnParent.Clear();
		_goSpawn.Clear();
		_Camera.Clear();
		_goDummyHero.Clear();
		_goCreateHeroTex.Clear();
		_uilHerorName.Clear();
	
		_data.Clear();
		
		_bgAccountBG.SetActive(false);
		Object.Destroy(_bgAccountBG);
	}

	/// <summary>
	/// Destroys the preview widgets and empties both the widgets and the data. Show relies on
	/// _goCreateHeroTex starting empty.
	/// </summary>
	public void Destory()
	{
		for(int i = 0 ; i < _goCreateHeroTex.Count ; ++i)
		{
            Object.Destroy(_goCreateHeroTex[i]);
		}
	   
		_data.Clear();
		_goCreateHeroTex.Clear();
	}
	
  	public void Show(bool bShow)
	{       
		for(int i = 0 ; i < MAX_HERO_COUNT ; ++i)
		{
			if(_goSpawnParent.Count >= i)
			{
				fcSingleton<fcUIManager>.Instance.SetActive (_goSpawnParent[i], bShow);
			}
			if(_goSpawn.Count >= i)
			{
				fcSingleton<fcUIManager>.Instance.SetActive (_goSpawn[i], bShow);
			}
			if(_Camera.Count >= i)
			{
				// Cameras are switched on whether bShow is true or false.
				fcSingleton<fcUIManager>.Instance.SetActive(_Camera[i].gameObject, true);
			}
			fcSingleton<fcUIManager>.Instance.SetActive (gameObject, bShow);
        }
        // The panel's own active state follows bShow; the loop also sets it on each pass.
        fcSingleton<fcUIManager>.Instance.SetActive (gameObject, bShow);
        
		if(bShow)
		{
			// Each call instantiates a fresh backdrop copy and keeps only the newest in
			// _bgAccountBG.
			ShowPrefebBG();
			_CheckSelectedAccount.value = fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin();

			for(int i = 0 ; i < MAX_HERO_COUNT ; ++i)
			{
				// Earlier models under the spawn point are destroyed before a new one is loaded.
				foreach (Transform child in _goSpawn[i].transform)
				{
					Object.Destroy(child.gameObject);
				}

				// A slot without a data entry is left with an empty spawn point and its label
				// unchanged.
				if(_data.Count > i)
				{
					fcDataInfoCharacter CharacterData = null;				
					// Character data is looked up by the entry's leader hero key.
					CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>((int)_data[i]._heroleaderKey, fcE_DATAINFO_TYPE.Character);

					if(_goSpawn.Count >= i)
					{
						UnityEngine.GameObject go = fcSingleton<fcGameManager>.Instance.LoadCharacter(CharacterData, _goSpawn[i].transform);
						g_EffectManager.CreateShadow(_goSpawn[i], go.transform.localScale);
					}

					if(_goDummyHero.Count >= i && _Camera.Count >= i)
					{
						// The widget created here displays this slot's camera render texture.
						UnityEngine.GameObject goHero = fcSingleton<fcUIManager>.Instance.CreateTextureTransparent(_goDummyHero[i], _Camera[i].targetTexture);
						if(goHero != null)
						{
							_goCreateHeroTex.Add(goHero);

							// This reads _goCreateHeroTex[i], which is the goHero just added only
							// if the list was empty when Show began.
							UITexture HeroIcon = _goCreateHeroTex[i].GetComponent<UITexture>();
							HeroIcon.depth = 0;

							
							fcDataInfoHeroCameraSetting info = fcSingleton<fcMainSceneManager>.Instance.GetHeroCameraData((int)CharacterData.m_iKey);
							if(info != null)
							{
								// The rotation is reset to identity and then the stored Euler
								// angles are applied, so repeated shows do not add up.
								_Camera[i].transform.localPosition = info.m_vPos;
								_Camera[i].transform.rotation = Quaternion.identity;
								_Camera[i].transform.Rotate(info.m_vRot);
							}
						}					
					}

					if(_uilHerorName.Count >= i)
					{
						string strNickName = string.Empty;
                        
						if (_data[i]._bDuplicate)
						{
                            strNickName = fcSingleton<fcGameText>.Instance.GetText("LOGIN_ACCOUNT_DUPLICATEDCHARACTER") + " ";
						}

						// Level 12 and name "Hero" give "Lv.12 Hero", after the duplicate prefix
						// when one is set.
						strNickName += "Lv." + _data[i]._heroLevel.ToString() + " " + _data[i]._charName;
						_uilHerorName[i].text = strNickName;
					}
				}
			}
		}
	}

	/// <summary>
	/// This replaces any earlier entries. Show must run afterwards for the panel to reflect them.
	/// </summary>
	public void setData(fcUIL_AccountCharacterData[] data)
	{
		_data.Clear();

		_data.AddRange(data);
	}

    void Event_Click (string strName)
	{
        for( int i = 0 ; i < 2 ; ++i )
		{
			if( strName == _ACCOUNT_HERO_INFO + (i + 1))
			{
				// The clicked slot needs a data entry here, because _data[i] is read directly.
				fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber = _data[i]._accountNo;
				fcSingleton<fcPlayerInfo>.Instance.m_strNickName = _data[i]._charName;
        
				string strAccountSelect = "Lv." + _data[i]._heroLevel.ToString() + " " + fcSingleton<fcGameText>.Instance.GetText("LOGIN_ACCOUNT_SELECT");
				strAccountSelect = strAccountSelect.Replace("{NickName}", _data[i]._charName);
		        
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CONNECTTING"),fcE_MESSAGEBOX_TYPE.NONE,null,0f,false, false);

				IxlaBex.GetPlayerBasicInfoReq packet = new IxlaBex.GetPlayerBasicInfoReq();
				// The stored account number is cast to long for the request field.
				packet.tmp1 = (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber;
				fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false);
            }
		}

		if (strName == _CHECK_NICK_NAME)
		{
			// The toggle's state is saved so that Show can restore it next time.
			fcSingleton<fcUserConfig>.Instance.SetCheckedAccountLogin(_CheckSelectedAccount.value);
		}
	}

	private void ShowPrefebBG()
	{	
		UnityEngine.GameObject bg = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MainPrefab");
		if(bg != null)
		{
			_bgAccountBG = (UnityEngine.GameObject)Object.Instantiate(bg);
			_bgAccountBG.name = bg.name;
			_bgAccountBG.SetActive(true);
		}

		fcAspectUtility.SetCamera(Camera.main);

		Camera.main.far = 50.0f;
		Camera.main.fov = 50.0f;
				
		UnityEngine.Vector3 vCamPos = new Vector3(0.0f, 0.5f, -8.0f);
		// fScreen = (1.6 - aspect) * 2, floored at 0. At 1280x800 (aspect 1.6) it is 0. At 4:3
		// (about 1.333) it is about 0.533. At 16:9 it is negative and so becomes 0.
		float fScreen = (float)Screen.width / (float)Screen.height;
		fScreen = (1.6f - fScreen) * 2;
		if(fScreen < 0.0f)
		{
			fScreen = 0.0f;
		}

		CAMERA_NEAR	= vCamPos.z;
		// With z at -8, CAMERA_FAR is -8.8 on wide screens and about -9.33 at 4:3, so narrower
		// screens put the camera further back.
		CAMERA_FAR	= CAMERA_NEAR - 0.8f - fScreen;

		if(fcSingleton<fcUserConfig>.Instance.IsLoadZoom(fcE_Zoom_Type.Main) == true)
		{
			// A saved main zoom takes priority over the computed distance.
			float fCamZoom = fcSingleton<fcUserConfig>.Instance.GetCameraZoom(fcE_Zoom_Type.Main);
			vCamPos.z = fCamZoom;
		}
		else
		{
			vCamPos.z = CAMERA_FAR;
		}

		Camera.main.transform.position = vCamPos;
	}
}
