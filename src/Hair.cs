/// <summary>
/// Plain data for one hair: length, maximum length, and beard and mustache flags.
/// </summary>
public class Hair
{
	public float length;
	public float maxLength;
	public bool isBeard;
	public bool isMustache;
}
