/*
 * Base for the command mapped to START. It only declares the models and services that the context
 * injects into each new command instance before Execute runs.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Base of the start command: the models that startup fills.
/// </summary>
public abstract class StartCommand : EventCommand
{
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher dispatcher { get; set; }

	[Inject]
	public IGameState state { get; set; }

	[Inject]
	public IMathService math { get; set; }

	[Inject]
	public IMathStrips strips { get; set; }

	[Inject]
	public IMathRNG rng { get; set; }

	[Inject]
	public IGameData game { get; set; }

	[Inject]
	public IPlayer player { get; set; }

	[Inject]
	public ISystemObject systemobj { get; set; }

	[Inject]
	public IGameObjects objs { get; set; }

	/// <summary>
	/// ws and math are the same bound GameWebSocketServer and MathService instances that every
	/// other injection of these interfaces receives.
	/// </summary>
	[Inject]
	public IGameWebSocketServer ws { get; set; }

	[Inject]
	public IRecoveryGameState recoveryState { get; set; }
}
