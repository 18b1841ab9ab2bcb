/*
 * Base for the reel-stop command mapped to GET_RNG. Subclasses keep per-reel stop flags, the loop
 * flag, the next reel to stop and a delay, and must handle reel touches.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// Base of the reel-stop command. allReelStoped, called on ON_ALL_REEL_IS_STOPED, ends the stop loop.
/// </summary>
public abstract class StopReelCommand : EventCommand
{
	protected bool[] stoped;
	protected bool looping;
	protected byte nowStopIndex;
	protected float waitTime;

	protected abstract void onReelTouch(IEvent evt);

	protected void allReelStoped()
	{
		// Only clears the flag; a subclass's stop loop has to check looping in order to end.
		this.looping = false;
	}

	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher dispatcher { get; set; }

	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject contextView { get; set; }

	[Inject]
	public IMathRNG rng { get; set; }

	[Inject]
	public IMathStrips strips { get; set; }

	[Inject]
	public IGameState state { get; set; }

	[Inject]
	public IGameData game { get; set; }
}
