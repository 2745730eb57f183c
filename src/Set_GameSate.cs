/// <summary>
/// The game's states. GameMenu is 0; GameIdel shares its value, so an ad that ends in GameIdel
/// counts as started from the menu.
/// </summary>
public enum Set_GameSate
{
	GameMenu = 0,
	GameIdel = GameMenu,
	Ready,
	GamePlaying,
	GamePause,
	GameWait,
	GameOver,
	Null
}
