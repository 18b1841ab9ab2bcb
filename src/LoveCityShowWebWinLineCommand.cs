/*
 * Totals and presents the win lines the server returned for a spin. Execute walks every line to
 * mark wild cells, price the line from the bet, add it to the base, free or gamble total, and
 * track the highest symbol. It then uses the detail from rng.nextWinData to choose between
 * big-win, free-game entry or retrigger, and line display events. When free games are hit,
 * delayToFreeSelectMathod switches scene after 3 s, and in the base game the win and credit
 * history is written at the end.
 */
using System;
using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class LoveCityShowWebWinLineCommand : ShowWebWinLineCommand
{
public override void Execute()
{
if (this.rng.winLineDatas.Count > 0)
{
// Starting at -1 lets any line whose SymbolID is below 4 set the top symbol.
this.rng.topSymbolID = -1;
this.rng.allWildPosition = new bool[this.strips.reelXCount, this.strips.reelYCount];
this.currentWin = this.rng.sumWinAmount = 0.0;
foreach (GameWebSocketServer.ServerResponseWinLineDetail serverResponseWinLineDetail in this.rng.winLineDatas)
{
	for (byte b = 0; b < serverResponseWinLineDetail.Position.Count; b += 1)
	{
		uint[] array;
		if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME)
		{
			array = this.strips.getBaseGameStripByReelNum((byte)serverResponseWinLineDetail.Position[b][0]);
		}
		else
		{
			array = this.strips.getFreeGameStripByReelNum((byte)serverResponseWinLineDetail.Position[b][0]);
		}
		// The cell's symbol is read from its reel's strip at that reel's RNG value plus the row,
		// wrapped to the strip length.
		int symbol = (int)array[(this.rng.baseGameRNG[(int)serverResponseWinLineDetail.Position[b][0]] + (ulong)serverResponseWinLineDetail.Position[b][1]) % (ulong)array.Length];
		// Codes 0 and 1, or any cell locked in the free game, count as wild; the lock index is row
		// * reelXCount + column, so column 2 of row 1 on five reels gives 7.
		if (symbol == 0 || symbol == 1 || (this.state.currentScene == GamesEvent.GameScenes.FREE_GAME && this.reelData.reelLocked[(int)(serverResponseWinLineDetail.Position[b][1] * this.strips.reelXCount + serverResponseWinLineDetail.Position[b][0])]))
		{
			this.rng.allWildPosition[(int)serverResponseWinLineDetail.Position[b][0], (int)serverResponseWinLineDetail.Position[b][1]] = true;
			this.rng.topSymbolID = 0;
		}
	}
	if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME)
	{
		// SymbolID 1 lines are priced on game.bet and all others on betList at betIndex; the
		// amount is WinCredit * Multiply * bet, e.g. 5 * 2 * 10 = 100.
		if (serverResponseWinLineDetail.SymbolID == 1)
		{
			serverResponseWinLineDetail.winLineAmount = serverResponseWinLineDetail.WinCredit * serverResponseWinLineDetail.Multiply * this.game.bet;
		}
		else
		{
			serverResponseWinLineDetail.winLineAmount = serverResponseWinLineDetail.WinCredit * serverResponseWinLineDetail.Multiply * this.game.betList[this.game.betIndex];
		}
		// After a gamble with a positive result, the gamble amount, rounded to a whole number,
		// replaces the running total instead of adding to it.
		if (this.game.havePlayGamble && this.rng.sumGambleAmount > 0.0)
		{
			this.rng.sumWinAmount = Convert.ToInt64(this.rng.sumGambleAmount);
		}
		else
		{
			this.rng.sumWinAmount += serverResponseWinLineDetail.winLineAmount;
		}
	}
	else
	{
		if (serverResponseWinLineDetail.SymbolID == 1)
		{
			serverResponseWinLineDetail.winLineAmount = serverResponseWinLineDetail.WinCredit * serverResponseWinLineDetail.Multiply * this.game.bet;
		}
		else
		{
			serverResponseWinLineDetail.winLineAmount = serverResponseWinLineDetail.WinCredit * serverResponseWinLineDetail.Multiply * this.game.betList[this.game.betIndex];
		}
		// Free-game wins accumulate across free spins in sumFreeWinAmount and for this spin alone
		// in currentWin.
		this.rng.sumFreeWinAmount += serverResponseWinLineDetail.winLineAmount;
		this.currentWin += serverResponseWinLineDetail.winLineAmount;
	}
	// Back in the base game after free games, the first line processed takes the whole free-game
	// total, which is then zeroed so later lines skip this branch.
	if (this.rng.sumFreeWinAmount > 0.0 && this.state.currentScene == GamesEvent.GameScenes.BASE_GAME && this.state.lastScene == GamesEvent.GameScenes.FREE_GAME)
	{
		serverResponseWinLineDetail.uesed = true;
		serverResponseWinLineDetail.winLineAmount = this.rng.sumWinAmount = Convert.ToInt64(this.rng.sumFreeWinAmount);
		this.rng.sumFreeWinAmount = 0.0;
	}
	// Back from a gamble, a SymbolID 1 line carries the gamble total in place of its own amount.
	if (this.rng.sumGambleAmount > 0.0 && this.state.currentScene == GamesEvent.GameScenes.BASE_GAME && this.state.lastScene == GamesEvent.GameScenes.GAMBLE && serverResponseWinLineDetail.SymbolID == 1)
	{
		serverResponseWinLineDetail.uesed = true;
		serverResponseWinLineDetail.winLineAmount = this.rng.sumWinAmount = Convert.ToInt64(this.rng.sumGambleAmount);
	}
	if (serverResponseWinLineDetail.SymbolID < 4 && serverResponseWinLineDetail.SymbolID > this.rng.topSymbolID)
	{
		this.rng.topSymbolID = serverResponseWinLineDetail.SymbolID;
	}
}
	GameWebSocketServer.ServerResponseWinLineDetail serverResponseWinLineDetail2 = this.rng.nextWinData();
	// A big win needs a total above 50 times game.bet, e.g. above 500 at a bet of 10, and is held
	// back while the next entry is an unused WinType 1.
	if (this.rng.sumWinAmount > this.game.bet * 50u && (serverResponseWinLineDetail2.WinType != 1 || serverResponseWinLineDetail2.uesed))
	{
		this.dispatcher.Dispatch(GamesEvent.GameEvents.SHOW_BIG_WIN);
		this.state.bigwinState = GamesEvent.BigwinStates.BIG_WIN_ON;
	}
	// An unused WinType 1 entry starts the wild animation. In the base game, or in free games
	// still under the spin limit, it also masks symbols and schedules the free-game switch.
	if (!serverResponseWinLineDetail2.uesed && serverResponseWinLineDetail2.WinType == 1)
	{
		this.dispatcher.Dispatch(LineEvent.LineEvents.START_PLAY_WILD_ANIMATION);
		MonoBehaviour monoBehaviour = this.contextView.GetComponent<GameBootstrap>();
		if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME || (this.state.currentScene == GamesEvent.GameScenes.FREE_GAME && this.rng.freeSpinTimes[this.rng.freeSpinTimeSelect] < this.game.freegameTimesLimit))
		{
			this.hitFreeGame = true;
			this.dispatcher.Dispatch(GamesEvent.GameEvents.SHOW_SYMBOL_MASK, serverResponseWinLineDetail2);
			monoBehaviour.StartCoroutine(this.delayToFreeSelectMathod());
		}
		if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME)
		{
			// In the base game, this entry's amount seeds the free-game total.
			this.rng.sumFreeWinAmount = serverResponseWinLineDetail2.winLineAmount;
		}
	}
	if (serverResponseWinLineDetail2.uesed && serverResponseWinLineDetail2.WinType == 1)
	{
		this.dispatcher.Dispatch(GamesEvent.GameEvents.START_LISTENER_SHOW_WIN_DONE);
	}
	// With a single line the display ends at once; the win-done listener is started unless free
	// games were hit here.
	if (this.rng.winLineDatas.Count == 1)
	{
		if (!this.hitFreeGame || (this.hitFreeGame && serverResponseWinLineDetail2.uesed && serverResponseWinLineDetail2.WinType == 1))
		{
			this.dispatcher.Dispatch(GamesEvent.GameEvents.START_LISTENER_SHOW_WIN_DONE);
			serverResponseWinLineDetail2.firstWinSymbolIndex = serverResponseWinLineDetail2.Position[0];
		}
		this.dispatcher.Dispatch(LineEvent.LineEvents.START_PLAY_WILD_ANIMATION);
		this.dispatcher.Dispatch(LineEvent.LineEvents.FLICKER_ALL_THE_TIME, serverResponseWinLineDetail2);
		this.dispatcher.Dispatch(GamesEvent.GameEvents.SHOW_WIN_LINE_OVER);
	}
	else
	{
		// With several lines the lines are cycled. Retain keeps the command alive after Execute,
		// listening for display events outside free games or for ADD_RETRIGGER_TIMES_DONE on a
		// free-game retrigger.
		this.loop = true;
		this.showCount++;
		serverResponseWinLineDetail2.firstWinSymbolIndex = serverResponseWinLineDetail2.Position[0];
		// A pending free-game switch keeps flashing the trigger line instead of showing all lines.
		if (!serverResponseWinLineDetail2.uesed && this.hitFreeGame)
		{
			this.dispatcher.Dispatch(LineEvent.LineEvents.FLICKER_ALL_THE_TIME, serverResponseWinLineDetail2);
		}
		else
		{
			this.dispatcher.Dispatch(GamesEvent.GameEvents.SHOW_ALL_WIN_LINES);
		}
		if (!this.hitFreeGame)
		{
			this.Listen(true);
			this.Retain();
		}
		else if (this.hitFreeGame && this.state.currentScene == GamesEvent.GameScenes.FREE_GAME)
		{
			this.dispatcher.UpdateListener(true, GamesEvent.GameEvents.ADD_RETRIGGER_TIMES_DONE, new EventCallback(this.reTriggerDone));
			this.Retain();
		}
	}
}
else
{
	this.dispatcher.Dispatch(GamesEvent.GameEvents.NOT_WIN);
}
// Base-game history is written even when nothing won; Convert.ToUInt32 and ToUInt64 round to whole
// numbers and throw on negative or too-large values.
if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME)
{
	this.baseHistory.currentWin = Convert.ToUInt32(this.rng.sumWinAmount);
	this.baseHistory.win = Convert.ToUInt32(this.rng.sumWinAmount);
	this.baseHistory.credit = Convert.ToUInt64(Math.Round(this.game.credit + this.rng.sumWinAmount, 4));
}
}

/// <summary>
/// After 3 s, unless the game is in LOCK state, switches from the base game to free games or
/// retriggers within free games.
/// </summary>
private IEnumerator delayToFreeSelectMathod()
{
yield return new WaitForSeconds(3f);
if (this.state.currentState != GamesEvent.GameStates.LOCK)
{
	if (this.state.currentScene == GamesEvent.GameScenes.BASE_GAME)
	{
		this.dispatcher.Dispatch(GamesEvent.GameEvents.CHANGE_FREE);
	}
	else
	{
		this.dispatcher.Dispatch(GamesEvent.GameEvents.FREE_RETRIGGER);
	}
}
}

}
