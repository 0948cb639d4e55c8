/// <summary>
/// Button ids used by GUI code, such as those passed to showRgtButton.
/// </summary>
public class GameController {
	
	public const int BUTTON_START = 0;
	public const int BUTTON_PAUSE = 1;
	public const int BUTTON_RESUME = 2;
	public const int BUTTON_RESET = 3;
	public const int BUTTON_CAM = 4;
}
