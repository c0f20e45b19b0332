using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Wraps either an XmlNode or an XmlElement of one document. Only the XmlNode constructor sets
/// _xmlNode and _Attrbutes, which GetChild, GetChilds, GetAttr, SetAttr and RemoveChildNode all
/// use.
/// </summary>
public class fcXmlNode
{
	// using Referance
	private XmlDocument		_Doc;

	// Element Node
	private XmlElement		_xmlElement;

	// Child Node
	private XmlNode			_xmlNode;

	//Attrbutes By XmlNode
	private XmlAttributeCollection	_Attrbutes;

	public fcXmlNode( XmlDocument doc, XmlNode xmlNode )
	{
		_Doc		= doc;
		_xmlNode	= xmlNode;
		_Attrbutes	= xmlNode.Attributes;
	}

	public fcXmlNode( XmlDocument doc, XmlElement xmlElement )
	{
		_Doc		= doc;
		_xmlElement	= xmlElement;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: XmlNode Create
	/// @param		: string strNodeName - Xml Child Node name
	/// @return		: fcXmlNode
	/// </summary>
	public fcXmlNode AddNode( string strNodeName )
	{
		// The element belongs to _Doc, so it can only be appended to nodes of that document.
		XmlElement	xmlElement	= _Doc.CreateElement( strNodeName );
		// A node-backed instance returns a node-backed child. An element-backed one returns an
		// element-backed child, which can add content but cannot read.
		if( _xmlNode != null )
		{
			XmlNode	newNode		= _xmlNode.AppendChild( xmlElement );
			return new fcXmlNode( _Doc, newNode );
		}
		else
		{
			fcXmlNode	xmlNode		= new fcXmlNode( _Doc, xmlElement );
			_xmlElement.AppendChild( xmlElement );
			return xmlNode;
		}
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: XmlAtrribute Create
	/// @param		: string strAttrName
	/// @param		: string strValue
	/// @return		: void
	/// </summary>
	public void AddAttribute( string strAttrName, string strValue )
	{
		XmlAttribute	atrribute	= _Doc.CreateAttribute( strAttrName );
		atrribute.Value				= strValue;
		if( _xmlNode != null )
		{
			// In both branches, an existing attribute with the same name is replaced.
			_xmlNode.Attributes.Append( atrribute );
		}
		else
		{
			_xmlElement.SetAttributeNode( atrribute );
		}
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: XmlNode with XmlAtrribute Create
	/// @param		: string strNodeName
	/// @param		: string strAttrName
	/// @param		: string strValue
	/// @return		: fcXmlNode
	/// </summary>
	public fcXmlNode AddNodeAttribute( string strNodeName, string strAttrName, string strValue )
	{
		fcXmlNode	xmlNode	= this.AddNode( strNodeName );
		xmlNode.AddAttribute( strAttrName, strValue );
		return xmlNode;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: return value by first child Xml Node
	/// @param		: string strNodeName
	/// @return		: fcXmlNode
	/// </summary>
	public fcXmlNode GetChild( string strNodeName )
	{
		// strNodeName is an XPath expression evaluated relative to this node. Only the first match
		// is used.
		XmlNode	xmlnode	= _xmlNode.SelectSingleNode( strNodeName );
		if( xmlnode == null )
		{
			return null;
		}

		fcXmlNode	node	= new fcXmlNode( _Doc, xmlnode );
		return node;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: return value by Xml Node
	/// @param		: string strNodeName
	/// @return		: List< fcXmlNode >
	/// </summary>
	public List< fcXmlNode > GetChilds( string strNodeName )
	{
		XmlNodeList	nodeList	= _xmlNode.SelectNodes( strNodeName );
		// Returns null, not an empty list, when nothing matches.
		if( nodeList.Count <= 0 )
		{
			return null;
		}

		List< fcXmlNode >	listNode	= new List< fcXmlNode >();
		for( int iNodeIndex = 0; iNodeIndex < nodeList.Count; ++iNodeIndex )
		{
			// The cast throws InvalidCastException if the XPath selects non-element nodes such as
			// text or attributes.
			XmlElement	xmlChild	= (XmlElement)( nodeList[ iNodeIndex ] );
			fcXmlNode	childNode	= new fcXmlNode( _Doc, (XmlNode)xmlChild );
			listNode.Add( childNode );
		}
		return listNode;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Attribute
	/// @param		: string strAttrName
	/// @param		: string& strValue
	/// @return		: bool
	/// </summary>
	public bool GetAttr( string strAttrName, ref string strValue )
	{
		XmlAttribute	attribute	= (XmlAttribute)_Attrbutes.GetNamedItem( strAttrName );
		if( attribute == null )
		{
			return false;
		}

		strValue		= attribute.Value;
		return true;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Attribute
	/// @param		: string strAttrName
	/// @param		: int& iValue
	/// @return		: bool
	/// </summary>
	public bool GetAttr( string strAttrName, ref int iValue )
	{
		XmlAttribute	attribute	= (XmlAttribute)_Attrbutes.GetNamedItem( strAttrName );
		if( attribute == null )
		{
			return false;
		}

		// Convert throws FormatException on non-numeric text and parses with the current culture.
		iValue			= Convert.ToInt32( attribute.Value );
		return true;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Attribute
	/// @param		: string strAttrName
	/// @param		: ref float fValue
	/// @return		: bool
	/// </summary>
	public bool GetAttr( string strAttrName, ref float fValue )
	{
		XmlAttribute	attribute	= (XmlAttribute)_Attrbutes.GetNamedItem( strAttrName );
		if( attribute == null )
		{
			return false;
		}

		// Parsed with the current culture, so a decimal separator is read according to that
		// culture.
		fValue			= Convert.ToSingle( attribute.Value );
		return true;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Child Attribute
	/// @param		: string strNodeName
	/// @param		: string strAttrName
	/// @param		: string& strValue
	/// @return		: bool
	/// </summary>
	public bool GetChildAttr( string strNodeName, string strAttrName, ref string strValue )
	{
		fcXmlNode	node	= GetChild( strNodeName );
		if( node == null )
		{
			return false;
		}

		return node.GetAttr( strAttrName, ref strValue );
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Child Attribute
	/// @param		: string strNodeName
	/// @param		: string strAttrName
	/// @param		: int& iValue
	/// @return		: bool
	/// </summary>
	public bool GetChildAttr( string strNodeName, string strAttrName, ref int iValue )
	{
		fcXmlNode	node	= GetChild( strNodeName );
		if( node == null )
		{
			return false;
		}

		return node.GetAttr( strAttrName, ref iValue );
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Child Attribute
	/// @param		: string strNodeName
	/// @param		: string strAttrName
	/// @param		: ref float fValue
	/// @return		: bool
	/// </summary>
	public bool GetChildAttr( string strNodeName, string strAttrName, ref float fValue )
	{
		fcXmlNode	node	= GetChild( strNodeName );
		if( node == null )
		{
			return false;
		}

		return node.GetAttr( strAttrName, ref fValue );
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Child Attribute
	/// @param		: string strNodeName
	/// @param		: string strAttrName
	/// @param		: bool& bValue
	/// @return		: bool
	/// </summary>
	public bool GetChildAttr( string strNodeName, string strAttrName, ref bool bValue )
	{
		fcXmlNode	node	= GetChild( strNodeName );
		if( node == null )
		{
			return false;
		}

		string	strValue		= string.Empty;
		if( node.GetAttr( strAttrName, ref strValue ) == false )
		{
			return false;
		}

		// Any casing of "true" gives true. Every other value, including "1", gives false but still
		// returns true.
		bValue			= false;
		if( strValue.ToUpper() == "TRUE" )
		{
			bValue		= true;
		}

		return true;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node value by Attribute
	/// @param		: string strAttrName
	/// @param		: string strValue
	/// @return		: bool
	/// </summary>
	public bool SetAttr( string strAttrName, string strValue )
	{
		// Updates only an existing attribute. A missing one returns false and is not created.
		XmlAttribute	atrribute	= (XmlAttribute)_Attrbutes.GetNamedItem( strAttrName );
		if( atrribute == null )
		{
			return false;
		}

		atrribute.Value	= strValue;
		return true;
	}

	/// <summary>
	/// @date		: 2014/09/15
	/// @brief		: Node Remove
	/// @param		: string strNodeName
	/// @return		: void
	/// </summary>
	public void RemoveChildNode( string strNodeName )
	{
		// Only the first match is removed. RemoveChild throws if the match is not a direct child.
		XmlNode	node	= _xmlNode.SelectSingleNode( strNodeName );
		if( node != null )
		{
			_xmlNode.RemoveChild( node );
		}
	}
}
