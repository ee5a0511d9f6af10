/// <summary>
/// The running level's status. A loaded level is not running until its car starts.
/// </summary>
public enum GameStatus
{
	GAME_IS_RUNNING,
	GAME_IS_PAUSED,
	GAME_IS_OVER
}
