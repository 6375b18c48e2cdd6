/*
 * One widget for a single player state: it shows the state's name and value, tints its button by
 * the value, and on click pushes "Event_ShowDetial" with "state" and its key for the detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 挂在在PlayerState下
/// </summary>
public class PlayerStateItem : MonoBehaviour 
{
	public Button btn;
	public Image btnImage;
	public Text nameText;
	public Text amountText;

	private string stateType; 
	private int stateMax;

	// Use this for initialization
	public void Init(string _stateType) 
	{
		stateType = _stateType;
		// Read once here; it is the divisor in every colour calculation.
		stateMax = GameManager.Instance.GetMaxState(stateType);
		//状态按钮 点击显示详情
		nameText.text = GlobalFunction.Instance.GetPlayerStateName(stateType);

		UpdateState();

		btn.onClick.AddListener(()=>
			{
				SoundManager.Instance.PlayAudio("pick");
				Singleton<EventManager>.Instance.PushEvent("Event_ShowDetial",null,"state",stateType);					 
			});
	}

	public void UpdateState()
	{
		var stateAmount = GameManager.Instance.GetPlayerStateAmount(stateType);
		//体温状态特殊处理
		if(stateType.Equals("temp"))
		{
			amountText.text = GlobalFunction.Instance.GetTempDataName(GameManager.Instance.GetTempDesc());
		}
		else
		{
			amountText.text = stateAmount.ToString();
		}

		//根据值的大小显示颜色深浅
		btnImage.color = GetStateColor(stateAmount);

	}

	private Color GetStateColor(int amount)
	{
		Color color;
		if(stateType.Equals("temp"))
		{
			// Temperature is shifted by 50 and clamped to 0..100; e.g. -20 becomes 30, and with
			// stateMax 100 red is (4650/100 + 100)/255 = 146/255 under integer division.
			int shiftedTemp = amount + 50;
			shiftedTemp = shiftedTemp < 0 ? 0 : shiftedTemp;
			shiftedTemp = shiftedTemp > 100 ? 100 : shiftedTemp;

			color = new Color((Mathf.Floor(Mathf.Abs(shiftedTemp) * 155 /stateMax )+100)/255f , (177f)/255f , (Mathf.Floor(Mathf.Abs(shiftedTemp) * 155 /stateMax )+255)/255f , 1f);
		}
		else
		{
			// Each channel grows linearly from its base with the value; e.g. amount 50 of 100
			// gives red (5950/100 + 43)/255 = 102/255.
			color = new Color((Mathf.Floor(Mathf.Abs(amount) * 119 /stateMax )+43)/255f , (Mathf.Floor(Mathf.Abs(amount) * 170 /stateMax )+14)/255f ,(Mathf.Floor(Mathf.Abs(amount) * 157 /stateMax )+11)/255f , 1f);
		}

		return color;
	}
}
