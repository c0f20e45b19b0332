using UnityEngine;
using System.IO;

/// <summary>
/// Android glue for the install state. Init looks for a marker file in persistentDataPath: when it
/// is missing this run is the first one since installation, and the marker is written.
/// </summary>
public static class fcHHAndroid
{
	private const string _strInstallMarker = "HH_Installed";

	private static bool _bFirstInstall = false;

	public static void Init()
	{
		string strPath = Path.Combine(Application.persistentDataPath, _strInstallMarker);
		_bFirstInstall = !File.Exists(strPath);
		if (_bFirstInstall)
			File.WriteAllText(strPath, string.Empty);
	}

	public static bool IsFirstInstall()
	{
		return _bFirstInstall;
	}
}
