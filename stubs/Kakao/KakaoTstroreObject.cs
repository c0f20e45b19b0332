// Stand-in for the Kakao (T store) plug-in's KakaoTstroreObject: GetJavaObjectInstance gives the
// plug-in's Java object. There is no Java here and sign-in is not rebuilt: calls do nothing and
// nobody is logged in, so the friend lists answer "end" at once (no friends) and other string
// calls answer "".
public class KakaoTstroreObject
{
	static readonly KakaoTstroreObject s_instance = new KakaoTstroreObject();

	public static KakaoTstroreObject GetJavaObjectInstance() { return s_instance; }

	public void CallStatic(string methodName, params object[] args) { }

	public T CallStatic<T>(string methodName, params object[] args)
	{
		if (typeof(T) != typeof(string)) return default(T);
		string answer = (methodName == "GetAppFriends" || methodName == "GetFriends") ? "end" : "";
		return (T)(object)answer;
	}
}
