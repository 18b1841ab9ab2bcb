using UnityEngine;

/// <summary>
/// The MonoBehaviour on the root GameObject. Awake makes the game's context, which starts the game.
/// </summary>
public class GameBootstrap : MonoBehaviour
{
	public GameContext context;

	private void Awake()
	{
		this.context = new GameContext(this.gameObject);
	}
}
