/// <summary>
/// Game-wide flags shared by the menu, the levels and the ad services.
/// </summary>
public class GameManager
{
	public static GameManager instance = new GameManager();

	public bool isGamePaused;
	public bool IsNextLevelButtonClick;
	public bool isVideoRewardEarned;
	public bool isRewardedVideoAvailable;
}
