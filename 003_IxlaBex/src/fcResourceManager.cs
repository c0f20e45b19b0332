/*
 * Manages patch-time resource loading: Init picks the patch server base URL, creates the
 * asset-bundle resource backend and loads the patch message table. SetVersionInfo then parses a
 * key=value version file and queues downloads or local reloads of game data, text and notice
 * files. UpdateDownload is polled to fetch that queue one request at a time, keeping each result
 * in maps keyed by upper-cased file name. GetDownBytes, GetDownText, LoadText and LoadBytes read
 * from those maps before falling back to the backend. UpdateVersionInfo finally writes the fetched
 * files to persistent storage and records their versions in fcGameConfig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class fcResourceManager : fcSingleton< fcResourceManager >
{
	public static string WEB_URL	= string.Empty;
	public static string PATCH_URL	= string.Empty;	


	public const string RES_NAME_SHADOW		= "Shadow.prefab";

	//Resource
	private fcResource		_Resource							= null;
	private float			_fLoadingProgress					= 0.0f;
	public float p_fLoadingProgress
	{
		get { return _fLoadingProgress; }
		set { _fLoadingProgress = value; }
	}

	private WWW						_Down						= null;
	private Queue< KeyValuePair< string, bool> >	_queueDownload				= new Queue< KeyValuePair< string, bool> >();
	private bool					_bDownBase64				= false;
	private Dictionary< string, WWW >	_mapDownfiles			= new Dictionary< string, WWW >();
	private Dictionary< string, byte[] >_mapDownBase64files		= new Dictionary< string, byte[] >();
	private bool					_bIsLoading					= false;
	public bool p_bIsLoading
	{
		get { return _bIsLoading; }
		set { _bIsLoading = value; }
	}

	private int						_iTotalCount				= 0;
	private int						_iIncreaseCount				= 0;
	private bool					_bQuit						= false;
	public bool p_bQuit
	{
		get { return _bQuit; }
		set { _bQuit = value; }
	}
	private string					_strNotice					= string.Empty;
	public string p_strNotice
	{
		get { return _strNotice; }
		set { _strNotice = value; }
	}

	private string					_localPath					= string.Empty;
	private string					_fromFilelocalPath			= string.Empty;
	public  string p_fromFilelocalPath
	{
		get { return _fromFilelocalPath; }
	}
	private string					_strError					= string.Empty;
	public string p_strError
	{
		get { return _strError; }
		set { _strError = value; }
	}
	private bool					_bIsUpdateClient			= false;
	public bool p_bIsUpdateClient
	{
		get { return _bIsUpdateClient; }
	}
	private string					_BundleVersion				= string.Empty;
	public string p_BundleVersion
	{
		get { return _BundleVersion; }
		set { _BundleVersion = value; }
	}
	public string p_strResNumber
	{
		get
		{
			// The third dot-separated part of the bundle version, e.g. "1.4.27" gives "27"; fewer
			// than three parts logs an error and yields an empty string.
			string[] strNumber = _BundleVersion.Split( '.' );
			if( strNumber.Length < 3 )
			{
				Debug.LogError( "Failed Version Count" );
				return string.Empty;
			}

			return strNumber[2];
		}
	}

	private string					_strTestIP					= string.Empty;
	public string p_strTestIP{ get { return _strTestIP; } }

	private List< fcServerIP_Info >	_listServerInfo				= new List< fcServerIP_Info >();
	public List< fcServerIP_Info > p_listServerInfo
	{
		get { return _listServerInfo; }
	}

	private string					_strAppStoreLink				= string.Empty;
	public string p_strAppStoreLink
	{
		get { return _strAppStoreLink; }
	}

	private bool					_bIsAssetBundle				= false;
	public bool p_bIsAssetBundle
	{
		get { return _bIsAssetBundle; }
	}

	private bool					_bCleanCache				= false;
	public bool p_bCleanCache
	{
		get { return _bCleanCache; }
		set { _bCleanCache = value; }
	}

	struct SAVE_INFO
	{
		public string	strKey;
		public string	strFileName;
		public int		iVersion;
	}
	private List< SAVE_INFO >		_listFileSaveInfo			= new List< SAVE_INFO >();
	private Dictionary< int, string>	_TextList				= new Dictionary< int, string >();
	private string					_strInvitationFilter		= string.Empty;
	public string p_strInvitationFilter
	{
		get { return _strInvitationFilter; }
	}

	private List< fcCustomerCenter_Info >	_listCustomerCenter			= new List<fcCustomerCenter_Info>();
	public List< fcCustomerCenter_Info > p_listCustomerCenter
	{
		get { return _listCustomerCenter; }
	}

	private bool					_bReviewMode				= false;
	public bool p_bReviewMode
	{
		get { return _bReviewMode; }
	}

	private string					_strEventURL				= string.Empty;
	public string 					p_strEventURL
	{
		get { return _strEventURL; }
	}

	private string					_strFaqURL					= string.Empty;
	public string 					p_strFaqURL
	{
		get { return _strFaqURL; }
	}

	private string					_strAdvertisement			= string.Empty;
	public string p_strAdvertisement
	{
		get { return _strAdvertisement; }
	}

	/// <summary>
	/// Init may replace this with a query string, and the notice name can be replaced by
	/// SetVersionInfo; UpdateVersionInfo reads the notice under whichever name is current.
	/// </summary>
	private string					_strVerText					= "ver.txt";
	public string					p_strVerText
	{
		get { return _strVerText; }
	}

	private string					_strNoticeName				= "notice.txt";
	public string					p_strNoticeName
	{
		get { return _strNoticeName; }
	}

	private string					_strADRewardLevel			= string.Empty;
	public string 					p_strADRewardLevel
	{
		get { return _strADRewardLevel; }
	}

	private string					_strExitAdURL				= string.Empty;
	public string					p_strExitAdURL
	{
		get { return _strExitAdURL; }
	}

	public string					_strMarketID				= string.Empty;
	public string					p_strMarketID
	{
		get { return _strMarketID; }
	}

	public string					_strSdkName					= string.Empty;

	/// <summary>
	/// For the LORDATO service type, _strMarketID must be set before this call because it is copied
	/// into the version query at that point. The backend and both local path prefixes are created
	/// only on the first call. A failure to parse the patch text table returns false even when the
	/// backend Init succeeded.
	/// </summary>
	public bool Init()
	{
		switch( fcGameServiceInfo.SERVICE_TYPE )
		{
		case fcE_SERVICE_TYPE.KAKAO:
			WEB_URL			= "http://patchweb-kr.example:8080/";
			break;

		case fcE_SERVICE_TYPE.VALREVO:
			WEB_URL			= "http://patchweb-jp.example/hellohero/";
			break;
		
		case fcE_SERVICE_TYPE.SELTENOR:
			WEB_URL			= "http://203.0.113.62:8080/";
			break;

		case fcE_SERVICE_TYPE.LORDATO:
			WEB_URL			= "http://patchweb-cn.example/";
			_strVerText 	= "ver.php?market_id=" + _strMarketID;
			// Hour, minute, second and millisecond are appended without separators, so that the
			// URL changes from call to call; for example, 9:05:03.042 gives "&t=95342".
			var strBuilder = new System.Text.StringBuilder();
			strBuilder.Append(System.DateTime.Now.Hour.ToString());
			strBuilder.Append(System.DateTime.Now.Minute.ToString());
			strBuilder.Append(System.DateTime.Now.Second.ToString());
			strBuilder.Append(System.DateTime.Now.Millisecond.ToString());
			_strVerText = _strVerText + "&t=" + strBuilder;
			break;

		case fcE_SERVICE_TYPE.GLOBAL:
			WEB_URL = "https://hh-gp-patch.example:5444/"; 
			break;
		}

		fcDebug.Log( "[fcReousrceManager] WebURL " + WEB_URL );


		if( _Resource == null )
		{
			_localPath					= "file://" + Application.persistentDataPath + "/";
			_fromFilelocalPath			= Application.persistentDataPath + "/";
			_Resource					= new fcResourceAssetBundle();

			// Always true here, since the backend is created as fcResourceAssetBundle just above.
			_bIsAssetBundle				= (_Resource.GetType() == typeof( fcResourceAssetBundle ) );
		}

		bool bResult					= _Resource.Init();

		//Text List
		string strDownText				= fcSingleton<fcResourceManager>.Instance.LoadText( "PatchText_" + fcGameServiceInfo.LANGUAGE_TYPE.ToString() + ".txt" );
		fcDataLoader kLoader			= new fcDataLoader();
		string		strOutput			= string.Empty;
		if( kLoader.LoadText_String( strDownText, ref _TextList, "PatchText_" + fcGameServiceInfo.LANGUAGE_TYPE.ToString() + ".txt", ref strOutput ) == false )
		{
			fcDebug.Log( "Error - " + strOutput );
			return false;
		}


		return bResult;
	}

	public bool InitResPath()
	{
		if( _Resource == null )
		{
			return false;
		}
		else
		{
			return _Resource.InitResPath();
		}
	}

	public string	GetText( string strKey )
	{
		string strValue		= string.Empty;
		// Entries are looked up by strKey.GetHashCode(), so they are found only if the loader
		// stored them under the same hash; a missing key logs an error and returns an empty
		// string.
		if( _TextList.TryGetValue( strKey.GetHashCode(), out strValue ) == true )
		{
			return strValue;
		}
		else
		{
			fcDebug.LogError( "Not Found Patch Message! : " + strKey );
			return string.Empty;
		}
	}

	public bool StartResourceLoad()
	{
		return _Resource.StartResourceLoad();
	}

	public Object Load( string fileName, System.Type type )
	{
		return _Resource.Load( fileName, type );
	}

	public byte[] LoadBytes( string fileName )
	{
		// Downloaded data is checked first; for files queued with bBase64, this returns the stored
		// encoded bytes and not the decoded text.
		byte[] bytes = GetDownBytes( fileName );
		if( bytes != null )
		{
			Debug.Log( "====== Load Bytes - " + fileName + " ==========" );
			return bytes;
		}

		TextAsset t	= _Resource.Load( fileName, typeof( TextAsset ) ) as TextAsset;
		if( t == null )
		{
			return null;
		}

		return t.bytes;
	}

	public string LoadText( string fileName )
	{
		string strText = GetDownText( fileName );
		if( strText.Length > 0 )
		{
			Debug.Log( "====== Load Text - " + fileName + " ==========" );

			// Removes a leading byte-order mark character (U+FEFF) so that it does not become part
			// of the text.
			if( strText[0] == 65279 )
			{
				strText = strText.Substring( 1, strText.Length - 1 );
			}

			return strText;
		}

		TextAsset t	= _Resource.Load( fileName, typeof( TextAsset ) ) as TextAsset;
		if( t == null )
		{
			return string.Empty;
		}

		return t.text;
	}

	public GameObject	LoadPrefab( string fileName )
	{
		// Drops any directory and extension before adding ".prefab", so "Units/Hero.asset" is
		// looked up as "Hero.prefab".
		fileName	= Path.GetFileNameWithoutExtension( fileName );
		fileName	+= ".prefab";

		return _Resource.Load( fileName, typeof( GameObject ) ) as GameObject;
	}

	public void	AddDownload( string strDownFileName, bool bBase64=false )
	{
		_queueDownload.Enqueue( new KeyValuePair< string, bool >( WEB_URL + strDownFileName, bBase64 ) );
	}


	public void	AddFileload( string strFileName, bool bBase64=false )
	{
		_queueDownload.Enqueue( new KeyValuePair< string, bool >( _localPath + strFileName, bBase64 ) );
	}

	/// <summary>
	/// Meant to be polled, for example once per frame, until it returns true. Only one request is
	/// in flight at a time. SetVersionInfo must run first so that _iTotalCount matches the queue
	/// size; downloads queued after that point are not counted in the progress.
	/// </summary>
	public bool UpdateDownload()
	{
		if( _Down != null )
		{
			// Progress counts finished files plus the fraction of the current one; with 4 files, 1
			// done and the current one half done, it is (1 + 0.5) / 4 = 0.375.
			_fLoadingProgress	= (_iIncreaseCount + _Down.progress) / _iTotalCount;

			if( _Down.isDone == false )
			{
				return false;
			}

			if( _Down.error == null )
			{
				// Results are keyed by the bare file name in upper case, so a "beta/" prefix is
				// dropped and lookups ignore case; a second fetch of the same file name makes Add
				// throw.
				string fileName	= Path.GetFileName( _Down.url );
				string hash		= fileName.ToUpper();

				_mapDownfiles.Add( hash, _Down );
				if( _bDownBase64 == true )
				{
					byte[] bytes		= _Down.bytes;
					// Only responses from the remote base URL are passed through EncodeTripleDES.
					// Local reloads are stored as they are, because the copies written by
					// UpdateVersionInfo already hold the encoded form, and GetDownText decodes
					// both the same way.
					if( _Down.url.Contains( WEB_URL ) )
					{
						string strOrigin	= fcGameConfig.EncodeTripleDES( Encoding.Unicode.GetString( bytes ), Encoding.Unicode );
						bytes				= Encoding.Unicode.GetBytes( strOrigin );
					}

					_mapDownBase64files.Add( hash, bytes );
				}
			}
			else
			{
				fcDebug.LogError( _Down.error );
				// A failed request still advances the count below, so the queue moves on; the file
				// simply stays absent from both maps.
				_strError	= fcSingleton<fcResourceManager>.Instance.GetText( "Net_Error_2" );
			}

			++_iIncreaseCount;
			_fLoadingProgress	= (float)_iIncreaseCount / (float)_iTotalCount;
			_Down				= null;
			_bDownBase64		= false;
		}

		// Starting the next request returns false, so the caller polls again; true is returned
		// only when nothing is in flight and the queue is empty.
		if( _Down == null && _queueDownload.Count > 0 )
		{
			KeyValuePair< string, bool > pair	= _queueDownload.Dequeue();
			_Down								= new WWW( pair.Key );
			_bDownBase64						= pair.Value;
			return false;
		}

		_fLoadingProgress	= 1.0f;
		_Down				= null;

		return true;
	}

	public byte[] GetDownBytes( string strFileName )
	{
		string hash = strFileName.ToUpper();
		if( _mapDownBase64files.ContainsKey( hash ) == true )
		{
			return _mapDownBase64files[ hash ];
		}

		WWW www = GetDownAssetBundle( strFileName );
		if( www == null )
		{
			return null;
		}

		return www.bytes;
	}

	//Encoding
	private Encoding _GetType( byte[] btData )
	{
		Encoding myEncoding = System.Text.Encoding.Default;

		if( _IsUTF8Bytes( btData ) || (btData[0] == 0xef && btData[1] == 0xbb && btData[2] == 0xbf) )
		{
			myEncoding = System.Text.Encoding.UTF8;
		}
		else if( btData[0] == 0xfe && btData[1] == 0xff && btData[2] == 0 )
		{
			myEncoding = System.Text.Encoding.BigEndianUnicode;
		}
		else if( btData[0] == 0xff && btData[1] == 0xfe )
		{
			myEncoding = System.Text.Encoding.Unicode;
		}

		return myEncoding;
	}
	/// <summary>
	/// The number of leading 1 bits in a lead byte gives the sequence length. For example, 0xE3
	/// (11100011) gives num = 3, and each of the next two bytes must match 10xxxxxx, decrementing
	/// num back to 1. A lone continuation byte leaves num at 1 and returns false. A sequence cut
	/// off at the end of the array throws instead of returning false.
	/// </summary>
	private bool _IsUTF8Bytes( byte[] btData )
	{
		int num = 1;
		for( int i = 0; i < btData.Length; ++i )
		{
			byte btOne = btData[i];
			if( num == 1 )
			{
				if( btOne >= 0x80 )
				{
					while( ((btOne = (byte)(btOne << 1)) & 0x80) != 0 )
					{
						++num;
					}
					if( num == 1 || num > 6 )
					{
						return false;
					}
				}
			}
			else
			{
				if( (btOne & 0xC0) != 0x80 )
				{
					return false;
				}
				--num;
			}
		}

		if( num > 1 ) throw new System.Exception( "Error byte format" );

		return true;
	}

	public string GetDownText( string strFileName )
	{
		byte[] bytes	= null;
		string hash		= strFileName.ToUpper();
		if( _mapDownBase64files.ContainsKey( hash ) == true )
		{
			bytes					= _mapDownBase64files[ hash ];
			// Files queued with bBase64 are held in encoded form and are decoded here on every
			// read.
			string strOrigin		= fcGameConfig.DecodeTripleDES( Encoding.Unicode.GetString( bytes ), Encoding.Unicode );
			bytes					= Encoding.Unicode.GetBytes( strOrigin );
		}

		if( bytes == null )
		{
			WWW www	= GetDownAssetBundle( strFileName );
			if( www == null )
			{
				return string.Empty;
			}

			bytes = www.bytes;
		}

		// Byte-order marks are not stripped here; LoadText removes a leading U+FEFF after
		// decoding.
		Encoding encoding		= _GetType( bytes );
		return encoding.GetString( bytes );
	}

	private WWW		GetDownAssetBundle( string strFileName )
	{
		string hash = strFileName.ToUpper();
		if( _mapDownfiles.ContainsKey( hash ) == false )
		{
			return null;
		}

		return _mapDownfiles[ hash ];
	}

	public Texture2D GetDownTexture2D( string strFileName )
	{
		WWW www = GetDownAssetBundle( strFileName );
		if( www == null )
		{
			return null;
		}

		return www.texture;
	}

	/// <summary>
	/// Parses a key=value version file. Carriage returns are removed, empty lines and lines
	/// starting with ';' are skipped, keys are lower-cased, and a value is everything after the
	/// first '=', so "cdn=a=b" gives "a=b". p_BundleVersion should be set beforehand because
	/// _Info_Version compares against it. A duplicate key makes Add throw.
	/// </summary>
	public void SetVersionInfo( string strInfo )
	{
		strInfo										= strInfo.Replace( "\r", string.Empty );

		if( strInfo.Length > 0 && strInfo[0] == 65279 )
		{
			strInfo									= strInfo.Substring( 1, strInfo.Length-1 );
		}

		Dictionary< string, string >	mapVersionInfo	= new Dictionary< string, string >();
		string[] strSplit								= strInfo.Split( '\n' );
		for( int i = 0; i < strSplit.Length; ++i )
		{
			if( strSplit[i].Length == 0 )
			{
				continue;
			}

			if( strSplit[i][0] == ';' )
			{
				continue;
			}

			string	strValue							= strSplit[i];
			int	pos									= strValue.IndexOf( '=' );
			if( pos == -1 )
			{
				continue;
			}

			// A line whose '=' is its last character has no value and is skipped.
			if( (pos + 1) >= strValue.Length )
			{
				continue;
			}

			string strKey							= strValue.Substring( 0, pos );
			string strVal							= strValue.Substring( pos + 1, strValue.Length - (pos+1) );

			string strLowerKey						= strKey.ToLower();

			mapVersionInfo.Add( strLowerKey, strVal );
		}

		string strQuitPath							= _fromFilelocalPath  + "hh.txt";
		// The quit flag is applied only in non-debug builds and only when there is no hh.txt in
		// the persistent data path; a non-integer value makes int.Parse throw.
		if( File.Exists( strQuitPath ) == false && !Debug.isDebugBuild)
		{
			if( mapVersionInfo.ContainsKey( "quit" ) == true )
			{
				_bQuit								= int.Parse( mapVersionInfo[ "quit" ] ) == 1;
			}
		}

		_Info_CDN_Url( mapVersionInfo );

		// _Info_Version must run before _Info_LoadGameData and _Info_Server, because it can set
		// _bQuit, which makes those return without queuing anything.
		_Info_Version( mapVersionInfo );
		_Info_MarketLink( mapVersionInfo );
		_Info_Advertisement_Image( mapVersionInfo );
		_Info_LoadGameData( mapVersionInfo );
		_Info_EventURL( mapVersionInfo );
		_Info_Server( mapVersionInfo );
		_Info_GameText( mapVersionInfo );
		_Info_InvitationFilter( mapVersionInfo );
		_Info_Notice( mapVersionInfo );
		_Info_CustomerCenter( mapVersionInfo );

		_Info_FAQ_URL( mapVersionInfo );
		_Info_AD_Reward_Level( mapVersionInfo );
		_Info_AD_ExitUrl( mapVersionInfo );

		_fLoadingProgress							= 0.0f;
		_iIncreaseCount								= 0;
		// Progress is reset against the number of downloads queued by the handlers above.
		_iTotalCount								= _queueDownload.Count;

		Debug.Log( "[ver Setup]" );
	}

	/// <summary>
	/// Call this after UpdateDownload finishes. Each recorded file is written to the persistent
	/// data path in the form held in the download maps, and its version is stored under its key,
	/// even when no bytes were fetched. The config is saved once. The return value tells whether a
	/// non-empty notice was downloaded.
	/// </summary>
	public bool UpdateVersionInfo()
	{
		foreach( var iter in _listFileSaveInfo )
		{
			byte[] bytes = GetDownBytes( iter.strFileName );
			if( bytes != null )
			{
				File.WriteAllBytes( _fromFilelocalPath + iter.strFileName, bytes );
			}
			fcGameConfig.Set( iter.strKey, iter.iVersion );
		}

		if( _listFileSaveInfo.Count > 0 )
		{
			fcGameConfig.Save();
			_listFileSaveInfo.Clear();
		}

		_strNotice						= GetDownText( _strNoticeName);
		return _strNotice.Length > 0;
	}

	public void	PreloadListClear( bool bClear )
	{
		if( _Resource != null )
		{
			_Resource.PreloadListClear( bClear );
		}
	}

	public void	AddPreloadObject( string strName, System.Type eType )
	{
		if( _Resource != null )
		{
			_Resource.AddPreloadObject( strName, eType );
		}
	}

	public void	AddPreloadObject( string[] strName, System.Type[] eType )
	{
		if( _Resource != null )
		{
			_Resource.AddPreloadObject( strName, eType );
		}
	}

	public bool	UpdatePreloading()
	{
		if( _Resource != null )
		{
			return _Resource.UpdatePreloading();
		}

		return true;
	}

	public int		PreloadListCount()
	{
		if( _Resource != null )
		{
			return _Resource.PreloadListCount();
		}

		return 0;
	}

	/// <summary>
	/// Removes the stored data version and the local data file, so that the next _Info_LoadGameData
	/// always queues a fresh download.
	/// </summary>
	public void		DeleteDataInfo()
	{
		fcGameConfig.Delete( "data" );

		string strPath = _fromFilelocalPath + fcDataManager.GetDataFileName();
		if( File.Exists( strPath ) == true )
		{
			File.Delete( strPath );
		}
	}

	public bool IsExist( string strFileName)
	{
		if( _Resource == null )
		{
			return false;
		} 
		else
		{
			return _Resource.IsExist( strFileName );
		}
	}

	/// <summary>
	/// Compares the major and minor numbers of "ver" with the bundle version. A bundle major higher
	/// than the server's means no update. A server major of 2 against a bundle major of 1 sets the
	/// Please_Update error and quits. With equal majors, server 1.5 against bundle 1.4 only sets
	/// _bIsUpdateClient. Non-numeric parts make int.Parse throw.
	/// </summary>
	private void	_Info_Version( Dictionary< string, string > mapVersionInfo )
	{
		if( _bQuit == true ) return;

		string strBuildInfo = string.Empty;
		strBuildInfo = "ver";
		if( mapVersionInfo.ContainsKey( strBuildInfo ) == false ) return;

		string	strVersion = mapVersionInfo[ strBuildInfo ];
		string[] strVersionSplit = strVersion.Split( '.' );
		if( strVersionSplit.Length < 2 ) return;

		int iVersionInfo1		= 0;
		int iVersionInfo2		= 0;
		iVersionInfo1			= int.Parse( strVersionSplit[0] );
		iVersionInfo2			= int.Parse( strVersionSplit[1] );

		string strBundleVersion	= _BundleVersion;
		string[] strBundleSplit = strBundleVersion.Split( '.' );
		if( strBundleSplit.Length < 2 ) return;

		int iBundleVersionInfo1	= 0;
		int iBundleVersionInfo2	= 0;
		iBundleVersionInfo1		= int.Parse( strBundleSplit[0] );
		iBundleVersionInfo2		= int.Parse( strBundleSplit[1] );

		bool bUpdate			= true;

		if( iBundleVersionInfo1 > iVersionInfo1 )
		{
			bUpdate				= false;
		}

		if( bUpdate == true )
		{
			if( iVersionInfo1 > iBundleVersionInfo1 )
			{
				p_strError			= fcSingleton<fcResourceManager>.Instance.GetText( "Please_Update" );
				_bQuit				= true;
				_bIsUpdateClient	= true;
				return;
			}

			_bIsUpdateClient		= iVersionInfo2 > iBundleVersionInfo2;
		}
	}
		
	private void	_Info_LoadGameData( Dictionary< string, string > mapVersionInfo )
	{
		if( _bQuit == true ) return;

		// With a test IP set, the data file is always fetched from the beta folder and version
		// checks are skipped.
		if( _strTestIP.Length > 0 )
		{
			AddDownload( "beta/" + fcDataManager.GetDataFileName() );
			return;
		}

		string				strGameData		= "data";
		if( mapVersionInfo.ContainsKey( strGameData ) == false )
		{
			return;
		}

		int					iGameData		= int.Parse( mapVersionInfo[ strGameData ] );
		if( iGameData == 0 ) return;

		int					iGameConfigData	= -1;
		// The default of -1 stays when no version was saved, so any positive version then counts
		// as changed.
		fcGameConfig.Get( strGameData, ref iGameConfigData );

		string				strDataPath		= _fromFilelocalPath + fcDataManager.GetDataFileName();
		// A changed version or a missing local file queues a download and records the version for
		// UpdateVersionInfo to save; otherwise the local copy is reloaded through the same queue.
		if( iGameData != iGameConfigData || File.Exists( strDataPath ) == false )
		{
			SAVE_INFO	info;
			info.strKey			= strGameData;
			info.strFileName	= fcDataManager.GetDataFileName();
			info.iVersion		= iGameData;

			_listFileSaveInfo.Add( info );
			AddDownload( fcDataManager.GetDataFileName() );
		}
		else
		{
			AddFileload( fcDataManager.GetDataFileName() );
		}
	}

	private void	_Info_Server( Dictionary< string, string > mapVersionInfo )
	{
		if( _bQuit == true ) return;

		if( _strTestIP.Length > 0 )
		{
			_listServerInfo.Add( new fcServerIP_Info( "Dev", _strTestIP, 10000, string.Empty ) );
			return;
		}

		List< string >	strServerImf	= new List< string >();

		// Reads server1, server2, … until the first missing number, so a gap stops the scan. Each
		// value is split on commas: fewer than three fields skips the entry, and the fourth field
		// is the port. For example, "a,b,k,9000" gives port 9000, and a missing or non-numeric
		// fourth field gives 10000.
		int i = 1;
		while( true )
		{
			string	strServerKey		= "server" + i.ToString();

			if( mapVersionInfo.ContainsKey( strServerKey ) == false )
			{
				break;
			}

			strServerImf.Add( mapVersionInfo[ strServerKey ] );
			++i;
		}

		if( strServerImf.Count == 0 )
		{
			_bQuit = true;
			p_strError = fcSingleton<fcResourceManager>.Instance.GetText( "Error_ServerInfo" );
			return;
		}

		foreach( string strValue in strServerImf )
		{
			string[] strSplit	= strValue.Split( ',' );
			if( strSplit.Length < 3 ) continue;

			string	strIP		= strSplit[0];
			string	strPath		= strSplit[1];
			int		iPort		= 10000;
			string	strSeverKey	= strSplit[2];

			if( strSplit.Length > 3 )
			{
				try
				{
					iPort				= System.Convert.ToInt32( strSplit[3] );
				}
				catch
				{
					iPort				= 10000;
				}
			}

			_listServerInfo.Add( new fcServerIP_Info( strIP, strPath, iPort, strSeverKey ) );
		}

		// Quits with the server error when every listed entry was skipped for having too few
		// fields.
		if( _listServerInfo.Count == 0 )
		{
			_bQuit = true;
			p_strError = fcSingleton<fcResourceManager>.Instance.GetText( "Error_ServerInfo" );
			return;
		}
	}

	private void	_Info_MarketLink( Dictionary< string, string > mapVersionInfo )
	{
		string strBuildInfo	= string.Empty;
		strBuildInfo		= "androidlink";
		if( mapVersionInfo.ContainsKey( strBuildInfo ) == false )
		{
			return;
		}

		_strAppStoreLink	= mapVersionInfo[ strBuildInfo ];		
	}

	private void		_Info_GameText( Dictionary< string, string > mapVersionInfo )
	{
		string[] strText = fcSingleton<fcGameText>.Instance.p_strPathNames;
		if( _strTestIP.Length > 0 )
		{
			foreach( string strName in strText )
			{
				AddDownload( "beta/" + strName );
			}
			return;
		}

		string			strTextVersion	= "text_ver";
		if( mapVersionInfo.ContainsKey( strTextVersion ) == false )
		{
			return;
		}

		int				iTextVersion	= int.Parse( mapVersionInfo[ strTextVersion ] );
		if( iTextVersion == 0 ) return;

		// The text version is stored per language, so switching language compares against that
		// language's saved version.
		string			strKey			= strTextVersion + "_" + fcGameServiceInfo.LANGUAGE_TYPE.ToString();
		int				iSaveVersion	= -1;
		fcGameConfig.Get( strKey, ref iSaveVersion );

		// The text files are handled as one set: if any one is missing locally, or the version
		// changed, all of them are downloaded; otherwise all are reloaded from local copies.
		bool			bAddDown		= false;
		foreach( string strName in strText )
		{
			bAddDown					= !File.Exists( _fromFilelocalPath + strName );
			if( bAddDown == true )
			{
				break;
			}
		}

		//Down
		if( bAddDown == false )
		{
			// A "text_ver" of 0 returned earlier, so only non-zero versions reach this comparison.
			bAddDown					= !( (int)iTextVersion == iSaveVersion );
		}

		foreach( string strName in strText )
		{
			if( bAddDown == true )
			{
				SAVE_INFO info;
				info.strKey				= strKey;
				info.strFileName		= strName;
				info.iVersion			= iTextVersion;

				_listFileSaveInfo.Add( info );
				AddDownload( strName, true );
			}
			else
			{
				AddFileload( strName, true );
			}
		}
	}

	private void		_Info_CDN_Url( Dictionary< string, string > mapVersionInfo )
	{
		string		strCdn = "cdn";
		if( mapVersionInfo.ContainsKey( strCdn ) == false )
		{
			return;
		}

		PATCH_URL	= mapVersionInfo[ strCdn ];
	}

	private void		_Info_InvitationFilter( Dictionary< string, string > mapVersionInfo )
	{
		string	strInvitationFilter = "invitationfilter";
		if( mapVersionInfo.ContainsKey( strInvitationFilter ) == false )
		{
			return;
		}

		_strInvitationFilter			= mapVersionInfo[ strInvitationFilter ];

		if( _strInvitationFilter.Length > 0 )
		{
			AddDownload( _strInvitationFilter );
		}
	}

	private void		_Info_Notice( Dictionary< string, string > mapVersionInfo )
	{
		if( _strTestIP.Length > 0 ) return;

		if( _bReviewMode == true )
		{
			return;
		}

		string			strNotice		= "notice";
		if( mapVersionInfo.ContainsKey( strNotice ) == false )
		{
			return;
		}

		string			strNoticeFile	= mapVersionInfo[ strNotice ];
		// A value of "1" queues the default notice.txt; any other non-empty value is taken as the
		// file name, and _strNoticeName is updated so that UpdateVersionInfo reads the same file.
		if( strNoticeFile == "1" )
		{
			AddDownload( "notice.txt" );
		}
		else if( strNoticeFile.Length > 0 )
		{
			AddDownload( strNoticeFile );
			_strNoticeName				= strNoticeFile;
		}
	}		

	private void		_Info_CustomerCenter( Dictionary< string, string > mapVersionInfo )
	{
		if( _strTestIP.Length > 0 ) return;

		// Reads customercenter1, customercenter2, … in order. An entry without exactly two
		// comma-separated fields ends the scan, keeping the entries already added.
		int i = 1;
		while( true )
		{
			string			strCustomerCenter	= "customercenter" + i.ToString();
			if( mapVersionInfo.ContainsKey( strCustomerCenter ) == false )
			{
				break;
			}

			string			strInfo				= mapVersionInfo[ strCustomerCenter ];
			string[]		strSplit			= strInfo.Split( ',' );
			if( strSplit.Length != 2 )
			{
				return;
			}

			_listCustomerCenter.Add( new fcCustomerCenter_Info( strSplit[0], strSplit[1] ) );
			++i;
		}
	}

	private void	_Info_EventURL( Dictionary< string, string > mapVersionInfo )
	{
		if( _strTestIP.Length > 0 ) return;

		if( _bReviewMode == true ) return;

		string strBuildInfo = string.Empty;
		strBuildInfo		= "eventurl";
		// Only the last assignment counts, so "eventurl_android" is the key looked up.
		strBuildInfo		= "eventurl_android";

		if( mapVersionInfo.ContainsKey( strBuildInfo ) == false ) return;
		_strEventURL = mapVersionInfo[ strBuildInfo ];
	}

	private void	_Info_FAQ_URL( Dictionary< string, string > mapVersionInfo )
	{
		if( _strTestIP.Length > 0 ) return;

		if( _bReviewMode == true ) return;

		string _FAQ_URL		= string.Empty;
		_FAQ_URL			= "faqurl";
		_FAQ_URL			= "faqurl";

		if( mapVersionInfo.ContainsKey( _FAQ_URL ) == false ) return;
		_strFaqURL			= mapVersionInfo[ _FAQ_URL ];
	}

	private void	_Info_Advertisement_Image( Dictionary< string, string > mapVersionInfo )
	{
	}

	private void	_Info_AD_Reward_Level( Dictionary< string, string > mapVersionInfo )
	{

	}

	private void	_Info_AD_ExitUrl( Dictionary< string, string > mapVersionInfo )
	{
		string _EXIT_AD_URL = string.Empty;
		_EXIT_AD_URL		= "adexiturl";
		// Only the last assignment counts, so "adexiturl_android" is the key looked up.
		_EXIT_AD_URL		= "adexiturl_android";

		if( mapVersionInfo.ContainsKey( _EXIT_AD_URL ) == false )
		{
			return;
		}
		_strExitAdURL = mapVersionInfo[ _EXIT_AD_URL ];
		fcDebug.Log("_Info_AD_ExitUrl Success. (" + _strExitAdURL + ")");
	}
	/// <summary>
	/// True when lang.txt is present in the persistent data path.
	/// </summary>
	public bool	EnableSelectLanguage()
	{
		string strPath = _fromFilelocalPath  + "lang.txt";
		if( File.Exists( strPath ) == true )
		{
			return true;
		}

		return false;
	}


}
