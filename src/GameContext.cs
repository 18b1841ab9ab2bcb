/*
 * Wires the game while it is constructed. It binds each model and service interface to its class,
 * maps six events to the commands they start, and dispatches START last, because an event starts a
 * command only if that command is already mapped.
 */
using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// Binds the models, maps the events to their commands and dispatches START.
/// </summary>
public class GameContext : Context
{
	public GameContext(GameObject view) : base(view)
	{
		this.Bind<IMathRNG, MathRNG>();
		this.Bind<IMathStrips, MathStrips>();
		this.Bind<IGameState, GameState>();
		this.Bind<IReelData, ReelData>();
		this.Bind<IGameData, GameData>();
		this.Bind<IPlayer, Player>();
		this.Bind<ISystemObject, SystemObject>();
		this.Bind<IGameObjects, GameObjects>();
		this.Bind<IBaseHistory, BaseHistory>();
		this.Bind<IRecoveryGameState, RecoveryGameState>();
		this.Bind<IBaseGameRecovery, BaseGameRecovery>();
		this.Bind<IFreeSelectRecovery, FreeSelectRecovery>();
		this.Bind<IMathService, MathService>();
		this.Bind<IGameWebSocketServer, GameWebSocketServer>();
		this.Map<LoveCityStartCommand>(GamesEvent.GameEvents.START);
		this.Map<ChickenStopReelCommand>(GamesEvent.GameEvents.GET_RNG);
		this.Map<LoveCityReelStopedCommand>(ReelEvent.ReelEvents.ONE_REEL_STOPED);
		this.Map<LoveCityBeforeShowWinCommand>(ReelEvent.ReelEvents.BEFORE_SHOW_WIN);
		this.Map<LoveCityShowWebWinLineCommand>(ReelEvent.ReelEvents.START_SHOW_WIN_LINE);
		this.Map<LoveCityBeforeFreeSelectCommand>(GamesEvent.GameEvents.CHANGE_FREE);
		// START's command runs inside this call, which runs inside GameBootstrap.Awake. The
		// bootstrap is already on the view, but its context field stays null until this
		// constructor returns.
		this.Dispatch(GamesEvent.GameEvents.START);
	}
}
