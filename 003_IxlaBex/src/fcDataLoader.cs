/*
 * Loads tabular game data into named fcDataSheet objects, either from a length-prefixed binary
 * stream or from a tab-separated text table, and also parses key/value string tables. Both sheet
 * loaders fetch raw content through fcResourceManager and call Clear first, so only the newly
 * loaded sheets remain. They then build fcDataColum objects value by value and register each sheet
 * in _DataList, where FindSheet later looks it up by name. ReadString, ReadSubString and
 * GetDataType are the private parsing helpers those loaders share. The string-table loaders fill a
 * caller-supplied collection instead of _DataList, but they still clear _DataList first.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

public class fcDataLoader
{
	/// <summary>
	/// Version number read from the head of the last binary file; LoadText leaves it unchanged.
	/// </summary>
	private int 							_iDataVersion;
	/// <summary>
	/// Binary loads key sheets by the name stored in the file, while text loads key them by the
	/// file name passed in.
	/// </summary>
	private Dictionary<string, fcDataSheet> _DataList		  = new Dictionary<string, fcDataSheet>();
		

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public int p_iDataVersion
	{
		get { return _iDataVersion; }
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void Clear()
	{
		// clear list
		this._DataList.Clear();
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadBinary(string strFileName)
	{
		// open datafile
		byte[] data = fcResourceManager.Instance.LoadBytes(strFileName);

		//data buffer size=0? abnormal state
		if(data == null || data.Length == 0)
		{
			// fcDebug.LogError has an empty body, so failures here show up only through the false
			// return.
			fcDebug.LogError("Error LoadBinary : " + strFileName );			
			return false;			
		}


		// clear list
		this.Clear();


		// Binary layout: int32 version and int32 sheet count. Each sheet has a string name and an
		// int32 column count. Each column has a string name, an int32 type code, an int32 row
		// count and that many values, all read little-endian by BinaryReader.
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);		
		BinaryReader binaryReader = new BinaryReader(memoryStream);
		
		// A read past the end of the data, or a duplicate sheet or column name rejected by
		// Dictionary.Add, throws into the catch; sheets registered before the failure stay in
		// _DataList.
		try
		{
			// version
			_iDataVersion = binaryReader.ReadInt32();


			// total , read datasheet
			int iTotalSheet = binaryReader.ReadInt32();
			for(int iSheetIndex = 0; iSheetIndex < iTotalSheet; ++iSheetIndex)
			{
				var temp_dataSheet	 = new fcDataSheet();
				temp_dataSheet.m_strName = ReadString(binaryReader);


				// total , read datacolum
				int iTotalColum = binaryReader.ReadInt32();
				for(int iColumnIndex = 0; iColumnIndex < iTotalColum; ++iColumnIndex)
				{
					var temp_dateColum   = new fcDataColum();
					temp_dateColum.m_strName = ReadString(binaryReader);

					// A type code outside the switch below consumes no bytes, so its rows are
					// stored as bare object placeholders.
					fcE_DATA_TYPE eDataType = (fcE_DATA_TYPE)binaryReader.ReadInt32();
					
					int iDataSize = binaryReader.ReadInt32();
					for(int iDataIndex = 0; iDataIndex < iDataSize; ++iDataIndex)
					{
						object value = new object();
						switch(eDataType)
						{
							case fcE_DATA_TYPE.INT		: value = binaryReader.ReadInt32();		break;
							case fcE_DATA_TYPE.STRING	 : 
							case fcE_DATA_TYPE.STRINGTRANS:				
								value = ReadString(binaryReader);
							break;
							case fcE_DATA_TYPE.FLOAT	 : value = binaryReader.ReadSingle();	break;
							case fcE_DATA_TYPE.BOOL		 : value = binaryReader.ReadBoolean();	break;
						}

						temp_dateColum.m_DataList.Add(value);
						
						// KEY
						if( eDataType == fcE_DATA_TYPE.INT )
						{
							// Each INT value also gets a key entry pairing it with its row: values
							// 7 then 3 give (7,0) then (3,1), in file order with duplicates kept.
							int index = temp_dateColum.m_DataList.Count - 1;
							
							fcDataKeyValue temp_dataKeyValue = new fcDataKeyValue();
							temp_dataKeyValue.m_iKey		 = (int)value;
							temp_dataKeyValue.m_iIndex		 = index;
							
							temp_dateColum.m_DataKeyList.Add(temp_dataKeyValue);	
						}
					}
					
					temp_dataSheet.m_ColumList.Add(temp_dateColum.m_strName, temp_dateColum);
					// Runs after every column with that column's own row count, so the last call
					// carries the last column's count.
					temp_dataSheet.SetDataCount(iDataSize);
				}


				// reg sheet
				_DataList.Add(temp_dataSheet.m_strName, temp_dataSheet);
			}
		}
        catch(Exception e)
		{
            // DeleteDataInfo is called on any load failure before false is returned.
            fcResourceManager.Instance.DeleteDataInfo();
			fcDebug.LogError("DataFormat Load Error - "+ e.ToString());
			return false;
		}

		return true;
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadText(string strFileName)
	{
		// open datafile
		string textData = fcResourceManager.Instance.LoadText(strFileName);

		//ERROR CHECK
		if(textData.Length	== 0)
		{
			fcDebug.LogError("Error LoadText : " + strFileName );			
			return false;			
		}
		
		// clear list
		this.Clear();

		//string list to list(file io)
		StringReader textReader  = new StringReader(textData);
		
		// iSize counts data rows only; iLineNumber counts non-empty lines, since empty lines
		// continue before the increment.
		int iSize					= 0;
		int iLineNumber				= 0;		
		string strLineData			= "";
		

		List<string> temp_subStringList = new List<string>();
		List<fcE_DATA_TYPE> typeList    = new List<fcE_DATA_TYPE>();
		List<fcDataColum> dataColumList = new List<fcDataColum>();

		// Columns typed NONE, or with an unknown type, get no values and are removed from the
		// sheet after all rows are read.
		List<fcDataColum> deleteList = new List<fcDataColum>();
		

		var dataSheet	 = new fcDataSheet();
		// The sheet is named after the file, so FindSheet needs the same string passed here.
		dataSheet.m_strName = strFileName;		


		while((strLineData = textReader.ReadLine()) != null)
		{
			// check size over 0
			if( 0 >= strLineData.Length )
				continue;


			temp_subStringList.Clear();
			// Cells are split on a tab followed by a comma, with stray tabs dropped from each
			// cell.
			ReadSubString(strLineData, ref temp_subStringList);


			switch(iLineNumber)
			{
				// The first non-empty line holds column names; a repeated name makes the
				// dictionary Add throw, and nothing here catches it.
				case 0: 
					// data colum  
					foreach(string strSubString in temp_subStringList)
					{
						var temp_dataColum	   = new fcDataColum();
						temp_dataColum.m_strName = strSubString;

						dataSheet.m_ColumList.Add(temp_dataColum.m_strName, temp_dataColum);

						dataColumList.Add(temp_dataColum);
					}
				break;

				// The second non-empty line holds one type per column, matched by position and
				// trimmed before lookup.
				case 1:
					// data type    
					int iIndex = 0;
					foreach(string strSubString in temp_subStringList)
					{
						// find data type
						string strType = strSubString.Trim();
						fcE_DATA_TYPE type = GetDataType(strType);
						typeList.Add(type);

						// add deleteList
						if( fcE_DATA_TYPE.NONE == type )
						{
							deleteList.Add(dataColumList[iIndex]);
						}

						++iIndex;
					}
				break;

				// Every later line is a data row: cell j goes to column j with typeList[j]'s type,
				// so a row with more cells than the type line throws on typeList[j].
				default:
					int j = 0;
					foreach(string strSubString in temp_subStringList)
					{
						if(typeList[j] != fcE_DATA_TYPE.NONE)
						{
							// load data
							fcDataColum column	  = dataColumList[j];
							// Unlike LoadBinary, no key list entries are built for INT columns
							// here.
							object objValue = new object();
													
							switch(typeList[j])
							{
								// Convert throws FormatException on text that will not parse, such
								// as an empty INT cell, and that exception leaves this method.
								case fcE_DATA_TYPE.INT		: objValue = Convert.ToInt32(strSubString);		break;
								case fcE_DATA_TYPE.STRING	  : 
								case fcE_DATA_TYPE.STRINGTRANS : objValue = strSubString;						break;
								case fcE_DATA_TYPE.FLOAT	  : objValue = Convert.ToSingle(strSubString);	break;
								case fcE_DATA_TYPE.BOOL		  : objValue = Convert.ToBoolean(strSubString);	break;
							}

							// add data
							column.m_DataList.Add(objValue);
						}
						
						// next data
						++j;
					}

					// count
					++iSize;
				break;
			}


            // next line
            ++iLineNumber;
		}


		// delete column
		foreach(var deleteColumn in deleteList)
		{
			// Removal is by name; dataColumList still holds these columns but is discarded
			// afterwards.
			dataSheet.m_ColumList.Remove( deleteColumn.m_strName );
		}

		// register
		_DataList.Add(dataSheet.m_strName, dataSheet);
		// The count excludes the header and type lines.
		dataSheet.SetDataCount(iSize);

		
		// close file
		textReader.Close();
		return true;
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadTextList(string strFileName, ref Dictionary<int, string> stringList, ref string strError)
	{
        # region Load StrintTable File
        string textData = fcResourceManager.Instance.LoadText( strFileName );
        #endregion

		//ERROR CHECK
		if( textData.Length == 0 )
		{
			fcDebug.LogError("Error LoadText : " + strFileName );
			return false;
		}

		// This overload logs on empty text but leaves strError untouched, whereas the List
		// overload fills strError.
		return LoadText_String(textData, ref stringList, strFileName, ref strError);
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadText_String(string strText, ref Dictionary<int, string> stringList, string strFileName, ref string strError)
	{
		// clear list
		this.Clear();

		// clear
		stringList.Clear();

		// text
		StringReader textReader			= new StringReader(strText);
		const string TAB_REPLACE_STRING	= "\t";
		string strLineData				= "";


		while((strLineData = textReader.ReadLine()) != null)
		{
			// check size over 0
			if( 0 >= strLineData.Length )
				continue;


			int iCommentIndex;
			string strKey;
			string strString;
			string strValue;
			string strExistValue;


			// Only a ';' in the first column marks a comment; a ';' later in the line is kept as
			// text.
			iCommentIndex = strLineData.IndexOf(";");

			// comment
			if(iCommentIndex == 0)
			{
				continue;
			}
			

			// key
			iCommentIndex = strLineData.IndexOf(TAB_REPLACE_STRING);
			// A non-empty, non-comment line without a tab stops the whole load with strError set,
			// and entries added so far stay in stringList.
			if(iCommentIndex == -1)
			{
				strError = "Error LoadText(Not found Tab!) : " + strFileName + "(" + strLineData + ")";
				return false;
			}
			strKey   = strLineData.Substring( 0, iCommentIndex );


			// value
			strString = strLineData.Substring( iCommentIndex );
			// The value is everything after the first tab with all tabs removed: a line of key,
			// tab, Hello, tab, World gives key 'key' and value 'HelloWorld'.
			strValue  = strString.Replace(TAB_REPLACE_STRING, string.Empty);
            

			// duplicate
			if( stringList.TryGetValue( strKey.GetHashCode(), out strExistValue) )
			{
				strError = "Error Duplicate key : " + strFileName + "(" + strValue + ")";
				return false;
			}

			stringList.Add(strKey.GetHashCode(), strValue);
		}

		// close file
		textReader.Close();		

		return true;
	}

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadTextList(string strFileName, ref List<string> stringList, ref string strError)
	{
        #region Load StrintTable File
		string textData = fcResourceManager.Instance.LoadText( strFileName );
        #endregion

		//ERROR CHECK
		if( textData.Length == 0 )
		{
			strError = "Error LoadText : " + strFileName;
			return false;
		}		

		return LoadText_String(textData, ref stringList, strFileName);
	}

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public bool LoadText_String(string strText, ref List<string> stringList, string strFileName)
	{
		// clear list
		this.Clear();                     

		// clear
		stringList.Clear();

		// text
		StringReader textReader			= new StringReader(strText);
		const string TAB_REPLACE_STRING	= "\t";
		string strLineData				= "";

		while((strLineData = textReader.ReadLine()) != null)
		{
			// check size over 0
			if( 0 >= strLineData.Length )
				continue;


			int iCommentIndex;


			// Lines starting with ';' or with a tab are skipped; every other non-empty line is
			// stored whole, tabs included.
			iCommentIndex = strLineData.IndexOf(";");
			// comment
			if(iCommentIndex == 0)
			{
				continue;
			}


			iCommentIndex = strLineData.IndexOf(TAB_REPLACE_STRING);
			if(iCommentIndex == 0)
			{
				continue;
			}


			stringList.Add(strLineData);
		}

		// close file
		textReader.Close();

		// Once text is given, this overload has no failure path.
		return true;
	}

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	private void ReadSubString(string strString, ref List<string> strList)
	{              
		System.Text.StringBuilder sb = new System.Text.StringBuilder();	

		int index = 0;
		while( true )
		{
			// Each pass takes the text up to the next tab-comma pair and strips its tabs, then
			// continues after the two-character separator. So a, tab, b, tab, comma, c yields 'ab'
			// and 'c', and a trailing separator yields a final empty cell.
			index = strString.IndexOf( "\t," );

			// remove all
			sb.Remove(0, sb.Length);

			// contain ","
			if( -1 == index )
			{
				sb.Append( strString );
			}
			else
			{
				sb.Append( strString.Substring(0,index) );
			}
			// replace ""
			sb.Replace("\t", string.Empty);


			// add string
			strList.Add( sb.ToString() );

			// finish
			if( -1 == index )
			{
				break;
			}
			// next
			strString = strString.Substring(index + 2, strString.Length - index - 2);
		}
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	private string ReadString(System.IO.BinaryReader binaryReader, bool bUnicode = true)
	{
		int iOffset = 2;
		if(bUnicode == false)
			iOffset = 1;
			
		// The int32 prefix counts characters, not bytes. In UTF-16 each character takes two bytes,
		// so a prefix of 3 reads 6 bytes; every caller here uses the Unicode default.
		int iSize	   = binaryReader.ReadInt32() * iOffset;	
		byte[] values  = binaryReader.ReadBytes(iSize);



		if(bUnicode == true)
        {
			System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
			return unicodeEncoding.GetString(values);
		}
		else
		{
			System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
			return asciiEncoding.GetString(values);
		}	 
	}
    

	//--------------------------------------------------------------
	//--------------------------------------------------------------
	private fcE_DATA_TYPE GetDataType(string strType)
	{
		// Matching is exact and case-sensitive, so 'Int' or 'stringtrans' takes the unknown branch
		// and the column is dropped like a 'none' column.
		if( strType == "int" )
			return fcE_DATA_TYPE.INT;
		if( strType == "string" )
			return fcE_DATA_TYPE.STRING;
		if( strType == "float" )
			return fcE_DATA_TYPE.FLOAT;		
		if( strType == "bool" )
			return fcE_DATA_TYPE.BOOL;
		if( strType == "none" )
			return fcE_DATA_TYPE.NONE;
		if( strType == "stringTrans" )
			return fcE_DATA_TYPE.STRINGTRANS;		
		

		fcDebug.LogError("Data Type not Exist! -" + strType );
		return fcE_DATA_TYPE.NONE;
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public fcDataSheet FindSheet( string strName )
	{
		fcDataSheet dataSheet;
		// Returns null rather than throwing when no sheet has that name.
		if( false == _DataList.TryGetValue( strName, out dataSheet ) )
			return null;

        
		// find
		return dataSheet;
	}
}
