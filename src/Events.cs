/// <summary>
/// Nested enums whose members serve as dispatcher event keys and as scene and state values. The
/// context keys its maps by the boxed value, so enums that share a number, such as START and
/// ONE_REEL_STOPED, stay distinct events.
/// </summary>
public class GamesEvent
{
	public enum GameScenes
	{
		INIT,
		BASE_GAME,
		FREE_GAME,
		GAMBLE
	}

	public enum GameStates
	{
		/// <summary>
		/// LOCK is 1, so the 0 in a fresh GameState's currentState means unlocked; the tests pass 0
		/// for that case.
		/// </summary>
		LOCK = 1
	}

	public enum BigwinStates
	{
		BIG_WIN_ON = 1
	}

	public enum GameEvents
	{
		START,
		GET_RNG,
		GET_RNG_STOP_ALL_REEL,
		ON_ALL_REEL_IS_STOPED,
		SHOW_BIG_WIN,
		SHOW_SYMBOL_MASK,
		START_LISTENER_SHOW_WIN_DONE,
		SHOW_WIN_LINE_OVER,
		SHOW_ALL_WIN_LINES,
		ADD_RETRIGGER_TIMES_DONE,
		NOT_WIN,
		CHANGE_FREE,
		FREE_RETRIGGER,
		INIT_RECOVERY_DADA
	}
}

public class ReelEvent
{
	public enum ReelEvents
	{
		ONE_REEL_STOPED,
		STOP_RELL_ONE_BY_ONE,
		STOP_RELL_ONE_BY_ONE_AND_SLOW,
		TOUCH_STOP_ONE_RELL,
		BEFORE_SHOW_WIN,
		START_SHOW_WIN_LINE
	}
}

public class LineEvent
{
	public enum LineEvents
	{
		START_PLAY_WILD_ANIMATION,
		FLICKER_ALL_THE_TIME,
		SHOW_ONE_WIN_LINE,
		ONE_WIN_LINE_DONE
	}
}

public class ButtonEvent
{
	public enum ButtonEvents
	{
		ON_REEL_TOUCH
	}
}

public class SystemEvent
{
	public enum SystemEvents
	{
		INIT_LOG
	}
}
