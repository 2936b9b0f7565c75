/// <summary>
/// Horizontal and vertical anchor choices, plus orientation, for placing ads.
/// </summary>
public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL = 0,
	LEFT = 1,
	RIGHT = 2
}

public enum AdVerticalPosition
{
	CENTER_VERTICAL = 0,
	TOP = 1,
	BOTTOM = 2
}

public enum AdOrientation
{
	HORIZONTAL = 0,
	VERTICAL = 1
}
