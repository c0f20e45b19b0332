/*
 * Keeps one UI root alive across scene loads: the first instance persists and any later copy
 * destroys its own object.
 */
using System;
using UnityEngine;

public class fcGlobalUI : MonoBehaviour
{
	private static fcGlobalUI _Instance;

	private void Awake()
	{
		if (fcGlobalUI._Instance == null)
		{
			fcGlobalUI._Instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else if (fcGlobalUI._Instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
