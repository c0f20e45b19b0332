using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using UnityEngine;

public class fcResourceFilePath : fcResource
{

	private class fcPathInfo
	{
		public string m_strPath = "";
		public bool m_bServiceRes = false;

		public fcPathInfo(string strPath, bool bServiceRes)
		{
			this.m_strPath = strPath;
			m_bServiceRes = bServiceRes;
		}
	}

	public const string RESOURCE_LIST				    = "ResourceList.xml";
	public const string RESOURCE_ALL_LIST               = "ResourceListAll.xml";
	public const string RESOURCE_BACKGROUND_LIST		= "ResourceListBackground.xml";
	public const string RESOURCE_CHARACTER_LIST         = "ResourceListCharacter.xml";
	public const string RESOURCE_EFFECT_LIST            = "ResourceListEffect.xml";
    public const string RESOURCE_UI_LIST                = "ResourceListUI.xml";


    private float _fLoadingTime = 0.0f;
    private Dictionary< string, fcPathInfo > _mapFullPath = new Dictionary< string, fcPathInfo >( );
    private List< string > _listLoadXmlList = new List< string >( );
    private Dictionary< string, bool > _mapLoadedXmlList = new Dictionary< string, bool >( );

    public fcResourceFilePath( )
    {
		
    }

    public bool Init( )
    {
        _mapFullPath.Clear( );
        _mapLoadedXmlList.Clear( );
        
        _listLoadXmlList.Clear( );
        _listLoadXmlList.Add( "ResourceListAll" );
        _listLoadXmlList.Add( "ResourceListBackGround" );
        _listLoadXmlList.Add( "ResourceListCharacter" );
        _listLoadXmlList.Add( "ResourceListEffect" );
        _listLoadXmlList.Add( "ResourceListUI" );
        
        _LoadXml( );
#if UNITY_ANDROID && !UNITY_EDITOR
        using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))	// import unity 
		using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") ) 	// current activity
		{
			string packageName = jo.Call<string>("getPackageName");
			AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager"); 	// PackageManager
			AndroidJavaObject pi = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, 0); 
			
			fcResourceManager.Instance.p_BundleVersion = pi.Get<string>("versionName");
		}
#endif
        return true;
    }

    public bool InitResPath( )
    {
        return _LoadXmlAll( );
    }

    void _AddFiles( String dirPath, bool bServiceRes )
    {
        String[] Files = System.IO.Directory.GetFiles( dirPath );
        foreach( String file in Files )
        {
            FileAttributes attrFile = System.IO.File.GetAttributes( file );
            if( ( attrFile & FileAttributes.Hidden) == FileAttributes.Hidden )
            {
                continue;
            }

            string strExtension = System.IO.Path.GetExtension( file );
            if( string.Compare( strExtension, ".meta", StringComparison.OrdinalIgnoreCase ) == 0 )
            {
                continue;
            }

			string strFullName = file.Replace( '\\', '/' );
			strFullName = strFullName.Replace( "Resources/", string.Empty );

            string strName = System.IO.Path.GetFileName( file );
            string strKeyName = strName.ToUpper( );
            if (!_mapFullPath.ContainsKey(strKeyName))
            {
                _mapFullPath.Add(strKeyName, new fcPathInfo(strFullName, bServiceRes));
            }
            else
            {
                fcPathInfo temp = _mapFullPath[strKeyName];
                bool bError = true;
                if (bServiceRes == temp.m_bServiceRes)
                {
                    bError = true;
                }
                else if (true == bServiceRes)
                {
                    // 설정된 원본을 지우고 다시 넣는다.
                    bError = false;
                    _mapFullPath.Remove(strKeyName);
                    _mapFullPath.Add(strKeyName, new fcPathInfo(strFullName, bServiceRes));
                }
                else if (true == temp.m_bServiceRes)
                {
                    // 이미 설정된것을 그대로 그둔다.
                    bError = false;
                }

                if (true == bError)
                {
		            fcDebug.LogError( " Error !!!!!! ( Overlap file " + file + " )" );
                }
            }
        }
    }

    void _SubDirectorys( String dirPath )
    {
        string[] arrGameName = System.Enum.GetNames( typeof( fcE_SERVICE_TYPE ) );
        string[] arrLanguageName = System.Enum.GetNames( typeof( fcE_LANGUAGE_TYPE ) );
        String[] Directorys = System.IO.Directory.GetDirectories( dirPath );
        foreach( String directory in Directorys )
        {
            System.IO.DirectoryInfo  directoryInfo = new System.IO.DirectoryInfo( directory );

            // hide directory
            if( ( directoryInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden )
            {
                continue;
            }

            // 서비스
            bool bServiceRes = false;
            bool bAdd = true;
            for( int i = 0; i < arrGameName.Length; ++i )
            {
                if( string.Compare( arrGameName[ i ], fcGameServiceInfo.SERVICE_TYPE.ToString( ), StringComparison.OrdinalIgnoreCase ) == 0 )
                {
                    continue;
                }

                if( string.Compare( directoryInfo.Name, arrGameName[ i ] + "_include", StringComparison.OrdinalIgnoreCase ) == 0 )
                {
                    bAdd = false;
                    break;
                }

                if( string.Compare( directoryInfo.Name, arrGameName[ i ], StringComparison.OrdinalIgnoreCase ) == 0 )
                {
                    bAdd = false;
                    break;
                }
            }

            // 언어
            if( true == bAdd )
            {
                for( int i = 0; i < arrLanguageName.Length; ++i )
                {
                    if( string.Compare( arrLanguageName[ i ], fcGameServiceInfo.LANGUAGE_TYPE.ToString( ), StringComparison.OrdinalIgnoreCase ) == 0 )
                    {
                        continue;
                    }

                    if( string.Compare( directoryInfo.Name, arrLanguageName[ i ], StringComparison.OrdinalIgnoreCase ) == 0 )
                    {
                        bAdd = false;
                        break;
                    }
                }
            }

            if( true == bAdd )
            {
                // 서비스 디렉토리 인가.
                if( string.Compare( directoryInfo.Name, fcGameServiceInfo.SERVICE_TYPE.ToString( ), StringComparison.OrdinalIgnoreCase ) == 0
                    || string.Compare( directoryInfo.Name, fcGameServiceInfo.LANGUAGE_TYPE.ToString( ), StringComparison.OrdinalIgnoreCase ) == 0 )
                {
                    bServiceRes = true;
                }

                _AddFiles( directory, bServiceRes );
            }

            _SubDirectorys( directory );
        }	
    }

    bool _SaveXml( )
    {
        try
        {
            XmlDocument    xmlDoc = new XmlDocument();
            XmlElement xmlRoot = xmlDoc.CreateElement("Resources");
            xmlDoc.AppendChild(xmlRoot);

            XmlDocument    xmlDocAll = new XmlDocument();
            XmlElement xmlRootAll = xmlDocAll.CreateElement("Resources");
            xmlDocAll.AppendChild(xmlRootAll);

            XmlDocument xmlDocBackGround = new XmlDocument();
            XmlElement xmlRootBackGround = xmlDocBackGround.CreateElement("Resources");
            xmlDocBackGround.AppendChild(xmlRootBackGround);

            XmlDocument xmlDocCharacter = new XmlDocument();
            XmlElement xmlRootCharacter = xmlDocCharacter.CreateElement("Resources");
            xmlDocCharacter.AppendChild(xmlRootCharacter);

            XmlDocument xmlDocEffect = new XmlDocument();
            XmlElement xmlRootEffect = xmlDocEffect.CreateElement("Resources");
            xmlDocEffect.AppendChild(xmlRootEffect);

            XmlDocument xmlDocUI = new XmlDocument();
            XmlElement xmlRootUI = xmlDocUI.CreateElement("Resources");
            xmlDocUI.AppendChild(xmlRootUI);

            foreach ( KeyValuePair< string, fcPathInfo > pair in _mapFullPath )
            {
                bool bEffectFont = pair.Value.m_strPath.Contains("Font");
                // Font Resource는 ResourceList.xml에만 해당 한다.
                if ( pair.Value.m_strPath.Contains("Font") == true )
                {
                    XmlElement xmlResChildAll = xmlDoc.CreateElement("List");
                    xmlResChildAll.SetAttribute("Key", pair.Key);
                    xmlResChildAll.SetAttribute("Value", pair.Value.m_strPath);

                    xmlRoot.AppendChild(xmlResChildAll);
                }
                else if (pair.Value.m_strPath.Contains(("Background")) == true)
                {
                    XmlElement xmlResChildBackGround = xmlDocBackGround.CreateElement("List");
                    xmlResChildBackGround.SetAttribute("Key", pair.Key);
                    xmlResChildBackGround.SetAttribute("Value", pair.Value.m_strPath);

                    xmlRootBackGround.AppendChild(xmlResChildBackGround);
                }
                else if (pair.Value.m_strPath.Contains(("Character")) == true)
                {
                    XmlElement xmlResChildCharacter = xmlDocCharacter.CreateElement("List");
                    xmlResChildCharacter.SetAttribute("Key", pair.Key);
                    xmlResChildCharacter.SetAttribute("Value", pair.Value.m_strPath);

                    xmlRootCharacter.AppendChild(xmlResChildCharacter);
                }
                else if (pair.Value.m_strPath.Contains(("UI")) == true)
                {
                    XmlElement xmlResChildUI = xmlDocUI.CreateElement("List");
                    xmlResChildUI.SetAttribute("Key", pair.Key);
                    xmlResChildUI.SetAttribute("Value", pair.Value.m_strPath);

                    xmlRootUI.AppendChild(xmlResChildUI);
                }
                else if (pair.Value.m_strPath.Contains(("Effect")) == true)
                {
                    XmlElement xmlResChildEffect = xmlDocEffect.CreateElement("List");
                    xmlResChildEffect.SetAttribute("Key", pair.Key);
                    xmlResChildEffect.SetAttribute("Value", pair.Value.m_strPath);

                    xmlRootEffect.AppendChild(xmlResChildEffect);
                }
                else
                {
                    {
                        XmlElement xmlResChildAll = xmlDocAll.CreateElement("List");
                        xmlResChildAll.SetAttribute("Key", pair.Key);
                        xmlResChildAll.SetAttribute("Value", pair.Value.m_strPath);

                        xmlRootAll.AppendChild(xmlResChildAll);
                    }
                 }
           }

            xmlDoc.Save( "Assets/Resources/ResourceList.xml" );
            xmlDocAll.Save("Assets/Resources/ResourceListAll.xml");
            xmlDocBackGround.Save("Assets/Resources/ResourceListBackground.xml");
            xmlDocCharacter.Save("Assets/Resources/ResourceListCharacter.xml");
            xmlDocEffect.Save("Assets/Resources/ResourceListEffect.xml");

            xmlDocUI.Save("Assets/Resources/ResourceListUI.xml");

        }
        catch
        {
            return false;
        }

        return true;
    }

    bool _LoadXml( )
    {
        try
        {
            _mapFullPath.Clear( );

            TextAsset textAsset = Resources.Load( "ResourceList" ) as TextAsset;
            if( textAsset == null )
            {
                return false;
            }

            MemoryStream stream = new MemoryStream( textAsset.bytes );
            XmlDocument xmlDoc = new XmlDocument( );
            xmlDoc.XmlResolver = null;
            xmlDoc.Load( stream );

            XmlNode resultsNode = xmlDoc.FirstChild;
            XmlNodeList nlChilds = resultsNode.ChildNodes;
            for( int i = 0; i < nlChilds.Count; ++i )
            {
                XmlElement xmlResult = ( XmlElement )nlChilds[ i ];
                string strKey = xmlResult.GetAttribute( "Key" );
                string strValue = xmlResult.GetAttribute( "Value" );
                _mapFullPath.Add( strKey, new fcPathInfo( strValue, false ) );
            }
        }
        catch
        {
            return false;
        }

        return true;
    }
     
    bool _LoadXmlFile( String path )
    {
        if (_mapLoadedXmlList.ContainsKey(path) == true)
        {
            return true;
        }
        fcDebug.LogError("[fcResourceFilePath] _LoadXmlFile");
        try
        {
            TextAsset textAsset = Resources.Load(path) as TextAsset;
            if (textAsset == null)
            {
               fcDebug.Log("file not found. :  (" + path + " (");
                return false;
            }

            MemoryStream stream = new MemoryStream(textAsset.bytes);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(stream);

            XmlNode resultsNode = xmlDoc.FirstChild;
            XmlNodeList nlChilds = resultsNode.ChildNodes;
            fcDebug.LogError("[fcResourceFilePath] _LoadXmlFile (" + path + ") nlChilds count : " + nlChilds.Count + " Time : " + System.DateTime.Now);
            for (int i = 0; i < nlChilds.Count; ++i)
            {
                XmlElement xmlResult = (XmlElement)nlChilds[i];
                string strKey = xmlResult.GetAttribute("Key");
                string strValue = xmlResult.GetAttribute("Value");
                if (_mapFullPath.ContainsKey(strKey) == false)
                {
                    _mapFullPath.Add(strKey, new fcPathInfo(strValue, false));
                }
            }
            fcDebug.LogError("[fcResourceFilePath] _LoadXmlFile end Time : " + System.DateTime.Now);
        }
        catch (Exception e)
        {
            fcDebug.Log("[fcResourceFilePath] Failed to _LoadXmlFile : " + e.ToString());
            return false;
        }

        if (_mapLoadedXmlList.ContainsKey(path) == false)
        {
            _mapLoadedXmlList.Add(path, true);
        }
        return true;
    }

    bool _LoadXmlAll()
    {
        foreach (string path in _listLoadXmlList)
        {
            if (_mapLoadedXmlList.ContainsKey(path) == false)
            {
                _LoadXmlFile(path);
                break;
            }
        }
        int nMaXmlList = _listLoadXmlList.Count;
        int nCurXmlList = _mapLoadedXmlList.Count;

        if (nMaXmlList > 0)
        {
            fcResourceManager.Instance.p_fLoadingProgress = (float)nCurXmlList / (float)nMaXmlList;
        }

        return (fcResourceManager.Instance.p_fLoadingProgress >= 1.0f) ? true : false;
    }

    public bool StartResourceLoad( )
    {
		_fLoadingTime += Time.deltaTime * 2.0f;

		fcResourceManager.Instance.p_fLoadingProgress = _fLoadingTime;
        return ( fcResourceManager.Instance.p_fLoadingProgress >= 1.0f ) ? true : false;
    }

    public UnityEngine.Object Load(string fileName, System.Type type)
    {
        string strKeyName = fileName.ToUpper();
        if (_mapFullPath.ContainsKey(strKeyName) == false)
        {
			fcDebug.LogError( " Not Found File!!! : " + fileName );
			return null;
        }
        fcPathInfo pi = _mapFullPath[strKeyName];

        string strName = pi.m_strPath;
        string strExtension = System.IO.Path.GetExtension(strName);
        if (strExtension.Length > 0)
        {
            strName = strName.Replace(strExtension, string.Empty);
        }


        return Resources.Load(strName, type);

    }

    public void PreloadListClear( System.Boolean bClear )
    {
    }
    public void AddPreloadObject( System.String strName, System.Type eType )
    {
    }
    public void AddPreloadObject( System.String[] strName, System.Type[] eType )
    {
    }

    public System.Boolean UpdatePreloading( )
    {
        return true;
    }

    public System.Int32 PreloadListCount( )
    {
        return 0;
    }

    public System.Boolean IsExist(System.String strFileName)
    {
        string strKeyName = strFileName.ToUpper();
        return _mapFullPath.ContainsKey(strKeyName);
    }
}
