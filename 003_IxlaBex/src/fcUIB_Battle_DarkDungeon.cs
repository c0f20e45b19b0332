/*
 * Shows the dark dungeon floor and a countdown label refreshed every second. Awake finds the
 * labels and makes sure the time label has a red-to-white color pulse and a 1-to-1.5 scale pulse,
 * adding them only if they are missing. Init sets the floor, restarts the once-per-second
 * UpdateTime and turns the pulses off; UpdateTime turns them on when under 60 seconds remain.
 */
using UnityEngine;

public class fcUIB_Battle_DarkDungeon : MonoBehaviour {
    #region 멤버변수
    private UILabel _lbTime = null;
    private TweenColor _tweenColor = null;
    private TweenScale _tweenScale = null;

    private UILabel _lbFloor = null;
    #endregion

    #region Unity API

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Time", ref _lbTime);
        _tweenColor = _lbTime.gameObject.GetComponent<TweenColor>();
        if (null == _tweenColor)
        {
            _tweenColor = _lbTime.gameObject.AddComponent<TweenColor>();
            _tweenColor.method = UITweener.Method.Linear;
            _tweenColor.style = UITweener.Style.PingPong;
            _tweenColor.from = new Color(1f, 0f, 0f, 1f);
            _tweenColor.to = new Color(1f, 1f, 1f, 1f);
            _tweenColor.duration = 0.3f;
        }

        _tweenScale = _lbTime.gameObject.GetComponent<TweenScale>();
        if (_tweenScale == null)
        {
            _tweenScale = _lbTime.gameObject.AddComponent<TweenScale>();
            _tweenScale.from = new Vector3(1, 1, 1);
            _tweenScale.to = _tweenScale.from * 1.5f;
            _tweenScale.style = UITweener.Style.PingPong;
            _tweenScale.duration = 0.3f;
            _tweenScale.method = UITweener.Method.Linear;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "FloorLabel", ref _lbFloor);
    }
    #endregion

    #region Custom 함수

    public void Init()
    {
        // The floor shown is the cleared count plus one; 4 cleared shows floor 5.
        _lbFloor.text = fcSingleton<fcGameText>.Instance.GetText("Floor").Replace("{Value}", (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon + 1).ToString());

        // Cancelling first stops repeated Init calls from stacking several timers.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
        ResetTime();
    }
    private void UpdateTime()
    {
        float fRestTime = fcBattleManager.Instance.m_fDarkDungeonBattleTime;
        if (0f < fRestTime)
        {
            int h, m, s, c;
            fcFormula.ConvertTimeInfoSeconds((int)fRestTime, out h, out m, out s, out c);
            // D2 pads the second value to two digits, so 5 shows as "05".
            _lbTime.text = s.ToString() + ":" + string.Format("{0:D2}", c);
            // With 45.7 s left, 45 is passed to the converter, and since that is under 60 the
            // warning pulse is switched on.
            if (60f > fRestTime)
            {
                ResetTime(true);
            }
        }
        else
        {
            _lbTime.text = "0 : 00";
            ResetTime();
        }
    }


    private void ResetTime(bool bEnable = false)
    {
        // Each tween is reset only when its enabled state changes, so the per-second calls with
        // true do not restart a running pulse.
        if (_tweenColor.enabled != bEnable)
        {
            _tweenColor.ResetToBeginning();
            _tweenColor.enabled = bEnable;
        }
        if (_tweenScale.enabled != bEnable)
        {
            _tweenScale.ResetToBeginning();
            _tweenScale.enabled = bEnable;
        }

        // Stopping a tween leaves the label mid-pulse, so scale and color are set back by hand.
        if (!bEnable)
        {
            _lbTime.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            _lbTime.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    #endregion
}
