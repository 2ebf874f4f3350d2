// Stand-in for LeanTweenType of the LeanTween plug-in: the easing curves the project picks.
public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeOutQuad,
	easeInCubic,
	easeOutCubic,
	easeOutQuint
}
