using UnityEngine;

namespace Valrinor.Base
{
	/// <summary>
	/// MonoBehaviour singleton. Instance answers the object already in the scene, or creates a
	/// game object of the type's name that is kept across scene loads. Once made, Instance may be
	/// read from any thread.
	/// </summary>
	public class NZSingletonGO<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T s_instance;
		private static readonly object s_lock = new object();

		public static T Instance
		{
			get
			{
				lock (s_lock) {
					if (s_instance == null) {
						s_instance = Object.FindObjectOfType(typeof(T)) as T;
						if (s_instance == null) {
							GameObject go = new GameObject(typeof(T).Name);
							s_instance = go.AddComponent<T>();
							Object.DontDestroyOnLoad(go);
						}
					}
					return s_instance;
				}
			}
		}
	}
}
