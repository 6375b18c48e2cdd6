/*
 * Shows a paged ad panel. BtnEvent loads the ad list from UIManager and wires the arrow and action
 * buttons. ShowAds opens the panel on a random entry, and the arrows step through the entries with
 * wrap-around. Each step loads the entry's sprite into the background and relabels the action
 * button. The shared curIndex decides what the action button opens before the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdsPanel : BasePanelUI
{
    //左翻页按钮
    public Button leftButton;
    //右翻页按钮
    public Button rightButton;
    //免费玩按钮
    public Button freePlayButton;
    //免费玩按钮文字
    public Text freeButtonText;

    //背景组件
    public BackgroundFitter background;

    public AdsPanelData[] data;

    /// <summary>
    /// Index of the entry on show; it changes only when UpdateBackground accepts an index.
    /// </summary>
    private int curIndex;

    public override void BtnEvent()
    {
        //广告数据
        this.data = UIManager.Instance.adsDataArray;
        base.BtnEvent();
        //左翻页按钮件
        leftButton.onClick.AddListener(() =>
        {
            MovePrevious();
        });
        //右翻页按钮件
        rightButton.onClick.AddListener(() =>
        {
            MoveNext();
        });
        //免费玩按钮
        freePlayButton.onClick.AddListener(() =>
        {
            FreePlayBtnClick();
        });
    }

    public void ShowAds()
    {
        // Nothing is shown until BtnEvent has supplied at least one entry.
        if (this.data == null || this.data.Length < 1)
        {
            return;
        }
        Show();
        // The integer Random.Range excludes its upper bound, so with 4 entries the starting index
        // is 0 to 3.
        UpdateBackground(UnityEngine.Random.Range(0, data.Length));
    }
    //更新背景图片
    private void UpdateBackground(int index)
    {
        // Out-of-range or null entries are ignored, and curIndex keeps its old value.
        if (index < data.Length && data[index] != null)
        {
            Sprite sprite = Resources.Load<Sprite>(data[index].imagePath);
            background.SetImageSize(sprite);
            curIndex = index;
            UpdateFreeButton(index);
        }
    }
    //更新免费按钮
    private void UpdateFreeButton(int index)
    {
        if (index < data.Length && data[index] != null)
        {
            // QUN entries get their own label; every other tip type shares the free-play label.
            if (data[index].tipType == ETipType.QUN)
            {
                freeButtonText.text = "加群";
            }
            else
            {
                freeButtonText.text = "免费玩";
            }
        }
    }

    private void MoveNext()
    {
        // Wraps forward: with 3 entries, index 2 moves to 0.
        if (curIndex + 1 < data.Length)
        {
            UpdateBackground(curIndex + 1);
        }
        else
        {
            UpdateBackground(0);
        }
    }
    private void MovePrevious()
    {
        // Wraps backward: from index 0 it moves to the last entry.
        if (curIndex - 1 < 0)
        {
            UpdateBackground(data.Length - 1);
        }
        else
        {
            UpdateBackground(curIndex - 1);
        }
    }

    /// <summary>
    /// 免费玩按钮
    /// </summary>
    private void FreePlayBtnClick()
    {
        AdsPanelData _data = data[curIndex];
        if (_data.tipType == ETipType.APP_STORE)
        {
            Util.OpenOnMarket(_data.appID);
        }
        else if (_data.tipType == ETipType.WEB)
        {
            Application.OpenURL(_data.url);
        }
        else if (_data.tipType == ETipType.QUN)
        {
            Application.OpenURL(_data.url);
        }
        // The panel closes after every click, whatever the tip type.
        OnClose();
    }
}
[System.Serializable]
public class AdsPanelData
{
    public ETipType tipType;
    public EGameType gameType;
    public string appID;
    public string url;
    public string imagePath;

    public AdsPanelData(ETipType _tipType, EGameType _gameType, string _appID, string _url, string _imagePath)
    {
        tipType = _tipType;
        gameType = _gameType;
        appID = _appID;
        url = _url;
        // The folder is prefixed here, so Resources.Load in UpdateBackground receives a path
        // relative to Resources.
        imagePath = "UI/Art/AdsImage/" + _imagePath;
    }
}
