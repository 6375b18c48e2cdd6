/*
 * Fills one game entry with its name, introduction and icon. The button label depends on the
 * system language and on whether the entry is the running game. The button passes the entry to
 * Main.Instance.OpenGameOnMarket.
 */
using UnityEngine;
using UnityEngine.UI;

public class BriveBexItem : MonoBehaviour
{
    public Button btn;
    public Image icon;
    public Text name;
    public Text introduce;
    public Text btnText;

    private EGameType gameType;

    private BriveBexData data = null;
    // Use this for initialization
    void Start()
    {
        // The listener reads data only when clicked, so it uses whatever Init last set.
        BtnEvent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(BriveBexData _data)
    {
        this.data = _data;
        name.text = data.name;
        introduce.text = data.introduce;
        icon.sprite = UIManager.Instance.GetGameIcon(data.iconName);
        // All three Chinese language values get the Chinese labels; every other language gets
        // English.
        if (Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            // An entry for the game now running gets the rating label instead of the free-play
            // label.
            if (data.gameType == Main.Instance.gameType)
            {
                btnText.text = "评价";
            }
            else
            {
                btnText.text = "免费玩";
            }
        }
        else
        {
            if (data.gameType == Main.Instance.gameType)
            {
                btnText.text = "Rate Us";
            }
            else
            {
                btnText.text = "Free Play";
            }
        }
    }

    private void BtnEvent()
    {
        btn.onClick.AddListener(() =>
        {
            Main.Instance.OpenGameOnMarket(data);
        });
    }
}
