/// <summary>
/// The game level's root, holding its station and camera managers.
/// </summary>
public class Game : RootBehaviour<Game>
{
	public StationManager stationManager;
	public CameraManager cameraManager;
}
