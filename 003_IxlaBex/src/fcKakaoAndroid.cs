/*
 * Forwards Kakao sign-in, friend, messaging and payment requests to a Java-side object reached
 * through KakaoTstroreObject.GetJavaObjectInstance, calling its static methods by name. Friend
 * lists come back as delimited strings fetched chunk by chunk by index, and are parsed into
 * fcUIM_Friend_FriendInfoData records.
 */
using System.Collections.Generic;

public class fcKakaoAndroid : fcKakaoBase
{
	public void Init()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Init");
	}

	public void Login()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Login");
	}

	public void Logout()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Logout");
	}

	public void Unregister()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Unregister");
	}

	public void Relogin()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Relogin");
	}

	public void ReqFriends()
	{
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("ReqFriends");
	}

	public void SendKakaoMessage(string strID, string strMessage)
	{
		// The Java side receives one comma-joined string, so id "42" and message "hi" are sent as
		// "42,hi".
		string string_param = strID + "," + strMessage;
		object[] param_array = new object[1] { string_param };
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("SendKakaoMessage", param_array);
	}

	public fcUIM_Friend_FriendInfoData[] GetAppFriends()
	{
		System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> friendsList = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();

		// Index i is sent on each pass, and every returned chunk is merged into one list until the
		// call returns "end". An empty chunk adds nothing, but the index still advances.
		int i = 0;
		while(true)
		{
			object[] param_array = new object[1] { i };
			string strResult = KakaoTstroreObject.GetJavaObjectInstance().CallStatic<string>("GetAppFriends", param_array);
			if(strResult == "end") break;

			if(strResult.Length > 0)
			{
				// The pattern has no regex metacharacters, so this splits on the literal text.
				string[] arrFriendList = System.Text.RegularExpressions.Regex.Split(strResult, "valrelio_separator");
				foreach(string friendInfo in arrFriendList)
				{
					string[] arrFriendInfo = System.Text.RegularExpressions.Regex.Split(friendInfo, "valrelio_comma");

					// Entries without exactly four fields are dropped silently, for example "id
					// valrelio_comma name" with two fields.
					if(arrFriendInfo.Length != 4) continue;

					// Field 0 feeds the 11th constructor argument and fields 1 and 2 feed the 2nd
					// and 6th. Field 3 becomes true only for the exact text "true", and the 8th
					// and 14th arguments are fixed to true here.
					friendsList.Add(new fcUIM_Friend_FriendInfoData(0, arrFriendInfo[1], 0, false, false, arrFriendInfo[2], 0, true, 0, fcE_FRIEND_PART.ExternFriendList, arrFriendInfo[0], System.DateTime.Now, fcE_GRADE_TYPE.Normal, true, arrFriendInfo[3] == "true" ? true : false));
				}
			}

			++i;
		}
		
		return friendsList.ToArray();
	}

	public fcUIM_Friend_FriendInfoData[] GetFriends()
	{
		System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> friendsList = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();
		
		int i = 0;
		while(true)
		{
			object[] param_array = new object[1] { i };
			string strResult = KakaoTstroreObject.GetJavaObjectInstance().CallStatic<string>("GetFriends", param_array);
			if(strResult == "end") break;

			if(strResult.Length > 0)
			{
				string[] arrFriendList = System.Text.RegularExpressions.Regex.Split(strResult, "valrelio_separator");
				foreach(string friendInfo in arrFriendList)
				{
					string[] arrFriendInfo = System.Text.RegularExpressions.Regex.Split(friendInfo, "valrelio_comma");

					if(arrFriendInfo.Length != 5) continue;

					// Unlike GetAppFriends, the 8th argument is false and the 14th comes from
					// field 4, which is again true only for "true".
					friendsList.Add(new fcUIM_Friend_FriendInfoData(0, arrFriendInfo[1], 0, false, false, arrFriendInfo[2], 0, false, 0, fcE_FRIEND_PART.ExternFriendList, arrFriendInfo[0], System.DateTime.Now, fcE_GRADE_TYPE.Normal, arrFriendInfo[4] == "true" ? true : false, arrFriendInfo[3] == "true" ? true : false));
				}
			}

			++i;
		}

		return friendsList.ToArray();
	}

	public void GuestLogin()
	{
	}
	
	public void CancelRegistration()
	{
	}

	public void Payment(string strPrice)
	{
		// Commas are stripped before the call, so "1,200" is sent as "1200"; an empty string is
		// passed through unchanged.
		if(strPrice.Length > 0) strPrice = strPrice.Replace(",", string.Empty);
		object[] param_array = new object[1]{strPrice};
		KakaoTstroreObject.GetJavaObjectInstance().CallStatic("Payment", param_array);
	}
}
