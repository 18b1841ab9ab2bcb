/// <summary>
/// Holds the scene, lock state and big-win state shared through the context. lastScene has no
/// public setter and follows the currentScene setter.
/// </summary>
public interface IGameState
{
	GamesEvent.GameScenes currentScene { get; set; }
	GamesEvent.GameScenes lastScene { get; }
	GamesEvent.GameStates currentState { get; set; }
	GamesEvent.BigwinStates bigwinState { get; set; }
}

/// <summary>
/// lastScene is the scene before the last change of currentScene.
/// </summary>
public class GameState : IGameState
{
	private GamesEvent.GameScenes scene;

	public GamesEvent.GameScenes currentScene
	{
		get
		{
			return this.scene;
		}
		set
		{
			// From a fresh state (INIT), setting FREE_GAME makes lastScene INIT. Setting FREE_GAME
			// again keeps INIT, and then setting BASE_GAME makes it FREE_GAME.
			if (value != this.scene)
			{
				this.lastScene = this.scene;
			}
			this.scene = value;
		}
	}

	public GamesEvent.GameScenes lastScene { get; private set; }
	public GamesEvent.GameStates currentState { get; set; }
	public GamesEvent.BigwinStates bigwinState { get; set; }
}
