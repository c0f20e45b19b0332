/*
 * Gives each class T one shared instance, created through its parameterless constructor.
 */
using UnityEngine;


public class fcSingleton<T> where T : class, new()
{
	public static T Instance
	{
		get
		{
			return s_Instance;
		}
	}

	private static readonly T s_Instance = new T();
}
