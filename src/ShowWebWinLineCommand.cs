/*
 * Shared base for the win-line show commands. It holds loop flags and win figures for subclasses
 * and adds listener hooks that keep a retained command active across events until GET_RNG or
 * ADD_RETRIGGER_TIMES_DONE releases it.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// Base of the win show. Listen(true) shows the next win line on each ONE_WIN_LINE_DONE until the next
/// GET_RNG, which ends the loop and releases the command.
/// </summary>
public abstract class ShowWebWinLineCommand : EventCommand
{
	protected double currentWin;
	protected bool hitFreeGame;
	protected bool loop;
	protected int showCount;

	protected void Listen(bool value)
	{
		// A new delegate can remove the earlier one because delegates with the same target and
		// method are equal. The update also drops any equal listener before adding, so calling
		// Listen(true) twice still registers each callback once.
		this.dispatcher.UpdateListener(value, LineEvent.LineEvents.ONE_WIN_LINE_DONE, new EventCallback(this.showNextLine));
		this.dispatcher.UpdateListener(value, GamesEvent.GameEvents.GET_RNG, new EventCallback(this.endLoop));
	}

	private void showNextLine(IEvent evt)
	{
		// loop is false until a subclass sets it, so ONE_WIN_LINE_DONE shows nothing before then,
		// or after GET_RNG.
		if (this.loop)
		{
			this.dispatcher.Dispatch(LineEvent.LineEvents.SHOW_ONE_WIN_LINE, this.rng.nextWinData());
		}
	}

	private void endLoop(IEvent evt)
	{
		// Once this runs, a later ONE_WIN_LINE_DONE reaches no listener; the big-win test sees no
		// fourth line after GET_RNG.
		this.loop = false;
		this.Listen(false);
		this.Release();
	}

	/// <summary>
	/// A one-shot listener: it removes itself before releasing the command, so a later
	/// ADD_RETRIGGER_TIMES_DONE finds nothing to call.
	/// </summary>
	protected void reTriggerDone(IEvent evt)
	{
		this.dispatcher.UpdateListener(false, GamesEvent.GameEvents.ADD_RETRIGGER_TIMES_DONE, new EventCallback(this.reTriggerDone));
		this.Release();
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

	[Inject]
	public IReelData reelData { get; set; }

	[Inject]
	public IBaseHistory baseHistory { get; set; }
}
