/*
 * Serves assets by upper-cased file name from several sources. Init indexes built-in Resources
 * assets. InitResPath queues five asset bundle URLs, and StartResourceLoad is then called
 * repeatedly to download them one at a time while it reports progress. Load and _Load look an
 * asset up in the resource, battle, preload and bundle maps. If none has it, they scan the
 * downloaded bundles. Scene preloading runs through AddPreloadObject, then UpdatePreloading called
 * repeatedly until it returns true, with PreloadListClear between scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcResourceAssetBundle : fcResource
{
	/// <summary>
	/// Downloaded bundles in completion order; the bundle scans in _Load and IsExist search them in
	/// this order.
	/// </summary>
	private List< WWW > _listAssetBundles = new List<WWW>();
	/// <summary>
	/// Remembers which bundle held a name, so later loads of that name skip the scan.
	/// </summary>
	private Dictionary< string, WWW > _mapFileList = new Dictionary<string, WWW>();

	private Dictionary< string, System.Type > _mapPreloadString = new Dictionary< string, System.Type >();
	private Queue< string > _queuePreloadName = new Queue<string>();
	private Dictionary< string, UnityEngine.Object > _mapPreloadObject = new Dictionary<string, Object>();
	/// <summary>
	/// Assets loaded while level index 4 is active; PreloadListClear(true) moves them into
	/// _mapPreloadObject.
	/// </summary>
	private Dictionary< string, UnityEngine.Object > _mapPreloadBattle = new Dictionary<string, Object>();

	private Dictionary< string, UnityEngine.Object > _mapResources = new Dictionary< string, UnityEngine.Object>();

	//-----------------------------------------------------------------------------
	private WWW _currentDown = null;
	private float _fCurrentDownProgress = 0.0f;
	private float _fLoadAssetCount = 0.0f;

	/// <summary>
	/// Each URL carries a progress weight; the five weights sum to 100, which StartResourceLoad
	/// divides back down to the 0 to 1 range.
	/// </summary>
	private Queue< KeyValuePair< string, float > > _queueUrl = new Queue<KeyValuePair<string, float>>();

	public bool Init()
	{
		Object[] arrAssets = Resources.LoadAll( string.Empty );
		System.Type PREFABS = typeof( GameObject );
		System.Type TEXTS = typeof( TextAsset );
		System.Type IMAGES = typeof( Texture2D );
		System.Type FONTS = typeof( Font );
		
		foreach ( Object a in arrAssets )
		{
			string strExtension = string.Empty;

			// The type is compared exactly, so subclasses of these four types are skipped.
			System.Type tCurrent = a.GetType();

			if ( tCurrent == PREFABS )
			{
				strExtension = ".prefab";
			}
			else if ( tCurrent == TEXTS )
			{
				strExtension = ".txt";
			}
			else if ( tCurrent == IMAGES )
			{
				strExtension = ".png";
			}
			else if ( tCurrent == FONTS )
			{
				strExtension = ".ttf";
			}
			else
			{
				continue;
			}

			// The key is the asset name plus an extension taken from its type, upper-cased. For
			// example, a Texture2D named icon becomes "ICON.PNG".
			string strFullname = a.name + strExtension;
			strFullname = strFullname.ToUpper();
			
			// When two assets produce the same key, the first one found is kept.
			if ( _mapResources.ContainsKey( strFullname ) == true )
			{
				continue;
			}
			
			_mapResources.Add( strFullname, a );
		}

		// 안드로이드에서는 기존에 받은 파일이 있으면 제거	
		fcHHAndroid.Init();

		// On a first install, stored config entries and the user and game data files left from an
		// earlier install are removed.
		if ( fcHHAndroid.IsFirstInstall() == true )
		{
			fcGameConfig.Delete( "data" );
			fcGameConfig.Delete( "text_ver" );

			if ( System.IO.File.Exists( fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + "User.cfg" ) == true )
			{
				System.IO.File.Delete( fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + "User.cfg" );
			}
			
			if ( System.IO.File.Exists( fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + "GameData_Client.bytes" ) == true )
			{
				System.IO.File.Delete( fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + "GameData_Client.bytes" );
			}
		}

		return true;
	}

	public bool InitResPath()
	{
		string strRootPath = string.Empty;
		strRootPath = fcResourceManager.PATCH_URL + "Android/Resource_" + fcSingleton<fcResourceManager>.Instance.p_strResNumber.ToString();
		
		// 캐싱 클리어
		bool bCashEmpty = Caching.IsVersionCached( strRootPath + ".assetbundle", 0 );
		
		// When the main bundle is not cached at version 0, the whole download cache is cleared and
		// the manager is flagged.
		if ( bCashEmpty == false )
		{
			Caching.CleanCache();
			fcSingleton<fcResourceManager>.Instance.p_bCleanCache = true;

			fcDebug.Log( "CleanCache - OK", "None" );
		}

		_queueUrl.Clear();

		_queueUrl.Enqueue( new KeyValuePair< string, float >( strRootPath + ".assetbundle", 60.0f ) );
		_queueUrl.Enqueue( new KeyValuePair< string, float >( strRootPath + "_Background.assetbundle", 10.0f ) );
		_queueUrl.Enqueue( new KeyValuePair< string, float >( strRootPath + "_UI.assetbundle", 10.0f ) );

		string strPostfixMulti = strRootPath + "_" + fcGameServiceInfo.LANGUAGE_TYPE.ToString() + ".assetbundle";
		_queueUrl.Enqueue( new KeyValuePair< string, float >( strPostfixMulti, 10.0f ) );

		string strPostfixVer = strRootPath + "_" + fcGameServiceInfo.SERVICE_TYPE.ToString() + ".assetbundle";
		_queueUrl.Enqueue( new KeyValuePair< string, float >( strPostfixVer, 10.0f ) );

		// Progress counters reset so a new StartResourceLoad sequence starts from zero.
		fcSingleton<fcResourceManager>.Instance.p_fLoadingProgress = 0.0f;
		_fLoadAssetCount = 0.0f;
		_fCurrentDownProgress = 0.0f;

		fcDebug.Log( "WWW Count - " + _queueUrl.Count.ToString(), "None" );

		return true;
	}

	/// <summary>
	/// Returns true when there is nothing to download or every queued bundle is done. It returns
	/// false while a download is running, after each bundle except the last, and on error, so the
	/// caller keeps calling it.
	/// </summary>
	public bool StartResourceLoad()
	{
		if ( _currentDown == null )
		{
			if ( _queueUrl.Count > 0 )
			{
				KeyValuePair< string, float > kvp = _queueUrl.Dequeue();

				_currentDown = WWW.LoadFromCacheOrDownload( kvp.Key, 0 );
				_fCurrentDownProgress = kvp.Value;

				fcSingleton<fcResourceManager>.Instance.p_bIsLoading = true;
			}
		}

		if ( _currentDown == null )
		{
			return true;
		}

		// Completed weights plus the current weight scaled by its progress. For example, with the
		// 60-weight bundle done and the next one half done, (60 + 10 × 0.5) / 100 = 0.65.
		fcSingleton<fcResourceManager>.Instance.p_fLoadingProgress = ( _fLoadAssetCount + ( _fCurrentDownProgress * _currentDown.progress ) ) / 100.0f ;

		// 다운로드 완료 확인
		if ( _currentDown.isDone == false )
		{
			// A download that reports an error before finishing is restarted from the same URL
			// while the network is reachable.
			if ( _currentDown.error != null && Application.internetReachability != NetworkReachability.NotReachable )
			{
				_currentDown = WWW.LoadFromCacheOrDownload( _currentDown.url, 0 );
			}

			return false;
		}

		// The failed request stays in _currentDown, so each later call comes back here and returns
		// false again.
		if ( _currentDown.error != null )
		{
			fcSingleton<fcResourceManager>.Instance.p_strError = fcSingleton<fcResourceManager>.Instance.GetText( "AssetBundle_Load_Failed" ) + "\n" + _currentDown.error;
			return false;
		}

		_listAssetBundles.Add( _currentDown );

		// The finished bundle's weight is added to the completed total before the next URL is
		// dequeued.
		_fLoadAssetCount += _fCurrentDownProgress;

		_currentDown = null;
		_fCurrentDownProgress = 0.0f;

		if ( _queueUrl.Count > 0 )
		{
			return false;
		}
		
		// Reached only after the last queued bundle finishes: progress is set to full and the
		// counter is reset.
		fcSingleton<fcResourceManager>.Instance.p_fLoadingProgress = 1.0f;

		fcSingleton<fcResourceManager>.Instance.p_bIsLoading = false;

		_fLoadAssetCount = 0.0f;

		return true;
	}

	public Object Load( string fileName, System.Type type )
	{
		Object asset = _Load( fileName, type );

		if ( asset != null )
		{
			string upperFilename = fileName.ToUpper();
			// Assets loaded while level index 4 is active are also cached in the battle map. Only
			// the first asset under each name is kept.
			if ( Application.loadedLevel == 4 ) 
			{
				if ( _mapPreloadBattle.ContainsKey( upperFilename ) == false )
				{
					_mapPreloadBattle.Add( upperFilename, asset );
				}
			}
		}

		return asset;
	}

	/// <summary>
	/// Lookup order is built-in resources, battle cache, preload cache, the remembered bundle for
	/// the name, and then a scan of every downloaded bundle. It returns null and logs an error when
	/// nothing matches.
	/// </summary>
	private Object _Load( string fileName, System.Type type )
	{
		string upperFilename = fileName.ToUpper();
		if ( _mapResources.ContainsKey( upperFilename ) == true )
		{
			return _mapResources[ upperFilename ];
		}
		
		if ( _mapPreloadBattle.ContainsKey( upperFilename ) == true )
		{
			return _mapPreloadBattle[ upperFilename ];
		}
		
		if ( _mapPreloadObject.ContainsKey( upperFilename ) == true )
		{
			fcDebug.Log( "get _mapPreloadObject - " + upperFilename, "None" );

			return _mapPreloadObject[ upperFilename ];
		}

		if ( _mapFileList.ContainsKey( upperFilename ) == true )
		{
			WWW www = _mapFileList[ upperFilename ];
			
			// A name found in the remembered bundle earlier is reloaded from that bundle; null
			// here means the bundle no longer yields it.
			Object fileAsset = www.assetBundle.LoadAsset( upperFilename );
			
			if ( fileAsset == null )
			{
				fcDebug.LogError( " Not Found File!!! : " + fileName, "None" );
				return null;
			}
			
			return fileAsset;
		}

		// 에셋번들에 포함된 파일 중 이름 매칭 체크
		WWW currentWWW	= null;
		Object asset	= null;

		// The first bundle that yields the name wins, and that bundle is recorded for later
		// lookups.
		foreach( WWW file in _listAssetBundles )
		{
			asset = file.assetBundle.LoadAsset( upperFilename );

			if ( asset != null )
			{
				currentWWW = file;

				break;
			}
		}

		if ( asset == null )
		{
			fcDebug.LogError( " Not Found File!!! : " + fileName, "None" );
			return null;
		}

		_mapFileList.Add( upperFilename, currentWWW );
		
		return asset;
	}

	/// <summary>
	/// Always drops the pending preload queue. With bClear, the preload cache is replaced by the
	/// assets gathered during the battle level, and the battle map is emptied.
	/// </summary>
	public void PreloadListClear( bool bClear )
	{
		fcDebug.Log( "========= PreloadListClear - " + Application.loadedLevel.ToString(), "None" );

		_mapPreloadString.Clear();
		_queuePreloadName.Clear();

		if ( bClear == true )
		{
			_mapPreloadObject.Clear();

			foreach( KeyValuePair< string, UnityEngine.Object > kvp in _mapPreloadBattle )
			{
				_mapPreloadObject.Add( kvp.Key, kvp.Value );
			}

			_mapPreloadBattle.Clear();
		}
	}

	/// <summary>
	/// A null type is ignored. Names are upper-cased, so a name already queued in any letter case
	/// is skipped.
	/// </summary>
	public void AddPreloadObject( string strName, System.Type eType )
	{
		if ( eType == null )
		{
			return;
		}

		strName = strName.ToUpper();
		
		if ( _mapPreloadString.ContainsKey( strName ) == true )
		{
			return;
		}

		_mapPreloadString.Add( strName, eType );
		_queuePreloadName.Enqueue( strName );
	}

	/// <summary>
	/// Walks strName and reads eType at the same index. Entries with a null type or an
	/// already-queued name are skipped.
	/// </summary>
	public void AddPreloadObject( string[] strName, System.Type[] eType )
	{
		if ( eType == null || eType.Length == 0 )
		{
			return;
		}

		int iCount = strName.Length;
		for ( int i = 0; i < iCount; ++i )
		{
			if ( eType[ i ] != null )
			{
				string strCurrentName = strName[ i ].ToUpper();

				if ( _mapPreloadString.ContainsKey( strCurrentName ) == true )
				{
					continue;
				}

				_mapPreloadString.Add( strCurrentName, eType[i] );
				_queuePreloadName.Enqueue( strCurrentName );
			}
		}
	}

	/// <summary>
	/// Handles one queued name per call and returns true only once the queue is empty. A name that
	/// is already cached or fails to load is simply dropped.
	/// </summary>
	public bool UpdatePreloading()
	{
		if ( _queuePreloadName.Count == 0 )
		{
			return true;
		}

		string strName = _queuePreloadName.Dequeue();

		if ( _mapPreloadString.ContainsKey( strName ) == false )
		{
			return false;
		}

		string upperName = strName.ToUpper();
		if ( _mapPreloadObject.ContainsKey( upperName ) == true )
		{
			fcDebug.Log( "get === UpdatePreloading - " + upperName, "None" );

			return false;
		}

		System.Type eType = _mapPreloadString[ strName ];
		UnityEngine.Object asset = _Load( strName, eType );

		if ( asset != null )
		{
			fcDebug.Log( "add === UpdatePreloading - " + upperName, "None" );

			_mapPreloadObject.Add( upperName, asset );
		}

		return false;
	}

	/// <summary>
	/// The number of names still waiting, for progress display.
	/// </summary>
	public int PreloadListCount()
	{
		return _queuePreloadName.Count;
	}

	/// <summary>
	/// Checks the maps first, then scans the bundles. A match found by the scan is not recorded, so
	/// a later Load scans again.
	/// </summary>
	public bool IsExist( string strFileName )
	{
		string upperFilename = strFileName.ToUpper();

		if ( _mapResources.ContainsKey( upperFilename ) == true )
		{
			return true;
		}
		
		if ( _mapPreloadObject.ContainsKey( upperFilename ) == true )
		{
			return true;
		}
		
		if ( _mapFileList.ContainsKey( upperFilename ) == true )
		{
			return true;
		}
		
		// 에셋번들에 포함된 파일 중 이름 매칭 체크
		Object asset = null;
		
		foreach( WWW www in _listAssetBundles )
		{
			asset = www.assetBundle.LoadAsset( upperFilename );
			if ( asset != null )
			{
				break;
			}
		}
		
		return asset != null;
	}
}
