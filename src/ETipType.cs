/// <summary>
/// What a promotion entry's button opens: a store page, a web page or a QQ group.
/// </summary>
public enum ETipType
{
	APP_STORE,
	WEB,
	QUN,
}
