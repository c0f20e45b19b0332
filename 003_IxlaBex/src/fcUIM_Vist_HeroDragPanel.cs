/*
 * Builds and manages a scrolling list of hero cards for the visit screen. UpdateHeroList clears
 * the list, then adds a leading dummy card, every owned hero in sorted order and a trailing dummy
 * card, and finally rescales all children through RefreshSize. SetSelectHero tracks one selected
 * card, swaps collider depths between the old and new selection and centres the camera on the new
 * card. The selection, the centre point and the inherited item count are shared across these
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Vist_HeroDragPanel : fcUIDragUIPanel
{
    fcUIM_Hero_DragItemInfo_New _SelectItem;
    public fcUIM_Hero_DragItemInfo_New p_SelectItem
    {
        get { return _SelectItem; }
    }
    public Vector3 m_vCenter = Vector3.zero;


    protected override void _Awake()
    {
        _strPrefab = "HeroListItem";
    }

    protected override void _Start()
    {
        _Awake();
        // Takes the list view from under the hero panel owned by the visit UI.
        _scScroll = fcUIManager.m_VisitUI.p_VistHeroPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Hero_DragItemInfo_New item = goAddItem.GetComponent<fcUIM_Hero_DragItemInfo_New>();
        item.SetData((fcUIM_Main_Hero_Info)data);

        NGUITools.AddWidgetCollider(goAddItem);
    }

    void AddDummyItem(bool bFirst)
    {
        UISprite scSprite = null;
        // Reads the card background sprite from the hero item prefab so the dummy card can match a
        // real card's size.
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(fcSingleton<fcResourceManager>.Instance.LoadPrefab("HeroListItem"), "HeroCardBG", ref scSprite);

        GameObject goPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MoreItems");

        GameObject more = Instantiate(goPrefab) as GameObject;
        more.name = goPrefab.name;
        fcSingleton<fcUIManager>.Instance.ChangeParent(more, gameObject);

        fcUIFlexibleSizeBG BG = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(more, "BG", ref BG);
        BG.SetColor(Color.white);

        more.transform.localScale = new Vector3(1, 1, 1);        
        if (bFirst)
        {
            // The first dummy is named "0Dummy"; the trailing one takes the current item count as
            // its prefix, for example "7Dummy" after seven heroes.
            more.name = "0Dummy";
        }
        else
        {
            more.name = _iAddItemCount.ToString() + "Dummy";
        }

        fcUIMoreItems script = more.AddComponent<fcUIMoreItems>();

        script.SetSprite("UI_FlexibleInBG_TopLeft");
        script.SetData(scSprite.transform.localScale, string.Empty);

        // Removing the collider means the dummy card receives no clicks or drags.
        Destroy(more.GetComponent<BoxCollider>());
        UpdateScroll();
    }


    public void SetSelectHero( fcUIM_Hero_DragItemInfo_New hero)
    {
        // A null hero or the already selected hero leaves the selection unchanged.
        if (hero == null)
        {
            return;
        }
        if (_SelectItem != null)
        {
            if (_SelectItem == hero)
            {
                return;
            }
            _SelectItem.SetDesc(string.Empty);

            BoxCollider collider = NGUITools.AddWidgetCollider(_SelectItem.gameObject);
            // The previous card's collider is pushed back to z -10, while the new card's collider
            // is set to z 0.
            collider.center = new Vector3(collider.center.x, collider.center.y, -10.0f);
        }

        _SelectItem = hero;

        BoxCollider collider2 = _SelectItem.gameObject.GetComponent<BoxCollider>();
        collider2.center = new Vector3(collider2.center.x, collider2.center.y, 0.0f);

        GameObject goCenter = fcSingleton<fcUIManager>.Instance.FindChild(hero.gameObject, "Center");
        m_vCenter = goCenter.transform.position;

        // The camera moves only on x and y toward the card's "Center" child.
        SetCameraTarget(m_vCenter, false, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.xy);
        _SelectItem.Refresh();

    }

    public void UpdateHeroList()
    {
        // Does nothing unless scene index 2 is loaded and this panel is active.
        if( Application.loadedLevel != 2 )
        {
            return;
        }     
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }


        AllDeleteItem(true);
        AddDummyItem(true);

        List<fcCharacterObject> list = new List<fcCharacterObject>(fcSingleton<fcFriendManager>.Instance.m_HaveHeroList.Values);
        // Heroes come from a dictionary, so they are sorted to get a fixed order.
        list.Sort(delegate(fcCharacterObject x, fcCharacterObject y)
        {
            return fcCharacterObject.GetHeroOrder(x, y);
        });

        for (int i = 0; i < list.Count; ++i)
        {
            AddDragItem(list[i]);
        }
        AddDummyItem(false);
        RefreshSize();
    }

    public void RefreshSize()
    {
        foreach (Transform child in transform)
        {

            // Children already at 0.8 scale are skipped, so repeated calls touch only new
            // children; dummies are scaled too but have no hero script.
            if (child.localScale.x != 0.8f)
            {
                child.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                fcUIM_Hero_DragItemInfo_New script = child.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();
                if (script != null)
                {
                    script.Refresh();
                    script.ClearHeroTexture();
                    script.ShowSelectMark(false);                    
                }
            }
        }
    }
}
