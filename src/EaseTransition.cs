/// <summary>
/// Curves that Easing.Ease maps t in 0..1 through.
/// </summary>
public enum EaseTransition {
	easeIn,
	easeOut,
	easeInOut,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad
}
