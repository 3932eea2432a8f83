/// <summary>
/// Activates its object before Show and deactivates it after Hide; IsEnabled gives visible.
/// </summary>
public class UiAnimationCurveButton : UiButton
{
	public void Appear()
	{
		gameObject.SetActive(true);
		Show();
	}

	public void Remove()
	{
		Hide();
		gameObject.SetActive(false);
	}

	public bool IsEnabled()
	{
		return visible;
	}
}
