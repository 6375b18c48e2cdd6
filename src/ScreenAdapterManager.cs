/*
 * Works out how much UI should be scaled or shifted for the current screen shape and its safe-area
 * insets. Init, run from Awake, stores the device model and orientation. It then caches the X/Y
 * ratios of the Normal, Narrow and Wide rows of the standard table, and the side and bottom ratios
 * of the MAX_DEVICE row of the device table. The matching methods compare the canvas ratio with
 * these cached ratios and blend linearly between no change and the caller's targets. The safe-area
 * methods blend by the model's side ratio against that of MAX_DEVICE. Release clears the cache.
 */
using UnityEngine;

public class ScreenAdapterManager : MonoBehaviour {

    /// <summary>
    /// Reference screen shapes, looked up by EScreenType.
    /// </summary>
    public ScreenAdapterStandard m_screenAdapterStandard = null;

    /// <summary>
    /// Safe-area insets for each model, looked up by exact model name; the MAX_DEVICE row sets the
    /// full-strength reference.
    /// </summary>
    public ScreenAdapterDeviceInfo m_screenAdapterDeviceInfo = null;

    private string m_deviceModel = string.Empty;

    /// <summary>
    /// GetCurRatio uses this cached copy, so a later rotation counts only after
    /// GetScreenOrientation runs again.
    /// </summary>
    private ScreenOrientation screenOrientation = ScreenOrientation.LandscapeLeft;

    /// <summary>
    /// These three hold X/Y of the Normal, Narrow and Wide rows. Any of them left at 0 (row
    /// missing, or after Release) makes the resolution matching return no change.
    /// </summary>
    private float m_standardResolutionRatio = 0f;

    private float m_longResolutionRatio = 0f;

    private float m_wideResolutionRatio = 0f;

    /// <summary>
    /// Side/X and Bottom/Y of the MAX_DEVICE row; a model at or beyond this side ratio gets the
    /// full safe-area value.
    /// </summary>
    private float m_maxSafeAreaSideRatio = 0f;

    private float m_maxSafeAreaBottomRatio = 0f;

    private const string MAX_DEVICE = "MAX_DEVICE";

    /// <summary>
    /// Canvas whose rect gives the current ratio; without it the ratio is 0 and the offset methods
    /// return zero.
    /// </summary>
    public RectTransform uiCanvas;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        // Running in Awake means the cached ratios are set before Start methods, such as
        // ScriptAdapter's, query them.
        Init();
    }
/// <summary>
/// 初始化
/// </summary>
    public void Init() {
        // Model and orientation go into fields that the later safe-area lookups and GetCurRatio
        // read.
        GetDeviceModel();
        GetScreenOrientation();
        ScreenAdapterStandardData normal_data  = GetScreenAdapterStanderData(EScreenType.Normal);
        ScreenAdapterStandardData narrow_data = GetScreenAdapterStanderData(EScreenType.Narrow);
        ScreenAdapterStandardData wide_data = GetScreenAdapterStanderData(EScreenType.Wide);
        if (null != normal_data) {
            // Each ratio is set only when its row exists; for example, a Normal row of 1920 by
            // 1080 gives about 1.778.
            m_standardResolutionRatio = normal_data.X / normal_data.Y;
        }
        if (null != narrow_data)
        {
            m_longResolutionRatio = narrow_data.X / narrow_data.Y;
        }
        if (null != wide_data)
        {
            m_wideResolutionRatio = wide_data.X / wide_data.Y;
        }

        ScreenAdapterDeviceInfoData max_data = GetScreenAdapterDeviceInfoData(MAX_DEVICE);
        if (null != max_data) {
            m_maxSafeAreaSideRatio = max_data.Side / max_data.X;
            m_maxSafeAreaBottomRatio = max_data.Bottom / max_data.Y;
        }
    }

    /// <summary>
    /// 得到机型是否适配安全区
    /// </summary>
    public bool IsNeedFitSafeArea()
    {
        // True only when a model is set and the device table holds a row with exactly that name.
        if (string.IsNullOrEmpty(m_deviceModel))
        {
            return false;
        }
        ScreenAdapterDeviceInfoData data = GetScreenAdapterDeviceInfoData(m_deviceModel);
        if (null == data)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 得到当前界面的适配缩放比例
    /// </summary>
    /// <param name="long_matching_scale"></param>
    /// <param name="wide_matching_scale"></param>
    /// <returns></returns>
    public float GetMatchingScale(float long_matching_scale,float wide_matching_scale)
    {
        //缩放比例等于0
        if (GetStandardRatio() == 0f || GetLongRatio() == 0f || GetWideRatio() == 0f)
        {
            // Without all three reference ratios no blend is possible, so the scale stays 1.
            return 1f;
        }
        //窄屏幕赋值为1
        if (long_matching_scale == 0f)
        {
            // A target of 0 is treated as 1, meaning no scaling on that side.
            long_matching_scale = 1f;
        }
        //宽屏幕赋值为1
        if (wide_matching_scale == 0f)
        {
            wide_matching_scale = 1f;
        }

        float current_ratio = GetCurRatio();
        float standard_ratio = GetStandardRatio();
        float long_ratio = GetLongRatio();
        float wide_ratio = GetWideRatio();

        //当前分辨率比例比窄屏还窄
        if (current_ratio >= long_ratio)
        {
            // Narrow shapes have the larger ratio, so at or beyond the Narrow ratio the full
            // narrow target applies; the branches assume Wide < Normal < Narrow.
            return long_matching_scale;
        }
        //当前分辨率比例介于标准和窄屏之间
        else if (current_ratio > standard_ratio && current_ratio < long_ratio)
        {
            // Linear from 1 at the Normal ratio to the target at the Narrow ratio. With Normal
            // 1.5, Narrow 2.0, target 0.8 and current 1.75, the scale is 1 + 0.5 * -0.2 = 0.9.
            float scale_ratio = 1f + (current_ratio - standard_ratio) / (long_ratio - standard_ratio) * (long_matching_scale - 1f);
            return scale_ratio;
        }
        //当前分辨率比例比宽屏还要宽
        else if (current_ratio <= wide_ratio)
        {
            // At or beyond the Wide ratio the full wide target applies.
            return wide_matching_scale;
        }
        //当前分辨率比例介于宽屏和标准之间
        else if (current_ratio > wide_ratio && current_ratio < standard_ratio)
        {
            // Mirror blend toward the wide target. With Wide 1.25, Normal 1.5, target 1.2 and
            // current 1.375, the scale is 1 + 0.5 * 0.2 = 1.1.
            float scale_ratio = 1f + (standard_ratio - current_ratio) / (standard_ratio - wide_ratio) * (wide_matching_scale - 1f);
            return scale_ratio;
        }
        // Reached when the current ratio equals the Normal ratio under the ordering above, so
        // nothing changes.
        return 1f;
    }

    /// <summary>
    ///  得到当前界面的适配偏移比例
    /// </summary>
    /// <param name="long_matching_dif_position"></param>
    /// <param name="wide_matching_dif_position"></param>
    /// <returns></returns>
    public Vector2 GetMatchingDifPosition(Vector2 long_matching_dif_position, Vector2 wide_matching_dif_position)
    {
        //缩放比例等于0
        if (GetStandardRatio() == 0f || GetLongRatio() == 0f || GetWideRatio() == 0f)
        {
            return Vector2.zero;
        }
        // Either missing reference ratios or a missing canvas gives a zero offset.
        if (null == uiCanvas)
        {
            return Vector2.zero;
        }
        float current_ratio = GetCurRatio();
        float standard_ratio = GetStandardRatio();
        float long_ratio = GetLongRatio();
        float wide_ratio = GetWideRatio();

        if (current_ratio >= long_ratio)
        {
            return long_matching_dif_position;
        }
        else if (current_ratio > standard_ratio && current_ratio < long_ratio)
        {
            // The offset grows from zero at the Normal ratio to the full narrow offset. With
            // Normal 1.5, Narrow 2.0 and current 1.75, an offset of (40, 0) becomes (20, 0).
            return (current_ratio - standard_ratio) / (long_ratio - standard_ratio) * long_matching_dif_position;
        }
        else if (current_ratio <= wide_ratio)
        {
            return wide_matching_dif_position;
        }
        else if (current_ratio > wide_ratio && current_ratio < standard_ratio)
        {
            // The same blend toward the wide offset, measured from the Normal ratio down to the
            // Wide ratio.
            return (standard_ratio - current_ratio) / (standard_ratio - wide_ratio) * wide_matching_dif_position;
        }

        return Vector2.zero;
    }
    /// <summary>
    /// 得到当前分辨率类型
    /// </summary>
    /// <returns></returns>
    public EScreenType GetResolutionType()
    {
        // Without a canvas the type defaults to Normal. Otherwise it is decided only against the
        // Normal ratio, and Normal requires exact equality.
        if (null == uiCanvas)
        {
            return EScreenType.Normal;
        }
        float current_ratio = GetCurRatio();
        float standard_ratio = GetStandardRatio();
        if (current_ratio > standard_ratio)
        {
            return EScreenType.Narrow;
        }
        else if (current_ratio < standard_ratio)
        {
            return EScreenType.Wide;
        }
        else
        {
            return EScreenType.Normal;
        }
    }

    /// <summary>
    /// 得到当前分辨率宽高比
    /// </summary>
    /// <returns></returns>
    public float GetCurRatio()
    {
        RectTransform canvas = uiCanvas;
        if (null == canvas)
        {
            return 0f;
        }
        // Landscape divides width by height and portrait divides height by width, so both compare
        // against the same ratios; any other cached orientation yields 0.
        if (screenOrientation == ScreenOrientation.LandscapeLeft || 
            screenOrientation == ScreenOrientation.Landscape ||
            screenOrientation == ScreenOrientation.LandscapeRight)
        {
            return canvas.rect.size.x / canvas.rect.size.y;
        }
        else if (screenOrientation == ScreenOrientation.Portrait ||
            screenOrientation == ScreenOrientation.PortraitUpsideDown)
        {
            return canvas.rect.size.y / canvas.rect.size.x;
        }

        return 0;
    }
/// <summary>
/// 得到标准分辨率
/// </summary>
/// <returns></returns>
    public float GetStandardRatio()
    {
        return m_standardResolutionRatio;
    }

    public float GetLongRatio()
    {
        return m_longResolutionRatio;
    }

    public float GetWideRatio()
    {
        return m_wideResolutionRatio;
    }
/// <summary>
/// 设置机型识别码
/// </summary>
/// <param name="deviceModel"></param>
    public void SetDeviceModel(string deviceModel)
    {
        m_deviceModel = deviceModel;
    }
/// <summary>
/// 得到侧边距
/// </summary>
/// <returns></returns>
    public float GetCurSideValue()
    {
        // Raw Side value of the current model's row, or 0 when the model is unset or absent;
        // GetCurBottomValue does the same for Bottom.
        if (string.IsNullOrEmpty(m_deviceModel))
        {
            return 0f;
        }
        ScreenAdapterDeviceInfoData device_info_data = GetScreenAdapterDeviceInfoData(m_deviceModel);
        if (null != device_info_data)
        {
            return device_info_data.Side;
        }
        return 0f;
    }
    /// <summary>
    /// 得到底部边距
    /// </summary>
    /// <returns></returns>
    public float GetCurBottomValue()
    {
        if (string.IsNullOrEmpty(m_deviceModel))
        {
            return 0f;
        }
        ScreenAdapterDeviceInfoData device_info_data = GetScreenAdapterDeviceInfoData(m_deviceModel);
        if (null != device_info_data)
        {
            return device_info_data.Bottom;
        }
        return 0f;
    }
    /// <summary>
    ///  得到当前界面的适配缩放比例
    /// </summary>
    /// <param name="side_matching_scale"></param>
    /// <returns></returns>
    public float GetSafeAreaSideMatchingScale(float side_matching_scale)
    {
        //算法是把侧边安全区的比例算出来，然后和当前缩放比相乘，返回一个适配的结果
        if (side_matching_scale == 0f)
        {
            // A target of 0 counts as no scaling, as in GetMatchingScale.
            return 1f;
        }

        if (!IsNeedFitSafeArea())
        {
            return 1f;
        }

        // A model row whose Side is zero needs no change.
        if (GetCurDeviceSideRatio() == 0f)
        {
            return 1f;
        }

        // Models at or past the MAX_DEVICE side ratio get the full target.
        if (GetCurDeviceSideRatio() >= GetMaxSafeAreaSideRatio())
        {
            return side_matching_scale;
        }
        else
        {
            // Otherwise the scale is linear from 1. With a max side ratio of 0.05, a current ratio
            // of 0.025 and a target of 0.9, the scale is 1 + 0.025 * -0.1 / 0.05 = 0.95.
            return 1f + GetCurDeviceSideRatio() * ( side_matching_scale - 1f) / GetMaxSafeAreaSideRatio();
        }
    }
    /// <summary>
    ///  得到当前界面的适配偏移大小
    /// </summary>
    /// <param name="side_matching_position"></param>
    /// <returns></returns>
    public Vector2 GetSafeAreaSideMatchingDifPosition(Vector2 side_matching_position)
    {
        //算法是把侧边安全区的比例算出来，然后和当前偏移相乘，返回一个适配的结果
        if (side_matching_position == Vector2.zero)
        {
            return Vector2.zero;
        }

        if (!IsNeedFitSafeArea())
        {
            return Vector2.zero;
        }

        if (GetCurDeviceSideRatio() == 0f)
        {
            return Vector2.zero;
        }

        if (GetCurDeviceSideRatio() >= GetMaxSafeAreaSideRatio())
        {
            return side_matching_position;
        }
        else
        {
            // The same proportion applies to the offset: with the ratios above, (30, 0) becomes
            // (15, 0).
            return GetCurDeviceSideRatio() * side_matching_position / GetMaxSafeAreaSideRatio();
        }
    }
    /// <summary>
    /// 得到当前设备侧安全区比例
    /// </summary>
    public float GetCurDeviceSideRatio()
    {
        // Side divided by the row's X, or 0 when the model has no row; GetCurDeviceBottomRatio
        // divides Bottom by Y instead.
        ScreenAdapterDeviceInfoData device_info_data = GetScreenAdapterDeviceInfoData(m_deviceModel);
        if (null != device_info_data)
        {
            return device_info_data.Side / device_info_data.X;
        }
        return 0f;
    }
    /// <summary>
    /// 得到当前设备底部安全区比例
    /// </summary>
    public float GetCurDeviceBottomRatio()
    {
        ScreenAdapterDeviceInfoData device_info_data = GetScreenAdapterDeviceInfoData(m_deviceModel);
        if (null != device_info_data)
        {
            return device_info_data.Bottom / device_info_data.Y;
        }
        return 0f;
    }

    public float GetMaxSafeAreaSideRatio()
    {
        return m_maxSafeAreaSideRatio;
    }

    public float GetMaxSafeAreaBottomRatio()
    {
        return m_maxSafeAreaBottomRatio;
    }

    public void Release()
    {
        // After this the matching calls return 1 or zero until Init runs again; the tables and
        // uiCanvas are kept.
        m_deviceModel = string.Empty;
        m_standardResolutionRatio = 0f;
        m_longResolutionRatio = 0f;
        m_wideResolutionRatio = 0f;
        m_maxSafeAreaSideRatio = 0f;
        m_maxSafeAreaBottomRatio = 0f;
    }
    /// <summary>
    /// 获取标准尺寸数据
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    private ScreenAdapterStandardData GetScreenAdapterStanderData(EScreenType _type)
    {
        if (null == m_screenAdapterStandard || m_screenAdapterStandard.dataArray == null || m_screenAdapterStandard.dataArray.Length < 1)
        {
            return null;
        }
        ScreenAdapterStandardData data = null;
        // Every row is scanned and a later match overwrites an earlier one, so with duplicate
        // types the last row wins; the result is null when nothing matches.
        for (int i = 0, length = m_screenAdapterStandard.dataArray.Length; i < length; i++)
        {
            if (m_screenAdapterStandard.dataArray[i].ESCREENTYPE == _type)
            {
                data = m_screenAdapterStandard.dataArray[i];
            }
        }
        return data;
    }
    /// <summary>
    /// 获取机型尺寸数据
    /// </summary>
    /// <param name="_deviceModel"></param>
    /// <returns></returns>
    private ScreenAdapterDeviceInfoData GetScreenAdapterDeviceInfoData(string _deviceModel)
    {
        if (null == m_screenAdapterDeviceInfo || m_screenAdapterDeviceInfo.dataArray == null || m_screenAdapterDeviceInfo.dataArray.Length < 1)
        {
            return null;
        }
        ScreenAdapterDeviceInfoData data = null;
        // The name comparison is exact and case-sensitive; as above, the last duplicate wins.
        for (int i = 0, length = m_screenAdapterDeviceInfo.dataArray.Length; i < length; i++)
        {
            if (m_screenAdapterDeviceInfo.dataArray[i].Name == _deviceModel)
            {
                data = m_screenAdapterDeviceInfo.dataArray[i];
            }
        }
        return data;
    }
    /// <summary>
    /// 得到机型识别码
    /// </summary>
    /// <returns></returns>
    public string GetDeviceModel()
    {
        m_deviceModel = "iPhone10,3";
        if (string.IsNullOrEmpty(m_deviceModel))
        {
            m_deviceModel = SystemInfo.deviceModel;
            return m_deviceModel;
        }
        return m_deviceModel;
    }

    /// <summary>
    /// 得到方向
    /// </summary>
    /// <returns></returns>
    public ScreenOrientation GetScreenOrientation()
    {
        // Orientation is read once per call; Init calls this, so the cached value reflects the
        // orientation at that moment.
        screenOrientation = Screen.orientation;
        return screenOrientation;
    }
}
