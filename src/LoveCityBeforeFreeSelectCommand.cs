/*
 * Prepares state for the free-game selection. It resets the multiplier list to a single 1.0 and
 * picks the free-spin entry from the first win line. It also clears the 20 cell locks, copies the
 * sequence number, RNG values and win lines into the backup fields, and marks leading WinType 1
 * lines as used.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LoveCityBeforeFreeSelectCommand : EventCommand
{
public override void Execute()
{
	rng.freeGameMultipliers = new double[]
	{
		1.0
	};
	rng.freeGameMultiplierSelect = 0;
	GameWebSocketServer.ServerResponseWinLineDetail serverResponseWinLineDetail = this.rng.winLineDatas[0];
	// The first line's SymbolCount is used directly as an index into freeSpinTimes, so it must lie
	// within that array.
	this.rng.freeSpinTimeSelect = (byte)serverResponseWinLineDetail.SymbolCount;
	this.rng.retriggerBase = this.rng.freeSpinTimes[this.rng.freeSpinTimeSelect];
	this.reelData.reelLocked = new bool[20];
	this.reelData.reelLockedCount = 0;
	this.rng.backupGameSeqNum = this.rng.gameSeqNum;
	// The RNG values are copied element by element, so later changes to baseGameRNG leave the
	// backup intact; the win-line collection is assigned as it is.
	this.rng.backupGameRNG = new uint[this.rng.baseGameRNG.Length];
	for (byte b = 0; b < this.rng.backupGameRNG.Length; b += 1)
	{
		this.rng.backupGameRNG[b] = this.rng.baseGameRNG[b];
	}
	this.rng.backupwinLineDatas = this.rng.winLineDatas;
	// WinType 1 lines are marked used up to the first WinType 0 line; lines of any other type are
	// passed over without stopping the loop.
	foreach (GameWebSocketServer.ServerResponseWinLineDetail serverResponseWinLineDetail2 in this.rng.backupwinLineDatas)
	{
		if (serverResponseWinLineDetail2.WinType == 1)
		{
			serverResponseWinLineDetail2.uesed = true;
		}
		else if (serverResponseWinLineDetail2.WinType == 0)
		{
			break;
		}
	}
}

[Inject(ContextKeys.CONTEXT_DISPATCHER)]
public IEventDispatcher dispatcher { get; set; }

[Inject]
public IMathRNG rng { get; set; }

[Inject]
public IMathService math { get; set; }

[Inject]
public IReelData reelData { get; set; }

[Inject]
public IRecoveryGameState recoveryState { get; set; }

[Inject]
public IBaseGameRecovery baseRecovery { get; set; }

[Inject]
public IFreeSelectRecovery selectRecovery { get; set; }
}
