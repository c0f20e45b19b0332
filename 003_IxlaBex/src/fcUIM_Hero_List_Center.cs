/*
 * Shows a 3D preview of the hero whose list item enters this object's trigger collider, rendered
 * by one shared camera into a render texture that is placed on the selected list item.
 * OnTriggerEnter stores the item, clears the spawn point, selects the hero in the active drag
 * panel and schedules PrevCharcter half a second later. PrevCharcter loads the model, turns the
 * camera on, poses it and allows Update to recenter. Update picks the first hero once the list has
 * loaded, then keeps the drag camera's spring target on the panel's center x.
 */
using UnityEngine;

public class fcUIM_Hero_List_Center : MonoBehaviour
{
    /* UI */
    static Camera _Camera = null;
    GameObject _goSpawn;
    GameObject _goSpawnParent;
    fcUIM_Hero_DragItemInfo_New _info;
    SpringPosition _sp;
    /// <summary>
    /// False from a trigger entry until PrevCharcter finishes, so Update does not recenter while
    /// the model is still loading.
    /// </summary>
    bool _bUpdate;
    /// <summary>
    /// Set after the first hero is picked automatically. OnDisable and Reset clear it, so the list
    /// auto-selects again on the next pass.
    /// </summary>
    bool _bListOpen;
    Collider _target;
    /// <summary>
    /// Starts at 10 and grows by Time.deltaTime each frame. OnDisable and Reset set it back to 10,
    /// and OnTriggerEnter ignores entries while it is below 0.5.
    /// </summary>
    float _fDelayTime = 10.0f;
    void Awake()
    {
        GameObject goPreview = GameObject.Find("Preview");
        _goSpawnParent = fcUIManager.Instance.FindChild(goPreview, "CharacterPreview");
        _goSpawn = fcUIManager.Instance.FindChild(_goSpawnParent, "3DSpawn");

        if (_Camera == null)
        {
            fcUIManager.Instance.FindComponent<Camera>(_goSpawnParent, "HeroListCamera", ref _Camera, false);
            fcUIManager.Instance.SetActive(_Camera.gameObject, false);

            // The texture is 256 by 400 with a depth value of 8. It lives on the static camera, so
            // each list item that gets it shows the same image.
            _Camera.targetTexture = new RenderTexture(256, 400, 8);
            _Camera.targetTexture.name = "HeroList_TargetTexture";
        }
    }

    /// <summary>
    /// Also called directly: Update passes the first hero's collider, and Reset passes the last
    /// stored collider.
    /// </summary>
    void OnTriggerEnter(Collider target)
    {
        // Stored before the null check so that Reset can replay the latest entry.
        _target     = target;

        if (_target == null)
            return;
        if (_fDelayTime < 0.5f)
            return;

        fcUIM_Hero_DragItemInfo_New info   = target.gameObject.GetComponent<fcUIM_Hero_DragItemInfo_New>();

        if (info == null)
            return;

        _info       = info;


        // Clears the previous preview model before a new one is loaded under the spawn point.
        foreach (Transform child in _goSpawn.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        // In friend mode the visit UI's drag panel is used, otherwise the hero UI's panel.
        // PrevCharcter and Update make the same choice.
        if ( fcUIManager.m_VisitUI.p_bFriendMode == false )
        {
            fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.RefreshSize();
            fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(info.p_co, true);
            _sp         = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.m_goDragCam.GetComponent<SpringPosition>();
        }
        else
        {
            fcUIManager.m_VisitUI.p_scHeroListDragPanel.RefreshSize();
            fcUIManager.m_VisitUI.p_scHeroListDragPanel.SetSelectHero(info.p_co, true);
            _sp         = fcUIManager.m_VisitUI.p_scHeroListDragPanel.m_goDragCam.GetComponent<SpringPosition>();
        }


        _info.ShowSelectMark(true);
        _info.gameObject.transform.localScale   = new Vector3(0.95f, 0.95f, 0.95f);

        // The equip arrow appears only while the inventory panel has an item selected.
        if(fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem != null)
            _info.ShowEqutpItemArrow(true);

        _bUpdate    = false;
        fcUIManager.Instance.SetActive(_goSpawnParent, true);

        // Cancel, then invoke, so rapid entries load just once. For example, crossing three items
        // within 0.5 seconds loads only the last one stored in _info.
        CancelInvoke("PrevCharcter");
        Invoke("PrevCharcter", 0.5f);
    }

    void OnEnable()
    {
        if (_Camera != null && fcUIManager.m_VisitUI != null)
        {
            if ( fcUIManager.m_VisitUI.p_bFriendMode == false )
            {
                _Camera.backgroundColor = new Color(104.0f / 255.0f, 102.0f / 255.0f, 104.0f / 255.0f); ;
            }
            else
            {
                _Camera.backgroundColor = new Color(44.0f / 255.0f, 75.0f / 255.0f, 113.0f / 255.0f); ;
            }
        }
    }


    void OnDisable()
    {
        _bListOpen  = false;
        _fDelayTime = 10.0f;

        if(_Camera != null)
            fcUIManager.Instance.SetActive(_Camera.gameObject, false);

        fcUIManager.Instance.SetActive(_goSpawnParent, false);
        CancelInvoke("PrevCharcter");
    }

    /// <summary>
    /// Clears the hero texture and destroys the current model. It then replays OnTriggerEnter with
    /// the last collider, which reloads the preview after 0.5 seconds.
    /// </summary>
    public void Reset()
    {
        _bListOpen  = false;
        _fDelayTime = 10.0f;

        fcUIManager.Instance.SetActive(_goSpawnParent, false);

        if (_info != null && _info.p_co != null)
        {
            _info.ClearHeroTexture();

            if (_info.p_co != null)
                _info.p_co.DestroyGameObject();
        }



        OnTriggerEnter(_target);
    }

    /// <summary>
    /// Depends on _info having been set by OnTriggerEnter. The camera is switched on even when p_co
    /// is null.
    /// </summary>
    void PrevCharcter()
    {
        fcUIManager.Instance.SetActive(_Camera.gameObject, true);
        if (_info.p_co == null)
            return;

        GameObject goHeroprev   = fcGameManager.Instance.LoadCharacter(_info.p_co.p_CharacterData.m_CharacterData, _goSpawn.transform);
        g_EffectManager.CreateShadow(_goSpawn, goHeroprev.transform.localScale);
        // Kept on the character object so that Reset can remove it through DestroyGameObject.
        _info.p_co.m_GameObject = goHeroprev;
        _info.p_co.TranscendEffect(true);

        if (fcUIManager.m_VisitUI.p_bFriendMode == false)
        {
            fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.SetHeroTexture(_Camera.targetTexture);
        }
        else
        {
            fcUIManager.m_VisitUI.p_scHeroListDragPanel.p_SelectItem.SetHeroTexture(_Camera.targetTexture);
        }



        // Camera pose is looked up by the character key. With no data, the camera keeps its last
        // pose. The rotation is reset to identity before Rotate, so the stored angles are absolute
        // and not added to the previous pose.
        fcDataInfoHeroCameraSetting cameraData = fcSingleton<fcMainSceneManager>.Instance.GetHeroCameraData(_info.p_co.p_CharacterData.m_CharacterData.m_iKey);
        if (cameraData != null)
        {
            _Camera.transform.localPosition = cameraData.m_vPos;
            _Camera.transform.rotation      = Quaternion.identity;
            _Camera.transform.Rotate(cameraData.m_vRot);
        }

        _bUpdate    = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Auto-selection runs only once the hero UI exists, its panel has finished loading and the
        // spawn point is empty.
        if (_bListOpen == false && fcUIManager.m_HeroNewUI != null && fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.m_bEndLoading)
        {
            if (_goSpawn != null && _goSpawn.transform.childCount == 0)
            {
                fcUIM_Hero_DragItemInfo_New info    = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.GetFirstHero();
                if (info != null)
                {
                    // Goes through the item's collider so the trigger path is reused unchanged.
                    OnTriggerEnter(info.gameObject.collider);
                    _bListOpen  = true;
                }
            }
        }

        _fDelayTime += Time.deltaTime;

        if (_bUpdate == false || _sp == null)
            return;

        // Only x is replaced. For example, a target of (120, 40, 0) with a center x of 0 becomes
        // (0, 40, 0). The spring is then re-enabled on every frame.
        Vector3 vTarget     = _sp.target;

        float fCenterX      = 0.0f;

        if (fcUIManager.m_VisitUI.p_bFriendMode == false)
        {
            if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem == null)
                return;

            fCenterX    = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.m_vCenter.x;
        }
        else
        {
            if (fcUIManager.m_VisitUI.p_scHeroListDragPanel.p_SelectItem == null)
                return;

            fCenterX    = fcUIManager.m_VisitUI.p_scHeroListDragPanel.m_vCenter.x;
        }
        vTarget.x           = fCenterX;
        _sp.target          = vTarget;
        _sp.enabled         = true;
    }
}
