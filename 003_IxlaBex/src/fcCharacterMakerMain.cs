/*
 * Drives the character viewer scene. Awake sets up the resource manager and loads cut-scene data.
 * Releasing the left mouse button raycasts into the scene, and an object that is hit and has an
 * Animation component gets an fcCharacterRenderUI, built once and cached for that object. OnGUI
 * then draws the selected one.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcCharacterMakerMain : MonoBehaviour
{
    Dictionary<GameObject, fcCharacterRenderUI> m_mapCharacterUI = new Dictionary<GameObject, fcCharacterRenderUI>();
    fcCharacterRenderUI _selectRenderUI;

    void Awake() {
        fcResourceManager.Instance.Init();

        fcCutSceneManager.Instance.LoadData();
    }

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) == false)
                return;

            if ( hit.collider.gameObject.GetComponent<Animation>() == null )
                return;

            // The first click builds the UI, whose constructor adds an fcAnimationController if
            // there is none, so the lookup below finds it and loads it with an empty name. Later
            // clicks only reselect the cached UI.
            if ( !m_mapCharacterUI.ContainsKey(hit.collider.gameObject) )
            {
                fcCharacterRenderUI renderUI = new fcCharacterRenderUI(hit.collider.gameObject);
                m_mapCharacterUI.Add(hit.collider.gameObject, renderUI);
                _selectRenderUI = renderUI;

                fcAnimationController controller = hit.collider.gameObject.GetComponent<fcAnimationController>();
                if ( controller != null )
                    controller.LoadData(string.Empty);
            }
            else
            {
                _selectRenderUI = m_mapCharacterUI[hit.collider.gameObject];
            }
        }
    }

    void OnGUI()
    {
        if (_selectRenderUI == null)
            return;

        float fStartY = 10.0f;
        _selectRenderUI.RenderUI(fStartY);
    }
}
