/*
 * Manages a single in-game web view. CreateWebView replaces any existing view, sets its margins
 * from screen-fraction rates, adds close and one-day buttons, starts it hidden and injects a click
 * hook. ShowView toggles the view and blocks UI input while it is visible, and LoadURL sends it
 * pages. A click inside the page sends "clicked" back to Unity, which sets the global ad-exit
 * flag. Destroy removes the object and stamps the main UI's event-click time.
 */
using UnityEngine;

public class fcWebViewManager : fcSingleton<fcWebViewManager>
{
    WebViewObject _webViewObject;

    bool _bAdExitUrl; // 광고용 나가기 버튼을 눌렀는가.
    public bool p_bAdExitUrl { get { return _bAdExitUrl; } set { _bAdExitUrl = value; } }

    // 보여줌
    public void ShowView(bool bShow, bool bOneDay)
    {
        if (null == _webViewObject) return;
        _webViewObject.SetVisibility(bShow);
        // The one-day option can only be on while the view is shown; hiding always clears it.
        _webViewObject.SetVisibilityOneDay(bShow ? bOneDay : false);

        // UI camera input is turned off while the view is visible, so taps do not reach the game
        // UI behind it.
        UICamera.useInput = !bShow;
    }

    public bool IsCreate()
    {
        return _webViewObject != null;
    }

    // WebView 생성
    public void CreateWebView(float fLeftRate, float fRightRate, float fTopRate, float fBottomRate)
    {
        // Tearing down first keeps at most one WebViewObject alive.
        Destroy();
        _webViewObject =(new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        _webViewObject.Init(msg => {
            fcDebug.Log(string.Format("CallFromJS[{0}]",msg));
            // Only the exact message "clicked", sent by the script injected at the end, sets the
            // flag on the global object.
            if (msg == "clicked")
            {
                fcDebug.Log("WebView Clicked.");
                // 나가기 버튼을 클릭 했다.
                fcGlobalObject.p_GlobalObject.p_SelectedAdExitUrl = true;
            }
        });

        float fWidth = Screen.width;
        float fHeight = Screen.height;

        // Rates are fractions of the screen: on a 1280x720 screen, a left rate of 0.1 gives a
        // 128-pixel margin.
        int iLeft = (int)(fWidth*fLeftRate);
        int iTop = (int)(fHeight*fTopRate);
        int iRight = (int)(fWidth*fRightRate);
        int iBottom = (int)(fHeight*fBottomRate);

        // wide 모드로 게임 화면크기 변경 - webview 크기 재계산
        // 현재 camera의 rect를 사용할 것이 아니라 실제 게임에서 쓰고 있는 전체 사이즈를 계산

        if(fcSingleton<fcUserConfig>.Instance.m_bWideMode)
        {
            Vector3 v3CurScreenSize = fcSingleton<fcUIManager>.Instance.GetCurscreensize(); // 실제 게임 viewport 크기
            // Horizontal margins scale by the viewport's share of the screen width, and vertical
            // ones by the main camera rect height. Both are then shifted by the half-difference
            // that centers the viewport. With a 1280-wide screen and a 1024 viewport, the ratio is
            // 0.8 and the shift is 128, so a 128 left margin becomes 230.
            float fAspectRateWidth = v3CurScreenSize.x / Screen.width;
            float fAspectRateHeight = Camera.main.rect.height;
            int iAdjustX = Screen.width/2 - (int)(v3CurScreenSize.x/2);
            int iAdjustY = Screen.height/2 - (int)(v3CurScreenSize.y/2);

            iLeft = iAdjustX + (int)(iLeft * fAspectRateWidth);
            iTop = iAdjustY + (int)(iTop * fAspectRateHeight);
            iRight = iAdjustX + (int)(iRight * fAspectRateWidth);
            iBottom = iAdjustY + (int)(iBottom * fAspectRateHeight);
        }else
        {
            // Scales against an 800x480 reference. On a 1600x720 screen the rates are 2 and 1.5,
            // and the smaller one, 1.5, becomes the divisor. The x margins then scale by about
            // 1.33 and the y margins by 1. Equal rates leave the margins unchanged.
            Vector2 v2DeviceRate = new Vector2((float)Screen.width/800f, (float)Screen.height/480f);// 실제 안드로이드 크기는 디바이스에 따라 다르므로 그 비율을 조사한다.
            Vector2 v2MainCamOffsetRate = Vector2.one;
            if(v2DeviceRate.x != v2DeviceRate.y)
            {
                if(v2DeviceRate.x > v2DeviceRate.y)
                {
                    v2MainCamOffsetRate.x = v2DeviceRate.y;
                    v2MainCamOffsetRate.y = v2DeviceRate.y;
                }else
                {
                    v2MainCamOffsetRate.x = v2DeviceRate.x;
                    v2MainCamOffsetRate.y = v2DeviceRate.x;
                }
            }
            v2MainCamOffsetRate.x = v2DeviceRate.x/v2MainCamOffsetRate.x;
            v2MainCamOffsetRate.y = v2DeviceRate.y/v2MainCamOffsetRate.y;

            iLeft = (int)(iLeft*v2MainCamOffsetRate.x);
            iTop = (int)(iTop*v2MainCamOffsetRate.y);
            iRight = (int)(iRight*v2MainCamOffsetRate.x);
            iBottom = (int)(iBottom*v2MainCamOffsetRate.y);
        }
        
        _webViewObject.SetMargins(iLeft, iTop, iRight, iBottom);

        _webViewObject.AddCloseButton(fcSingleton<fcGameText>.Instance.GetText("NoticeCornfirm"), 300, 60);
        _webViewObject.AddOneDayButton(fcSingleton<fcGameText>.Instance.GetText("EventWindowCloseOneDay"),300,60);
        // The view stays hidden until ShowView is called.
        _webViewObject.SetVisibility(false);
      

        // On macOS and iOS builds, this defines a window.Unity.call bridge that passes a message
        // by briefly loading a "unity:" URL in a temporary iframe.
        switch(Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
                _webViewObject.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "	window.Unity = {" +
                    "		call:function(msg) {" +
                    "			var iframe = document.createElement('IFRAME');" +
                    "			iframe.setAttribute('src', 'unity:' + msg);" +
                    "			document.documentElement.appendChild(iframe);" +
                    "			iframe.parentNode.removeChild(iframe);" +
                    "			iframe = null;" +
                    "		}" +
                    "	}" +
                    "}, false);");
                break;
        }

        // Every platform gets a page-wide click listener that calls Unity.call("clicked"), which
        // reaches the callback given to Init.
        _webViewObject.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "	window.addEventListener('click', function() {" +
                    "		Unity.call('clicked');" +
                    "	}, false);" +
                    "}, false);");
    }

    // 삭제
    public void Destroy()
    {
        if(null != _webViewObject)
        {
            GameObject.Destroy(_webViewObject.gameObject);
            _webViewObject = null;

            // 이벤트 이미지 shader 버그 제거용으로 변경
            fcUIManager.m_MainUI.m_dtEventClick = System.DateTime.Now;
        }
    }

    // URL 보기
    public void LoadURL(string strUrl, bool bOpenLink)
    {
        // Without a created view the request is dropped, so CreateWebView must run first.
        if (null == _webViewObject)
            return;
        _webViewObject.LoadURL(strUrl, bOpenLink);
    }
}
