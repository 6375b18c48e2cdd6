/*
 * Builds the settings panel: Start fills every label from Localization and wires each button and
 * toggle to its handler, Show opens the panel and copies the current save and sound flags into the
 * toggles, and each handler plays the "pick" sound before acting. The restart button asks for
 * confirmation in a two-button message box, and only on confirm does it wipe all PlayerPrefs,
 * close the panel and reset game data through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour 
{
    public Text testTipText;
    public GameObject uiSettingRoot;

    public Button moreGameBtn;
    public Text moreGameBtnText;

    public Button rateUsBtn;
    public Text rateUsBtnText;

    public Button qqBtn;
    public Text qqBtnText;

    public Button restartGame;
    public Text restartGameText;

    public Button saveBtn;
    public Text saveBtnText;

    public Button backBtn;
    public Text backBtnText;

    public Toggle saveToggle;
    public Text saveToggleText;

    public Toggle soundToggle;
    public Text soundToggleText;

    void Start()
    {
        testTipText.text = Singleton<Localization>.Instance.GetString("test_tip");

        moreGameBtnText.text = Singleton<Localization>.Instance.GetString("setting_more");
        rateUsBtnText.text = Singleton<Localization>.Instance.GetString("setting_rate");
        qqBtnText.text = Singleton<Localization>.Instance.GetString("setting_qq");
        saveToggleText.text = Singleton<Localization>.Instance.GetString("setting_save");
        soundToggleText.text = Singleton<Localization>.Instance.GetString("setting_sound");
        backBtnText.text = Singleton<Localization>.Instance.GetString("back");
        saveBtnText.text = Singleton<Localization>.Instance.GetString("setting_save_game");
        restartGameText.text = Singleton<Localization>.Instance.GetString("setting_clean_game");
        // Handlers are attached only here, and Unity calls Start a single time per component, so
        // each listener is registered once.
        BtnEvent();
    }

    void BtnEvent()
    {
        qqBtn.onClick.AddListener(QQBtnPress);
        moreGameBtn.onClick.AddListener(MoreGameBtnPress);
        rateUsBtn.onClick.AddListener(RateUsBtnPress);

        saveToggle.onValueChanged.AddListener(ToggleSaveEvent);
        soundToggle.onValueChanged.AddListener(ToggleSoundEvent);
        saveBtn.onClick.AddListener(SaveGameBtnPress);
        backBtn.onClick.AddListener(Hide);
        restartGame.onClick.AddListener(ReStartBtnPress);
    }

    public void Show()
    {
        this.uiSettingRoot.SetActive(true);
        // Setting isOn to a value that differs from the toggle's current state makes Unity raise
        // onValueChanged, so ToggleSaveEvent or ToggleSoundEvent also runs here, playing the click
        // sound and applying the same value again.
        this.saveToggle.isOn = Singleton<GameManager>.Instance.GoOutSave;
        this.soundToggle.isOn = Singleton<SoundManager>.Instance.SoundOpen;
        // Moving to the last sibling draws this panel above the other UI under the same parent.
        this.transform.SetAsLastSibling();
    }

    void Hide()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        uiSettingRoot.SetActive(false);
    }

    void QQBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        Util.JionQQ();
    }

    void MoreGameBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        // Opens a fixed external web page through the platform's default handler.
        Application.OpenURL("http://moregames.example/post/more-games");
    }

    void RateUsBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        Util.OpenOnMarket(Application.identifier);
    }

    void ToggleSaveEvent(bool save)
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        // The flag is only stored on GameManager, and Show reads it back to set the toggle.
        Singleton<GameManager>.Instance.GoOutSave = save;
    }

    void ToggleSoundEvent(bool sound)
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        // True resumes sound and false stops it through SoundManager, and the toggle is set again
        // from SoundOpen on the next Show.
        if (sound)
        {
            Singleton<SoundManager>.Instance.ResumeSound();
        }
        else
        {
            Singleton<SoundManager>.Instance.StopSound();
        }
    }

    void SaveGameBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio("pick", false, 1f);
        Singleton<GameManager>.Instance.SavePlayerData();
    }

    void ReStartBtnPress()
    {
        // The cancel callback is null, so cancelling only closes the box, and the lambda runs only
        // when the confirm button is pressed.
        Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(Singleton<Localization>.Instance.GetString("tip_restart_game"), Singleton<Localization>.Instance.GetString("btn_ok"), Singleton<Localization>.Instance.GetString("btn_cancel"), () => 
        {
            //清除本地储存
            PlayerPrefs.DeleteAll();
            //关闭设置界面
            this.Hide();
            //清除玩家现有游戏数据
            Singleton<GameManager>.Instance.RestoeGameData();
        }, null);
    }
}
