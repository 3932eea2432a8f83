/// <summary>
/// Adds nothing to UiAnimationCurveButton; only its type differs.
/// </summary>
public class UiAnimationCurveRotationButton : UiAnimationCurveButton
{
}
