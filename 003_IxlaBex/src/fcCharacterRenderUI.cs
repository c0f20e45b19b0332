/*
 * Debug panel for one character, drawn from OnGUI. A combo box lists the object's animation
 * states, and picking one plays it through fcAnimationController. A slider at the bottom shows
 * playback time, or lets the user scrub the time while paused. Pausing sets the state's speed to 0
 * and does not stop the clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcCharacterRenderUI
{
    private float fSliderTime = 0.0f;
    private GameObject gameObject = null;
    private fcAnimationController animController = null;
    private AnimationState animState = null;
    private ComboBox comboAnimation = new ComboBox();
    private List<GUIContent> listAnimContent = new List<GUIContent>();
    /// <summary>
    /// Built from the screen size at construction, so a later resize is not reflected.
    /// </summary>
    private Rect sliderRect = new Rect(30, Screen.height - 50, Screen.width - 70, 10);

    private int selectAni = -1;
    private bool bPlay = true;

    private string playName = string.Empty;


    public fcCharacterRenderUI(GameObject goObject)
    {
        gameObject = goObject;
        int iAnimationCount = 0;
        // Enumerating an Animation gives its AnimationState entries, and their order here sets the
        // combo indices held in selectAni.
        foreach (AnimationState state in gameObject.GetComponent<Animation>())
        {
            listAnimContent.Add(new GUIContent(state.name));
            iAnimationCount++;
        }

        animController = gameObject.GetComponent<fcAnimationController>();
        if (animController == null)
            animController = gameObject.AddComponent<fcAnimationController>();
    }

    public void RenderUI(float fStartY)
    {
        fStartY = AnimationAndMode(fStartY) + 10;

        RenderSlider();
    }

    private float AnimationAndMode(float fStartY)
    {
        int selAni =
        comboAnimation.List(new Rect(10, fStartY, 150, 20), selectAni == -1 ? "Animation" : listAnimContent[selectAni].text,
        listAnimContent.ToArray());
        // -1 means nothing has been chosen yet.
        if (selAni == -1)
            return fStartY + 20;

        if (selectAni != selAni)
        {
            string str = listAnimContent[selAni].text;
            int iIndex = str.LastIndexOf('_');
            // The controller is asked for the suffix after the last '_', so state "Hero_Run" plays
            // "Run".
            playName = str.Substring(iIndex + 1);

            animState = animController.Play(playName);
            selectAni = selAni;
            fSliderTime = 0.0f;
            // Applies the current pause state to the new clip.
            animState.speed = bPlay ? 1.0f : 0.0f;
        }
        else
        {
            if (animState != null)
            {
                // Restarts the clip when it is no longer playing or has passed its end, so the
                // viewer keeps looping it.
                if (!gameObject.GetComponent<Animation>().IsPlaying(listAnimContent[selAni].text)
                        || animState.normalizedTime > 1.0f)
                {
                    gameObject.GetComponent<Animation>().Stop();
                    animController.Play(playName);
                }
            }
        }
        return fStartY + 20;
    }

    private void RenderSlider()
    {
        if (selectAni == -1)
            return;

        if (GUI.Button(new Rect(5, Screen.height - 55, 20, 20), bPlay ? "||" : ">"))
        {
            bPlay = !bPlay;
            // Saves the current time so the scrub slider starts where playback paused.
            fSliderTime = animState.time;
            animState.speed = bPlay ? 1.0f : 0.0f;
        }

        if (bPlay)
            GUI.HorizontalSlider(sliderRect, animState.time, 0.0f, animState.length);
        else
        {
            // While paused, dragging writes the slider value back into the state time.
            fSliderTime = GUI.HorizontalSlider(sliderRect, fSliderTime, 0.0f, animState.length);
            animState.time = fSliderTime;
        }
    }
}
