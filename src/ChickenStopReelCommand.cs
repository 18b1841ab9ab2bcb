/*
 * Works out, per reel, where special symbols sit in the window the spin landed on, then either
 * stops every reel at once or starts a timed sequence that stops reels in index order. Execute
 * fills the per-reel flags in rng and the per-cell allS1Position grid from the strips. onReelTouch
 * and delayMathod share the stoped array and nowStopIndex, so a reel stopped by touch is skipped
 * by the timed sequence and a reel stopped by the sequence ignores touches.
 */
using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class ChickenStopReelCommand : StopReelCommand
{
public override void Execute()
{
// Fresh arrays are made on each run, so flags from the previous spin never carry over and every
// flag starts false.
rng.haveC1 = new bool[strips.reelXCount];
rng.haveS1 = new bool[strips.reelXCount];
rng.haveWild = new bool[strips.reelXCount];
this.stoped = new bool[strips.reelXCount];
rng.allS1Position = new bool[strips.reelXCount, strips.reelYCount];
for (byte i = 0; i < rng.haveC1.Length; i++)
{
long j = 0;
uint[] array;
if (state.currentScene == GamesEvent.GameScenes.BASE_GAME)
{
array = strips.getBaseGameStripByReelNum(i);
}
else
{
array = strips.getFreeGameStripByReelNum(i);
}
for (byte k = 0; k < strips.reelYCount; k += 1)
{
// Window row k of reel i reads strip position RNG + k, wrapped to the strip length: with a
// 30-symbol strip and an RNG of 28, rows 0, 1 and 2 read positions 28, 29 and 0.
if (rng.baseGameRNG[i] + (ulong)k >= (ulong)array.Length)
{
j = (long)((rng.baseGameRNG[i] + (ulong)k) % (ulong)array.Length);
}
else
{
j = (long)(rng.baseGameRNG[i] + (ulong)k);
}
// Strip code 1 sets haveC1, code 2 sets haveS1 and code 0 sets haveWild; codes 0 and 2 also mark
// the cell in allS1Position.
if (array[j] == 1u)
{
rng.haveC1[i] = true;
}
else if (array[j] == 2u)
{
// Reels up to game.lineIndex count these symbols on any row; later reels count them only on row 1.
if (i <= game.lineIndex)
{
rng.haveS1[i] = true;
rng.allS1Position[i, k] = true;
}
else if (k == 1)
{
rng.haveS1[i] = true;
rng.allS1Position[i, k] = true;
}
}
else if (array[j] == 0u)
{
if (i <= game.lineIndex)
{
rng.haveWild[i] = true;
rng.allS1Position[i, k] = true;
}
else if (k == 1)
{
rng.haveWild[i] = true;
rng.allS1Position[i, k] = true;
}
}
}
}
// With hitAllReelStop set, one event stops all reels; otherwise touch handling is armed and
// delayMathod stops the reels one at a time.
if (rng.hitAllReelStop)
{
this.dispatcher.Dispatch(GamesEvent.GameEvents.GET_RNG_STOP_ALL_REEL);
}
else
{
this.dispatcher.AddListener(ButtonEvent.ButtonEvents.ON_REEL_TOUCH, new EventCallback(this.onReelTouch));
this.dispatcher.AddListener(GamesEvent.GameEvents.ON_ALL_REEL_IS_STOPED, new EmptyCallback(this.allReelStoped));
this.looping = true;
MonoBehaviour monoBehaviour = this.contextView.GetComponent<GameBootstrap>();
monoBehaviour.StartCoroutine(this.delayMathod());
}
}

protected override void onReelTouch(IEvent evt)
{
// evt.data carries the reel index as text; a value that is not a byte makes Parse throw.
byte b = byte.Parse(evt.data.ToString());
// A touch is ignored when all reels stop together, when this reel has already stopped, or while
// rng.waitRNG is set.
if (rng.hitAllReelStop)
{
return;
}
if (this.stoped[b])
{
return;
}
if (rng.waitRNG)
{
return;
}
// With C1 on reels 2 and 3, touching reel 4 gets the slow stop; in the free game this holds only
// while the selected free-spin count is under game.freegameTimesLimit.
if (rng.haveC1[2] && rng.haveC1[3] && b == 4)
{
if (state.currentScene == GamesEvent.GameScenes.BASE_GAME || (state.currentScene == GamesEvent.GameScenes.FREE_GAME && rng.freeSpinTimes[rng.freeSpinTimeSelect] < game.freegameTimesLimit))
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.STOP_RELL_ONE_BY_ONE_AND_SLOW, b);
}
else
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.TOUCH_STOP_ONE_RELL, b);
}
}
else
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.TOUCH_STOP_ONE_RELL, b);
}
// Recording the stop makes both this handler and delayMathod skip this reel afterwards.
this.stoped[b] = true;
}

/// <summary>
/// Coroutine that, after a 0.05 s start delay, stops the next reel still spinning and then waits
/// 0.5 s, or 3 s after a slow stop, before handling the next one.
/// </summary>
protected IEnumerator delayMathod()
{
yield return new WaitForSeconds(0.05f);
this.dispatcher.AddListener(ButtonEvent.ButtonEvents.ON_REEL_TOUCH, new EventCallback(this.onReelTouch));
this.dispatcher.AddListener(GamesEvent.GameEvents.ON_ALL_REEL_IS_STOPED, new EmptyCallback(this.allReelStoped));
this.waitTime = 0.5f;
while (this.looping)
{
// Ends once all reels stop together, index 5 is reached or looping is cleared, and then drops the
// listeners and the stoped array.
if (rng.hitAllReelStop || this.nowStopIndex >= 5 || !this.looping)
{
this.dispatcher.RemoveListener(ButtonEvent.ButtonEvents.ON_REEL_TOUCH, new EventCallback(this.onReelTouch));
this.dispatcher.RemoveListener(GamesEvent.GameEvents.ON_ALL_REEL_IS_STOPED, new EmptyCallback(this.allReelStoped));
this.stoped = null;
break;
}
// A reel already stopped by touch only advances the index with no wait, so the next reel is
// handled in the same frame.
if (this.stoped[this.nowStopIndex])
{
this.nowStopIndex++;
}
else
{
if (rng.haveC1[2] && rng.haveC1[3] && this.nowStopIndex == 4 && (state.currentScene == GamesEvent.GameScenes.BASE_GAME || (state.currentScene == GamesEvent.GameScenes.FREE_GAME && rng.freeSpinTimes[rng.freeSpinTimeSelect] < game.freegameTimesLimit)))
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.STOP_RELL_ONE_BY_ONE_AND_SLOW, this.nowStopIndex);
this.waitTime = 3f;
}
else
{
this.dispatcher.Dispatch(ReelEvent.ReelEvents.STOP_RELL_ONE_BY_ONE, this.nowStopIndex);
this.waitTime = 0.5f;
}
this.stoped[this.nowStopIndex] = true;
this.nowStopIndex += 1;
yield return new WaitForSeconds(this.waitTime);
}
}
if (!this.looping)
{
this.dispatcher.RemoveListener(ButtonEvent.ButtonEvents.ON_REEL_TOUCH, new EventCallback(this.onReelTouch));
this.dispatcher.RemoveListener(GamesEvent.GameEvents.ON_ALL_REEL_IS_STOPED, new EmptyCallback(this.allReelStoped));
}
}
}
