/*
 * Reusable modal message box with one or two buttons. Each Show method stores its callbacks, sets
 * the text and brings the box to the front. A button press plays a sound, runs its stored callback
 * if one is set, then hides the box.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class UIBox : MonoBehaviour
{

    public GameObject uiBoxRoot;
    public Text contentText;
    public Button okBtn;
    public Text okBtnText;
    public Text cancelBtnText;
    public Button cancelBtn;
    /// <summary>
    /// Callbacks are replaced by each Show call and kept until the next one.
    /// </summary>
    private Action OKCallBack;
    private Action CancelCallBack;


    // Use this for initialization
    void Start()
    {
        BtnEvent();
        okBtnText.text = Localization.Instance.GetString("btn_ok");
        cancelBtnText.text = Localization.Instance.GetString("btn_cancel");


    }

    private void BtnEvent()
    {
        okBtn.onClick.AddListener(OnOKBtnClick);
        cancelBtn.onClick.AddListener(OnCancelBtnClick);
    }

    private void OnOKBtnClick()
    {
        SoundManager.Instance.PlayAudio("pick", false, 1);
        if (OKCallBack != null)
        {
            OKCallBack();
        }
        Hide();
    }

    private void OnCancelBtnClick()
    {
        SoundManager.Instance.PlayAudio("pick", false, 1);
        if (CancelCallBack != null)
        {
            CancelCallBack();
        }
        Hide();
    }

    private void Show()
    {
        uiBoxRoot.SetActive(true);
        transform.SetAsLastSibling();
    }

    private void Hide()
    {
        uiBoxRoot.SetActive(false);
    }

    public void ShowMessageOneBtn(string content, Action callBack, string _okText)
    {
        OKCallBack = callBack;
        contentText.text = content;
        // The cancel button is hidden, so a CancelCallBack left from an earlier two-button call
        // cannot fire.
        cancelBtn.gameObject.SetActive(false);
        // A null or empty label shows the localized default.
        okBtnText.text = string.IsNullOrEmpty(_okText) ? Localization.Instance.GetString("btn_ok") : _okText;

        Show();
    }

    /// <summary>
    /// The cancel callback defaults to null, in which case Cancel just closes the box.
    /// </summary>
    public void ShowMessageTwoBtn(string content, string ok, string cancel, Action _okCallBack, Action _cancelCallBack = null)
    {
        OKCallBack = _okCallBack;
        CancelCallBack = _cancelCallBack;
        cancelBtn.gameObject.SetActive(true);
        contentText.text = content;
        okBtnText.text = string.IsNullOrEmpty(ok) ? Localization.Instance.GetString("btn_ok") : ok;
        cancelBtnText.text = string.IsNullOrEmpty(cancel) ? Localization.Instance.GetString("btn_cancel") : cancel;
        
        Show();
    }
}
