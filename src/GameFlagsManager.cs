/// <summary>
/// Whether the current level is won or failed; set by GamePlayController, read by LapManager.
/// </summary>
public static class GameFlagsManager
{
	public static bool IsGameSucceed;
	public static bool IsGameFailed;
}
