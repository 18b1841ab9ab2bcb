/*
 * In the free game, locks each of the 20 cells whose symbol is code 0 and counts every newly
 * locked cell once.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LoveCityBeforeShowWinCommand : EventCommand
{
public override void Execute()
{
	if (this.state.currentScene == GamesEvent.GameScenes.FREE_GAME)
	{
		for (byte b = 0; b < 20; b += 1)
		{
			// Cell b reads the strip of reel b % 5 at its own RNG value with no wrap, so cells 2,
			// 7, 12 and 17 all use reel 2's strip; the unlocked check keeps reelLockedCount from
			// counting a cell twice.
			uint[] freeGameStripByReelNum = this.strips.getFreeGameStripByReelNum((byte)(b % 5));
			if (freeGameStripByReelNum[this.rng.baseGameRNG[b]] == 0u && !this.reelData.reelLocked[b])
			{
				this.reelData.reelLocked[b] = true;
				this.reelData.reelLockedCount += 1;
			}
		}
	}
}

[Inject(ContextKeys.CONTEXT_DISPATCHER)]
public IEventDispatcher dispatcher { get; set; }

[Inject]
public IMathStrips strips { get; set; }

[Inject]
public IMathRNG rng { get; set; }

[Inject]
public IGameState state { get; set; }

[Inject]
public IReelData reelData { get; set; }
}
