/// <summary>
/// One static flag, shared by all code, for whether the lock is visible.
/// </summary>
public static class ParentalLock
{
	public static bool visible;
}
