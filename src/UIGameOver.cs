/*
 * Game-over panel. Show writes the localised reason and brings the panel to the front. Replay
 * deletes all PlayerPrefs and then calls RestoeGameData. Continue calls RestoeGameData without
 * deleting anything: straight away if no ad is ready, otherwise only after the player confirms and
 * the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// 游戏结束UI
/// </summary>
public class UIGameOver : MonoBehaviour {

    /// <summary>
    /// 游戏结束提示
    /// </summary>
    public Text gameOverTipText;
    /// <summary>
    /// 原因
    /// </summary>
    public Text reasonText;
    /// <summary>
    /// 重新开始
    /// </summary>
    public Button replayBtn;
    /// <summary>
    /// 重新开始文本
    /// </summary>
    public Text replayBtnText;
    /// <summary>
    /// 继续
    /// </summary>
    public Button continueBtn;
    /// <summary>
    /// 继续文本
    /// </summary>
    public Text continumBtnText;

    /// <summary>
    /// 自身
    /// </summary>
    public GameObject uiGameOverRoot;

    void Start() {
        //文本国际化
        gameOverTipText.text = Singleton<Localization>.Instance.GetString("gameover");
        replayBtnText.text = Singleton<Localization>.Instance.GetString("replay");
        continumBtnText.text = Singleton<Localization>.Instance.GetString("continue");

        BtnEvent();
    }

    void BtnEvent() {
        replayBtn.onClick.AddListener(ReplayBtnPress);
        continueBtn.onClick.AddListener(ContinueBtnPress);
    }

    /// <summary>
    /// 重玩按钮按下
    /// </summary>
    void ReplayBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        //重置游戏数据
        PlayerPrefs.DeleteAll();
        // PlayerPrefs.DeleteAll removes every key the app has stored, not only game progress,
        // before the game data is restored.
        Hide();
        Singleton<GameManager>.Instance.RestoeGameData();
    }

    /// <summary>
    /// 继续按钮按下
    /// </summary>
    void ContinueBtnPress() {
        //声音
        Singleton<SoundManager>.Instance.PlayAudio("pick", false);

        // When an ad is ready the player must confirm first. Cancel passes a null callback and
        // does nothing, so the panel stays open.
        if (Singleton<UnityAdsSDK>.Instance.AdsIsReady()) {
            Singleton<UICtrl>.Instance.box.ShowMessageTwoBtn(Singleton<Localization>.Instance.GetString("tip_viewads_restartgame"), Singleton<Localization>.Instance.GetString("btn_ok"), Singleton<Localization>.Instance.GetString("btn_cancel"),
                () => {
                    Singleton<UnityAdsSDK>.Instance.ShowUnityAds(showResult => {
                        // Only a finished ad continues the game. A failed or skipped ad shows a
                        // one-second tip and leaves the panel up for another try.
                        if (showResult == ShowResult.Finished) {
                            //隐藏自身
                            Hide();
                            Singleton<GameManager>.Instance.RestoeGameData();
                        }
                        else if (showResult == ShowResult.Failed) {
                            Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_ads_failed"), 1f);
                        }
                        else if (showResult == ShowResult.Skipped) {
                            Singleton<GlobalFunction>.Instance.ShowTip(Singleton<Localization>.Instance.GetString("tip_ads_skipped"), 1f);
                        }
                    });
                }, null);
        }
        else {
            // With no ad ready the game continues at once and PlayerPrefs are kept, which is what
            // separates this from replay.
            Hide();
            Singleton<GameManager>.Instance.RestoeGameData();
        }
    }

    public void Show(string reason) {
        // The reason string is placed into the localised "because" format.
        reasonText.text = string.Format(Singleton<Localization>.Instance.GetString("because"), reason);

        transform.SetAsLastSibling();

        uiGameOverRoot.SetActive(true);
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    void Hide() {
        uiGameOverRoot.SetActive(false);
    }
}
