/*
 * Contract for a login screen bound to a GameObject, which receives click names and login state
 * and is shown or enabled on demand.
 */
using UnityEngine;

public interface fcUIL_Login_Base
{
    void InitUI(GameObject gameObject);
    void ActiveUI(bool bActive);
    void EventClick(string strClickName);
    bool UseChangeDevice();
    void EnableUI(bool bEnable);
    void SetLogin(bool bLogin);
    bool GetLogin();
}
