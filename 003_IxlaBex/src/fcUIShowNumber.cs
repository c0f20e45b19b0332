/*
 * Draws a non-negative integer as a row of digit sprites under a UITable. SetNumber splits the
 * number into digits and destroys the previous sprites. It then clones one prefab per digit from
 * fcUIManager's m_goNumberTextureList and lets the table lay them out. Last, it restores the
 * position saved in Awake and shifts the object by the measured size according to m_eAlignType.
 * SetSize, SetColor and SetReposition act on the existing sprites without rebuilding them.
 */
using UnityEngine;
using System.Collections;

public class fcUIShowNumber : MonoBehaviour
{
    /*
   UITable 為順向排列 / 顯示之數字要逆向取值 
   ex : 123 => 順向 123 , 逆向 = > 321
*/

    public UIAtlas        m_numberAtlas;
    public Vector3        m_vScale;
    public Color          m_color;

    Vector3               _vPos;
    Vector3               _vSize;
    ArrayList               _lstNumber;
    ArrayList               _spInstance;      //SpriteRoot實體
    public fcE_ALIGN      m_eAlignType;
    UITable               _scTB;

    public fcUIShowNumber()
    {
        _lstNumber      = new ArrayList();
        _spInstance     = new ArrayList();
        // A zero scale means no fixed scale, so SetNumber sizes each digit with MakePixelPerfect
        // instead.
        m_vScale        = Vector3.zero;
        m_color         = Color.white;

    }

    void Awake()
    {
        // This is the anchor that SetNumber and SetReposition return to before aligning.
        _vPos = gameObject.transform.localPosition;

        _scTB = gameObject.GetComponent<UITable>();
        if (_scTB == null)
        {
            fcDebug.LogError("UITable Scirpt not Exist in NumberObject", "None");
        }
    }

    public void UpdatePosition()
    {        
        // Once this is filled from the first digit, m_vScale is no longer zero, so later SetNumber
        // calls apply that scale instead of MakePixelPerfect.
        if (m_vScale == Vector3.zero)
        {
            m_vScale = ((GameObject)_spInstance[0]).transform.localScale;   //抓取第一個數字規模來計算整體大小
        }

        Vector3 vSize = GetSize();                                          //取得長寬並加入scale的倍數
        
        if (_spInstance.Count > 3)  //由於大小為7 在長度大於3時調整大小至可顯示
        {
            vSize.y += 8;
        }

        switch(m_eAlignType)
        {
            case fcE_ALIGN.Left:
                break;
            case fcE_ALIGN.Center:
                // For a size of 60 by 20, Center moves the object 30 left and 10 up and Right
                // moves it 60 left and 10 up. Left leaves it in place.
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - vSize.x * 0.5f, 
                    gameObject.transform.localPosition.y + vSize.y * 0.5f,
                    gameObject.transform.localPosition.z);
                break;
            case fcE_ALIGN.Right:
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - vSize.x,
                    gameObject.transform.localPosition.y + vSize.y * 0.5f,
                    gameObject.transform.localPosition.z);
                break;
        }
    }

    public void SetNumber(int iNum)
    {
        //需將陣列歸0
        _lstNumber.Clear();

        int iValueIndex = 0;

        // Zero needs its own case because the loop below adds no digit for it.
        if (iNum == 0)
        {
            _lstNumber.Add(0);
        }
        else
        {
            while (iNum > 0)      //同for迴圈,在符合條件下重復做  //判斷式(false即跳出迴圈)
            {
                // Digits are collected least significant first, so 305 gives 5, 0, 3.
                iValueIndex = iNum % 10;              //以30為例 餘數會是0
                _lstNumber.Add(iValueIndex);
                iNum /= 10;                           //30 / 10 = 3
            }
        }

        // Only a negative number leaves the list empty here. It returns before Clear, so the
        // previous digits stay shown.
        if (_lstNumber.Count == 0)
        {
            return;
        }

        //生物件前先清除陣列內容 (重新設置時不会出现问题
        Clear();


        //確定數字元素取得
        for (int i = _lstNumber.Count - 1; i >= 0; i--)        //逆向顯示
        {
            // The prefab list is indexed by digit value, so it needs entries 0 through 9. Walking
            // backwards creates 305 as 3, 0, 5.
            GameObject sp = fcSingleton<fcUIManager>.Instance.m_goNumberTextureList[(int)_lstNumber[i]];   //放到陣列內抓出

            GameObject spRoot = (GameObject)Instantiate(sp, Vector3.zero, Quaternion.identity);
            spRoot.name = sp.name;
            fcSingleton<fcUIManager>.Instance.SetLayer(spRoot, gameObject.layer);

            spRoot.transform.parent = gameObject.transform;

            UISprite codeSpr = spRoot.GetComponent<UISprite>();

            if (m_vScale != Vector3.zero)
            {
                spRoot.transform.localScale = m_vScale;
            }
            else
            {
                codeSpr.MakePixelPerfect();
            }
            
            spRoot.SetActive(true);

            _spInstance.Add(spRoot);
        }

        // The new children are laid out before they are measured. The position is reset to the
        // anchor so the alignment offset is applied only once.
        _scTB.Reposition();
        gameObject.transform.localPosition = _vPos;
        UpdatePosition();
        // Reapplying m_color gives the new digits the color from the last SetColor call.
        SetColor(m_color);
    }

    void Clear()
    {
        for (int iIndex = 0; iIndex < _spInstance.Count; ++iIndex)
        {
            GameObject obj = (GameObject) _spInstance[iIndex];
            // Destroy only takes effect at the end of the frame, so the digits are detached first.
            // Without this they would still be the table's children when SetNumber repositions it.
            obj.transform.parent = null;
            Destroy(obj);
        }
        _spInstance.Clear();
    }

    public void SetSize(Vector3 vSize)
    {
        for (int iIndex = 0; iIndex < _spInstance.Count; ++iIndex)
        {
            GameObject obj = (GameObject) _spInstance[iIndex];
            UIWidget   sp  = obj.GetComponent<UIWidget>();
            
            //先判斷sp有無指定/若Widget不存在UISprite不會轉型
            if (sp != null)
            {
                sp.width  = (int)vSize.x;
                sp.height = (int)vSize.y;
            }
        }

        // This only flags the table to lay out again on its next update. The alignment is not
        // recomputed.
        _scTB.repositionNow = true;
    }

    public Vector2 GetSize()
    {
        _vSize = Vector3.zero;

        //加入前一個Sprite跟目前Sprite寬度總和 (如此計算才能正確)
        for (int iIndex = 0; iIndex < _spInstance.Count; ++iIndex)
        {
            GameObject obj = (GameObject) _spInstance[iIndex];
            UISprite sp = obj.GetComponent<UISprite>();
            _vSize.x += sp.width;
        }

        if (_spInstance.Count > 0)
        {
            // The height is taken from the first digit only.
            _vSize.y = ((GameObject)_spInstance[0]).GetComponent<UISprite>().height;
        }

        //+ Padding.x 後所有數字會有間隔 => 所以要減掉
        _vSize.x += _scTB.padding.x * (_spInstance.Count - 1);

        // Three digits 20 wide with a padding.x of 2 give a width of 60 + 2 * 2 = 64.
        return _vSize;
    }

    public void SetColor(Color color)
    {
        for (int iIndex = 0; iIndex < _spInstance.Count; ++iIndex)
        {
            GameObject obj = (GameObject) _spInstance[iIndex];
            UISprite sp  = obj.GetComponent<UISprite>();
            sp.color = color;
        }

        this.m_color = color;
    }

    //使用於更新SHOW 的中心點 
    public void SetReposition()
    {
        // UpdatePosition shifts from the current position, so resetting to the anchor first keeps
        // repeated calls from adding the offset again.
        gameObject.transform.localPosition = _vPos;
        UpdatePosition();
    }

    public enum fcE_ALIGN
    {
        Left,
        Center,
        Right,
    }
}
