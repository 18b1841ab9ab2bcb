/*
 * Counts reel-stop notifications and, on exactly the 20th, announces that all reels stopped. In
 * the free game it then asks for the pre-win step, and it finally starts the win-line display, in
 * that order.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LoveCityReelStopedCommand : EventCommand
{
public override void Execute()
{
this.mathRng.reelStopedCount += 1;
// Because this is an equality check, only the 20th stop fires these events; the count is not reset
// here.
if (this.mathRng.reelStopedCount == 20)
{
this.dispatcher.Dispatch(GamesEvent.GameEvents.ON_ALL_REEL_IS_STOPED);
if (this.state.currentScene == GamesEvent.GameScenes.FREE_GAME)
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.BEFORE_SHOW_WIN);
}
this.dispatcher.Dispatch(ReelEvent.ReelEvents.START_SHOW_WIN_LINE);
}
}

[Inject(ContextKeys.CONTEXT_DISPATCHER)]
public IEventDispatcher dispatcher { get; set; }

[Inject]
public IMathStrips strips { get; set; }

[Inject]
public IMathRNG mathRng { get; set; }

[Inject]
public IGameState state { get; set; }
}
