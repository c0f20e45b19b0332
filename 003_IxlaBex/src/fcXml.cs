using System;
using System.Xml;

/// <summary>
/// One XML document, read from a resource text or a file, whose nodes are handed out as
/// fcXmlNode.
/// </summary>
public class fcXml
{
	private XmlDocument		_Doc	= new XmlDocument();

	/// <summary>
	/// bResource reads the text through fcResourceManager (downloads, bundles, Resources);
	/// otherwise strPath is a file path. A missing or broken document leaves the document empty
	/// and returns false, so GetRootChild then gives null.
	/// </summary>
	public bool Load( string strPath, bool bResource = false )
	{
		_Doc	= new XmlDocument();
		try
		{
			if( bResource == true )
			{
				string	strText	= fcSingleton<fcResourceManager>.Instance.LoadText( strPath );
				if( strText.Length == 0 )
				{
					fcDebug.LogError( "fcXml Load : not found " + strPath, "None" );
					return false;
				}
				_Doc.LoadXml( strText );
			}
			else
			{
				_Doc.Load( strPath );
			}
		}
		catch( Exception e )
		{
			fcDebug.LogError( "fcXml Load : " + strPath + " (" + e.Message + ")", "None" );
			_Doc	= new XmlDocument();
			return false;
		}
		return true;
	}

	public void Save( string strPath )
	{
		_Doc.Save( strPath );
	}

	public fcXmlNode CreateRootNode( string strNodeName )
	{
		_Doc	= new XmlDocument();
		_Doc.AppendChild( _Doc.CreateXmlDeclaration( "1.0", "utf-8", null ) );
		XmlNode	rootNode	= _Doc.AppendChild( _Doc.CreateElement( strNodeName ) );
		return new fcXmlNode( _Doc, rootNode );
	}

	public fcXmlNode GetRootChild( string strNodeName )
	{
		XmlNode	rootNode	= _Doc.SelectSingleNode( strNodeName );
		if( rootNode == null )
		{
			return null;
		}
		return new fcXmlNode( _Doc, rootNode );
	}
}
