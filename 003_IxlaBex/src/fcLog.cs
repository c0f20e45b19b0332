/*
 * Appends UTF-8 text to a file under Application.persistentDataPath and flushes after every write.
 * Calling Open again switches files and closes the previous writer first.
 */
using System;
using System.IO;
using System.Text;

using UnityEngine;

public class fcLog
{
	private StreamWriter _writer = null;
	private string _strFileName = String.Empty;

	public fcLog( string strFilename )
	{
		Open( strFilename );
	}

	~fcLog()
	{
		if ( _writer != null )
		{
			_writer.Close();
		}
	}

	public void Open( string strFilename )
	{
		_strFileName = Application.persistentDataPath + "/" + strFilename;

		if ( _writer != null )
		{
			_writer.Close();
		}

		_writer = new StreamWriter( _strFileName, true, Encoding.UTF8 );
	}

	public void Write( string str )
	{
		if ( _writer != null )
		{
			_writer.Write( str );
			_writer.Flush();
		}
	}
}
