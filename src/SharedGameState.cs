public class SharedGameState : SingleBehaviour<SharedGameState>
{
	public static int numberOfPointsPerHair = 20;
	/// <summary>
	/// The level that was loaded before the current one.
	/// </summary>
	public static int previousLoadedLevel;
	public int numberOfCutoffs = 25;
}
