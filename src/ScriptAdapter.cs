/*
 * Adjusts RectTransforms once at Start to fit the screen, using a ScreenAdapterManager that must
 * be assigned whenever entries exist. Each entry switches on independent adjustments. Resolution
 * scale sets localScale outright, while the resolution position, size and offset deltas are added
 * to the current values. When the device model has a safe-area row, a safe-area pass follows: it
 * multiplies the scale just set and adds its own deltas. Every adjustment applies once, so the
 * values edited in the prefab are the base that the deltas extend.
 */
using UnityEngine;

/// <summary>
/// Unity allows only one of these per GameObject, so all of a prefab's entries live in one array.
/// </summary>
[DisallowMultipleComponent]
public class ScriptAdapter : MonoBehaviour
{
    public ScreenAdapterManager screenAdapterManager;

    [Header("单个预制体适配用一个组件")]
    [SerializeField]
    private StructAdapter[] adapter_array;

    public ScreenAdapterManager ScreenAdapterManager
    {
        get { return screenAdapterManager; }
        set { screenAdapterManager = value; }
    }

    void Start()
    {
        // With no entries there is nothing to adjust, and the manager is never touched.
        if (adapter_array == null || adapter_array.Length == 0)
        {
            return;
        }
        // Asked once, so every entry sees the same answer.
        bool is_safe_area_fit = ScreenAdapterManager.IsNeedFitSafeArea();
        for (int i = 0; i < adapter_array.Length; i++)
        {
            // Empty slots, and entries without a RectTransform, are skipped.
            if (null == adapter_array[i])
            {
                continue;
            }
            if (null != adapter_array[i].rect_transform)
            {
                //缩放
                if (adapter_array[i].screen_scale_on)
                {
                    // Replaces localScale instead of multiplying it: a matching scale of 0.9 gives
                    // (0.9, 0.9, 0.9) whatever the previous scale. The width_ value is passed as
                    // the wide-screen target.
                    Vector3 scale = Vector3.one * ScreenAdapterManager.GetMatchingScale(adapter_array[i].long_screen_scale, adapter_array[i].width_screen_scale);
                    if (adapter_array[i].rect_transform.localScale != scale)
                    {
                        adapter_array[i].rect_transform.localScale = scale;
                    }
                }

                //位置偏移
                if (adapter_array[i].screen_position_on)
                {
                    // long_ values are the narrow targets and width_ values the wide ones; a
                    // blended result of (20, 0) moves the element 20 units along x.
                    Vector2 position = ScreenAdapterManager.GetMatchingDifPosition(adapter_array[i].long_screen_position, adapter_array[i].width_screen_position);
                    if (position.x != 0f || position.y != 0f)
                    {
                        Vector2 anchored_position = adapter_array[i].rect_transform.anchoredPosition;
                        adapter_array[i].rect_transform.anchoredPosition = new Vector2(anchored_position.x + position.x, anchored_position.y + position.y);
                    }
                }

                //宽度高度适配
                if (adapter_array[i].screen_width_heigh_on)
                {
                    // The same blended delta is added to sizeDelta, growing or shrinking the rect
                    // relative to its anchors.
                    Vector2 position = ScreenAdapterManager.GetMatchingDifPosition(adapter_array[i].long_screen_wh, adapter_array[i].width_screen_wh);
                    if (position.x != 0f || position.y != 0f)
                    {
                        Vector2 size_delta = adapter_array[i].rect_transform.sizeDelta;
                        adapter_array[i].rect_transform.sizeDelta = new Vector2(size_delta.x + position.x, size_delta.y + position.y);
                    }
                }

                //offset适配
                if (adapter_array[i].screen_offset_on)
                {
                    // offsetMax and offsetMin get separate blends, so the upper-right and
                    // lower-left edges can move by different amounts.
                    Vector2 max_position = ScreenAdapterManager.GetMatchingDifPosition(adapter_array[i].long_screen_offset_max, adapter_array[i].width_screen_offset_max);
                    if (max_position.x != 0f || max_position.y != 0f)
                    {
                        Vector2 offset_max = adapter_array[i].rect_transform.offsetMax;
                        adapter_array[i].rect_transform.offsetMax = new Vector2(offset_max.x + max_position.x, offset_max.y + max_position.y);
                    }

                    Vector2 min_position = ScreenAdapterManager.GetMatchingDifPosition(adapter_array[i].long_screen_offset_min, adapter_array[i].width_screen_offset_min);
                    if (min_position.x != 0f || min_position.y != 0f)
                    {
                        Vector2 offset_min = adapter_array[i].rect_transform.offsetMin;
                        adapter_array[i].rect_transform.offsetMin = new Vector2(offset_min.x + min_position.x, offset_min.y + min_position.y);
                    }
                }

                // The safe-area pass runs after the resolution pass, so it builds on what that
                // pass set.
                if (is_safe_area_fit)
                {
                    //缩放
                    if (adapter_array[i].safe_area_scale_on)
                    {
                        // Multiplies the scale set above: 0.9 from resolution and 0.95 from the
                        // safe area give 0.855.
                        Vector3 scale = (ScreenAdapterManager.GetSafeAreaSideMatchingScale(adapter_array[i].safe_area_scale)) * adapter_array[i].rect_transform.localScale;
                        if (adapter_array[i].rect_transform.localScale != scale)
                        {
                            adapter_array[i].rect_transform.localScale = scale;
                        }
                    }

                    //位置偏移
                    if (adapter_array[i].safe_area_position_on)
                    {
                        // Safe-area deltas add to whatever the resolution pass already applied.
                        Vector2 position = ScreenAdapterManager.GetSafeAreaSideMatchingDifPosition(adapter_array[i].safe_area_position);
                        if (position.x != 0f || position.y != 0f)
                        {
                            Vector2 anchored_position = adapter_array[i].rect_transform.anchoredPosition;
                            adapter_array[i].rect_transform.anchoredPosition = new Vector2(anchored_position.x + position.x, anchored_position.y + position.y);
                        }
                    }

                    //宽度高度适配
                    if (adapter_array[i].safe_area_width_heigh_on)
                    {
                        Vector2 position = ScreenAdapterManager.GetSafeAreaSideMatchingDifPosition(adapter_array[i].safe_area_wh);
                        if (position.x != 0f || position.y != 0f)
                        {
                            Vector2 size_delta = adapter_array[i].rect_transform.sizeDelta;
                            adapter_array[i].rect_transform.sizeDelta = new Vector2(size_delta.x + position.x, size_delta.y + position.y);
                        }
                    }

                    //offset适配
                    if (adapter_array[i].safe_area_offset_on)
                    {
                        // The edges again get separate safe-area deltas.
                        Vector2 max_position = ScreenAdapterManager.GetSafeAreaSideMatchingDifPosition(adapter_array[i].safe_area_offset_max);
                        if (max_position.x != 0f || max_position.y != 0f)
                        {
                            Vector2 offset_max = adapter_array[i].rect_transform.offsetMax;
                            adapter_array[i].rect_transform.offsetMax = new Vector2(offset_max.x + max_position.x, offset_max.y + max_position.y);
                        }

                        Vector2 min_position = ScreenAdapterManager.GetSafeAreaSideMatchingDifPosition(adapter_array[i].safe_area_offset_min);
                        if (min_position.x != 0f || min_position.y != 0f)
                        {
                            Vector2 offset_min = adapter_array[i].rect_transform.offsetMin;
                            adapter_array[i].rect_transform.offsetMin = new Vector2(offset_min.x + min_position.x, offset_min.y + min_position.y);
                        }
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class StructAdapter
    {
        /// <summary>
        /// Target of this entry; when null, the whole entry is skipped.
        /// </summary>
        public RectTransform rect_transform;

        [Header("分辨率适配")]
        [Space]
        [Header("缩放")]
        public bool screen_scale_on = false;
        [Header("位置偏移")]
        public bool screen_position_on = false;
        [Header("宽度和高度")]
        public bool screen_width_heigh_on = false;
        [Header("offset偏移")]
        public bool screen_offset_on = false;

        [Header("安全区适配")]
        [Space]
        [Header("缩放")]
        public bool safe_area_scale_on = false;
        [Header("位置偏移")]
        public bool safe_area_position_on = false;
        [Header("宽度和高度")]
        public bool safe_area_width_heigh_on = false;
        [Header("offset偏移")]
        public bool safe_area_offset_on = false;


        /// <summary>
        /// Scale targets at or past the Narrow (long_) or Wide (width_) ratio, blended from 1 at
        /// the Normal ratio; 1 or 0 means no scaling.
        /// </summary>
        public float long_screen_scale = 1f;
        public float width_screen_scale = 1f;

        /// <summary>
        /// Full-strength deltas at or past the Narrow (long_) or Wide (width_) ratio; zero vectors
        /// leave the transform alone.
        /// </summary>
        public Vector2 long_screen_position = Vector2.zero;
        public Vector2 width_screen_position = Vector2.zero;

        public Vector2 long_screen_wh = Vector2.zero;
        public Vector2 width_screen_wh = Vector2.zero;

        public Vector2 long_screen_offset_max = Vector2.zero;
        public Vector2 long_screen_offset_min = Vector2.zero;
        public Vector2 width_screen_offset_max = Vector2.zero;
        public Vector2 width_screen_offset_min = Vector2.zero;


        /// <summary>
        /// Full-strength scale for models at or past the MAX_DEVICE side ratio; 1 or 0 leaves the
        /// scale unchanged.
        /// </summary>
        public float safe_area_scale = 1f;
        /// <summary>
        /// These deltas are scaled by the model's side ratio relative to MAX_DEVICE before being
        /// added.
        /// </summary>
        public Vector2 safe_area_position = Vector2.zero;
        public Vector2 safe_area_wh = Vector2.zero;


        public Vector2 safe_area_offset_max = Vector2.zero;
        public Vector2 safe_area_offset_min = Vector2.zero;
    }
}
