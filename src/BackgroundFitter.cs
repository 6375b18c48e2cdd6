using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Background image that is sized to cover its parent while keeping the sprite's aspect ratio.
/// </summary>
[RequireComponent(typeof(Image))]
public class BackgroundFitter : MonoBehaviour
{
	/// <summary>
	/// A null sprite clears the image and leaves the size as it is.
	/// </summary>
	public void SetImageSize(Sprite sprite)
	{
		GetComponent<Image>().sprite = sprite;
		if (sprite == null)
		{
			return;
		}

		RectTransform rectTransform = transform as RectTransform;
		RectTransform parent = transform.parent as RectTransform;
		float width = sprite.rect.width;
		float height = sprite.rect.height;
		// Scaled by the larger of the two ratios, so the image covers the parent on both axes,
		// e.g. a 100x50 sprite in a 300x300 parent becomes 600x300.
		Vector2 area = parent.rect.size;
		float scale = Mathf.Max(area.x / width, area.y / height);
		rectTransform.sizeDelta = new Vector2(width * scale, height * scale);
	}
}
