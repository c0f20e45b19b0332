// Stand-in for the Facebook SDK's IFacebook (the platform implementation's interface), its
// Android/iOS components, FBComponentFactory, IfNotExist and HttpMethod. The platform components
// do nothing: sign-in is not rebuilt (see FB).
using UnityEngine;

namespace Facebook
{
	public interface IFacebook
	{
	}

	public enum HttpMethod { GET, POST, DELETE }

	public enum IfNotExist { AddNew, ReturnNull }

	public class AndroidFacebook : MonoBehaviour, IFacebook
	{
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	// Finds (or adds) the SDK's components on its one kept object.
	public static class FBComponentFactory
	{
		const string gameObjectName = "UnityFacebookSDKPlugin";

		static GameObject s_object;

		static GameObject FacebookGameObject
		{
			get
			{
				if (s_object == null)
				{
					s_object = new GameObject(gameObjectName);
					Object.DontDestroyOnLoad(s_object);
				}
				return s_object;
			}
		}

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			GameObject go = FacebookGameObject;
			T[] found = go.GetComponents<T>();
			if (found.Length > 0) return found[0];
			return (ifNotExist == IfNotExist.AddNew) ? go.AddComponent<T>() : null;
		}
	}
}
