/*
 * Drives one legend random hero shop entry. Awake collects child slots named HeroSlot_1,
 * HeroSlot_2 and onward until a number is missing, gives each a looping bob tween, and caches the
 * refresh button and description label. SetData then fills the slots in order from the matching
 * hero_info entries, swapping each icon texture and toggling its sold-out marker. It also enables
 * refresh while the buy count is under the configured limit.
 */
using System.Collections.Generic;
using UnityEngine;

public class
fcUIM_Shop_DragItemLegendRandomHero
: MonoBehaviour
{
    public const string BTN_REFRESH = "Btn_Refresh";

    private UIButton _btnRefresh;
    private UILabel _lblDesct;
    public List<GameObject> _goHeroSlotList = new List<GameObject>();


    private void
    Awake()
    {
        // Slot numbering starts at 1 and the first missing number ends the scan, so HeroSlot_1 and
        // HeroSlot_3 with no HeroSlot_2 yields one slot.
        int idx = 1;
        while(true)
        {
            GameObject goHeroSlot = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "HeroSlot_" + idx.ToString());
            if(goHeroSlot == null)
                break;

            this._goHeroSlotList.Add(goHeroSlot);

            TweenPosition tp = goHeroSlot.gameObject.GetComponent<TweenPosition>();
            // A tween already on the slot is kept as is. Only a newly added one gets this 5-unit
            // upward PingPong over 2 seconds, on a curve from (0,0) to (1,1).
            if(tp == null)
            {
                tp = goHeroSlot.gameObject.AddComponent<TweenPosition>();
                tp.from = goHeroSlot.transform.localPosition;
                tp.to = goHeroSlot.transform.localPosition + new Vector3(0, 5, 0);
                tp.duration = 2;
                tp.style = UITweener.Style.PingPong;
                tp.animationCurve = new AnimationCurve
                (
                    new Keyframe(0F,    0F, 0F, 0F), 
                    new Keyframe(1F,    1F, 0F, 0F)
                );
            }

            ++idx;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(this.gameObject, fcUIM_Shop_DragItemLegendRandomHero.BTN_REFRESH, ref this._btnRefresh);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label", ref this._lblDesct);
    }

    public void
    SetData(IxlaBex.LegendRandomShopInfo randomShopInfo, fcUIM_Shop_ItemInfo shopItemInfo)
    {
        this._lblDesct.text = shopItemInfo.m_strDesc;
        // Refresh is enabled only while buy_cnt is strictly below the configured count; with a
        // limit of 3, buy_cnt 2 enables it and 3 disables it.
        this._btnRefresh.isEnabled = randomShopInfo.buy_cnt < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iLegendRandomHeroBuyCount;

        // idx pairs the n-th slot with hero_info[n], so slot order decides which hero each slot
        // shows.
        int idx = 0;
        fcDataInfoCharacter dataInfo = null;
        foreach(GameObject go in _goHeroSlotList)
        {
            dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(randomShopInfo.hero_info[idx].hero_key, fcE_DATAINFO_TYPE.Character);
            if(dataInfo == null)
            {
                fcDebug.LogError("not found LegendRandomHero CharacterInfo. key(" + randomShopInfo.hero_info[idx].hero_key + ")");
                // idx still advances on a failed lookup, so later slots stay paired with their own
                // entries.
                ++idx;
                continue;
            }

            GameObject goHeroIcon = fcSingleton<fcUIManager>.Instance.FindChild(go, "HeroIcon");
            GameObject goHeroTexture = fcSingleton<fcUIManager>.Instance.FindChild(go, "Texture");
            // An existing child named Texture is detached and destroyed before the new icon is
            // created under HeroIcon.
            if(goHeroTexture != null)
            {
                goHeroTexture.transform.SetParent(null);
                GameObject.DestroyObject(goHeroTexture);
                goHeroTexture = null;
            }

            goHeroTexture = fcSingleton<fcUIManager>.Instance.CreateTexture(goHeroIcon, (dataInfo.m_strIconName + ".png"), false, false);
            goHeroTexture.GetComponent<UITexture>().depth = 8;

            // Any nonzero sold_out shows the marker and 0 hides it.
            fcSingleton<fcUIManager>.Instance.FindChild(go, "Soldout").SetActive(randomShopInfo.hero_info[idx].sold_out == 0 ? false : true);

            ++idx;
        }
    }
}
