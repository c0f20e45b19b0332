// 死亡状态
public enum fcE_HERO_ALIVE_STATE : int
{
	/// <summary>
	/// Alive is declared first, so it has the value zero and is the default for any unset field of
	/// this type.
	/// </summary>
	Alive,						// 生存
	Dead,						// 死亡
	Revive,						// 蘇生中
	CompleteRevive				// 蘇生完了
};

#region Shop Define
// 商品分类
public enum fcE_SHOP_PART : int
{
	Carat,						// 宝石
	Honor,						// 荣誉
	Cash,						// 金钱
	/// <summary>
	/// Count equals three, the number of shop categories declared above it, and is not a category
	/// itself.
	/// </summary>
	Count,						// 总数
}
#endregion

public interface fcKakaoBase{
	void Init();
	void Login();
	void Logout();
	void Unregister();
	void Relogin();
	void ReqFriends();
	void SendKakaoMessage(string strID, string strMessage);
	fcUIM_Friend_FriendInfoData[] GetAppFriends();
	fcUIM_Friend_FriendInfoData[] GetFriends();
	void GuestLogin();
	void CancelRegistration();
	void Payment(string strPrice);
}
