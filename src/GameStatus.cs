/// <summary>
/// Holds the global paused flag that PauseButton toggles and LevelMenu and MainMenu use.
/// </summary>
public class GameStatus
{
	public static bool paused = false;
}
