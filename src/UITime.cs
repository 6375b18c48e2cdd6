/*
 * Shows a timed wait bar that fills over _showTime seconds and then runs a callback. UpdateUI
 * reschedules itself with Invoke every rate seconds, adding rate to curTime on each step, until
 * curTime reaches showTime. The panel then hides and the stored callback runs. In DEBUG mode the
 * callback runs at once and no bar appears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITime : MonoBehaviour
{
    public Text tipText;
    public Text actionDescText;
    public Image timeBarImage;
    public GameObject uiTimeRoot;

    private float curTime;
    private float showTime;
    private Action callBack;
    /// <summary>
    /// Step size in seconds. Each step adds this amount whether or not that much time has actually
    /// passed.
    /// </summary>
    private float rate = 0.02f;
    private float lastShowAdTime = 0f;
    private float showAdInterval = 30f;

    public void Show(float _showTime, Action _callBack, string actionDesc = "")
    {
        if (Singleton<GameManager>.Instance.Mode.Equals("DEBUG"))
        {
            if(null != _callBack)
            {
                _callBack();
            }
            return;
        }
        Debug.Log("--------------------show time :" + Time.time);
        curTime = 0f;
        showTime = _showTime;
        callBack = _callBack;
        uiTimeRoot.SetActive(true);
        this.transform.SetAsLastSibling();
        tipText.text = Singleton<DBManager>.Instance.GetRandomTipData().Tip;
        actionDescText.text = actionDesc;
        // Called after showTime is set, so ShowAds checks the new duration.
        ShowAds();
        // A bar still running gives way to this one.
        CancelInvoke();
        UpdateUI();
    }

    void Hide()
    {
        showTime = 0;
        callBack = null;
        uiTimeRoot.SetActive(false);
        timeBarImage.fillAmount = 0;
        CancelInvoke();
        Debug.Log("--------------------hide time :" + Time.time);
    }

    void UpdateUI()
    {
        curTime += rate;
        // Example: for a 1-second bar, the first call from Show gives 0.02, then 0.04, and about
        // 50 steps reach 1. A showTime of 0 finishes on the first step.
        timeBarImage.fillAmount = curTime / showTime;

        if (curTime < showTime)
        {
            this.Invoke("UpdateUI", this.rate);
        }
        else
        {
            // Hidden first, so a callback that starts another bar keeps it.
            Action finished = callBack;
            Hide();
            if (null != finished)
            {
                finished();
            }
        }
    }

    void ShowAds()
    {
        // No interstitial shows before day 6. After that, one shows only for bars of at least 2
        // seconds, when more than 30 seconds have passed since the last one, and when Gad is set.
        // lastShowAdTime starts at 0, so none shows in the first 30 seconds of play.
        if (Singleton<GameManager>.Instance.day< 6)
        {
            return;
        }
        if (showTime >= 2 && Time.time - lastShowAdTime > showAdInterval && Singleton<SDKManager>.Instance.Gad)
        {
            lastShowAdTime = Time.time;
            Singleton<GadSDK>.Instance.ShowInterstitialAD();
        }
    }
}
