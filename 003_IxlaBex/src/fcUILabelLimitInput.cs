/*
 * Shows the text of one label through a second label, and cuts it with "..." as it nears the width
 * of the second label. Awake takes the UILabel on this object as the back label and finds
 * ShowLabel under the parent. Empty input clears the display. Otherwise, when the text length
 * changes, Update measures the text in the show label, hides the back label and writes either the
 * full text or a held, cut copy.
 */
using UnityEngine;

public class fcUILabelLimitInput : MonoBehaviour 
{
	private UILabel _scBacklbl;
	private UILabel _scShowlbl;

	private int _iPrevLenth = 0;
	private bool _bMaximum = false;
    string _strText = string.Empty;

    void Awake() 
	{
        _scBacklbl = GetComponent<UILabel>();
        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject.transform.parent.gameObject, "ShowLabel", ref _scShowlbl , false);

	}
	
	// Update is called once per frame
	void Update () 
	{
        //如果没有输入任何东西就直接重置
        if (_scBacklbl.text.Length == 0)
        {
            _scShowlbl.text = string.Empty;
            return;
        }


        if (_iPrevLenth != _scBacklbl.text.Length)
        {
            NGUITools.AddWidgetCollider(_scBacklbl.gameObject);
            BoxCollider scBox = _scBacklbl.gameObject.GetComponent<BoxCollider>();
            //判斷內容顯示Label是否超出本身大小
            //加入fontSize *3是因為判斷不想只有完全超出再判斷
            //要提早超出幾個 數字 判斷
            _scShowlbl.text = _scBacklbl.text;
            // The three-font-size margin makes the cut happen before the text really overflows.
            // With fontSize 20, a printed width of 150 gives 210, which reaches a lineWidth of
            // 200.
            float fLabelWidth = _scShowlbl.printedSize.x + _scShowlbl.fontSize * 3;
            if (fLabelWidth >= _scShowlbl.lineWidth)
            {
                //裡面的字大於本身UILabel的長度
                if (!_bMaximum)
                {
                    // _strText still holds the last text that fitted. The "|" characters are
                    // removed and "..." is added only once, and _bMaximum keeps later typing from
                    // changing it until the text fits again.
                    _strText = _strText.Replace("|", string.Empty);
                    _strText += "...";

                    _bMaximum = true;
                }
            }
            else
            {
                _strText = _scBacklbl.text;
                _bMaximum = false;
            }
            //輸入字元會出現"[xxxx]"後面會出現他自己打出來的東西
            //將_scButtonShowlbl.gameObject設成不顯示了就好
            //改為聽用兩個Label的切換
            //UIImageButton不會,故需自行切換
            Color scColor = _scBacklbl.color;
            scColor.a = 0f;
            _scBacklbl.color = scColor;

            //最後判斷完後才開始設
            _scShowlbl.text = _strText;
            _iPrevLenth = _scBacklbl.text.Length;

            Destroy(scBox);
        }
    }
}
