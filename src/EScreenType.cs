/// <summary>
/// Reference screen shapes: Narrow is longer than the standard ratio, Wide is squarer.
/// </summary>
public enum EScreenType
{
	Normal,
	Narrow,
	Wide,
}
