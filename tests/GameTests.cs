/*
 * xUnit tests that drive the game through a fresh context per test. Each test sets up a spin by
 * writing the models directly, dispatches the events that the host and server would send, and
 * advances coroutines in 0.01 s frames. It then checks the recorded events, their timing and the
 * models. Only the first test uses a real socket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;
using GameEvents = GamesEvent.GameEvents;
using Line = GameWebSocketServer.ServerResponseWinLineDetail;
using ReelEvents = ReelEvent.ReelEvents;
using Scene = GamesEvent.GameScenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	private readonly List<(object evt, object data, float time)> events = new();
	private readonly GameContext context;
	private readonly uint[] plain = { 0, 0, 0, 0, 0 };
	private const string Stop = "STOP_RELL_ONE_BY_ONE";

	public GameTests()
	{
		// The hook is static, so each test points it at its own list before building the context.
		Context.dispatched = (evt, data) => events.Add((evt, data, MonoBehaviour.time));
		context = new GameObject().AddComponent<GameBootstrap>().context;
		// Drops the startup events, so each test sees only the events it causes.
		events.Clear();
	}

	/// <summary>
	/// The coroutine list is static, so ten seconds of frames make any waits a test left pending
	/// fire now rather than during the next test.
	/// </summary>
	public void Dispose() => Run(10f);

	private static void Run(float seconds)
	{
		// Adds 0.01 s per step, about 1000 steps for ten seconds; the float sum can add one extra
		// step.
		for (float time = 0f; time < seconds; time += 0.01f)
		{
			MonoBehaviour.Step(0.01f);
		}
	}

	private object[] Events() => events.Select(e => e.evt).ToArray();

	private string[] Reels() => events.Where(e => e.evt is ReelEvents).Select(e => e.evt + " " + e.data).ToArray();

	private static Line Win(int symbol, int winType, double credit) => new Line { SymbolID = symbol, SymbolCount = 3, WinType = winType, WinCredit = credit, Multiply = 2, Position = new() { new double[2] } };

	private void Spin(Scene scene, uint[] stops, params Line[] lines)
	{
		context.Get<IGameState>().currentScene = scene;
		// Stop for cell = (reel's stop + row) % 10. With stops { 0, 0, 3, 3, 0 }, cell 7 (reel 2,
		// row 1) gets (3 + 1) % 10 = 4.
		context.Get<IMathRNG>().baseGameRNG = Enumerable.Range(0, 20).Select(cell => (stops[cell % 5] + (uint)cell / 5) % 10).ToArray();
		context.Get<IMathRNG>().winLineDatas = lines.ToList();
	}

	[Fact]
	public void StartReadsTheLauncherAndConnectsAndASpinArrivesOverTheSocket()
	{
		// using disposes the listener when the test ends, freeing port 8765. The spin carries
		// stops 0 to 19, so a non-zero last stop shows that it has arrived.
		using var server = GameServer.Start(8765, "{\"RNG\":[" + string.Join(",", Enumerable.Range(0, 20)) + "],\"WinLines\":[]}");
		GameContext game = new GameObject().AddComponent<GameBootstrap>().context;
		IPlayer player = game.Get<IPlayer>();
		Assert.Equal(new[] { "player1", "token1", "web1", "127.0.0.1", "left" }, new[] { player.playerAccount, player.playerPassword, player.playerWebID, player.playerIP, player.playerScreenDirection });
		IMathRNG rng = game.Get<IMathRNG>();
		// Each frame steps the coroutines and sleeps 10 ms so the real socket tasks can complete;
		// the loop gives up after 500 frames.
		for (int frame = 0; frame < 500 && rng.baseGameRNG[19] == 0; frame++)
		{
			MonoBehaviour.Step(0.01f);
			Thread.Sleep(10);
		}
		Assert.Equal(Enumerable.Range(0, 20).Select(stop => (uint)stop), rng.baseGameRNG);
	}

	[Theory]
	[InlineData("1", false)]
	[InlineData("2", true)]
	public void ALauncherVersionAboveTheGameOpensTheStoreAndQuits(string version, bool quit)
	{
		string launcher = AndroidJavaObject.file;
		// Points the launcher at a temporary copy with ver replaced.
		File.WriteAllText(AndroidJavaObject.file = Path.GetTempFileName(), File.ReadAllText(launcher).Replace("ver=1", "ver=" + version));
		Application.quit = false;
		Application.openedURL = null;
		// Only startup runs, so the store and quit outcome must be decided during Awake.
		new GameObject().AddComponent<GameBootstrap>();
		// Restored before the asserts, so a failing assert cannot leave later tests reading the
		// temporary file.
		AndroidJavaObject.file = launcher;
		Assert.Equal(quit, Application.quit);
		Assert.Equal(quit ? "market://details?id=com.Company.lovecity" : null, Application.openedURL);
	}

	[Fact]
	public void ReelsStopHalfASecondApartAndReelFourSlowlyAfterCodeOneOnReelsTwoAndThree()
	{
		Spin(Scene.BASE_GAME, new uint[] { 0, 0, 3, 3, 0 });
		context.Dispatch(GameEvents.GET_RNG);
		Run(6f);
		Assert.Equal(new[] { Stop + " 0", Stop + " 1", Stop + " 2", Stop + " 3", Stop + "_AND_SLOW 4" }, Reels());
		// events[0] is GET_RNG, so entries 1 to 5 are the five stop events; the range allows for
		// the 0.01 s frames.
		for (int reel = 2; reel < 6; reel++)
		{
			Assert.InRange(events[reel].time - events[reel - 1].time, 0.49f, 0.52f);
		}
	}

	[Fact]
	public void ATouchedReelStopsAtOnceAndIsNotStoppedAgain()
	{
		Spin(Scene.BASE_GAME, plain);
		context.Dispatch(GameEvents.GET_RNG);
		Run(0.1f);
		// The touch comes at 0.1 s, after reel 0 has stopped; the expected list has no later stop
		// for reel 4.
		context.Dispatch(ButtonEvent.ButtonEvents.ON_REEL_TOUCH, 4);
		Run(3f);
		Assert.Equal(new[] { Stop + " 0", "TOUCH_STOP_ONE_RELL 4", Stop + " 1", Stop + " 2", Stop + " 3" }, Reels());
	}

	[Fact]
	public void HitAllReelStopStopsAllReelsAtOnce()
	{
		context.Get<IMathRNG>().hitAllReelStop = true;
		Spin(Scene.BASE_GAME, plain);
		context.Dispatch(GameEvents.GET_RNG);
		Run(3f);
		// With hitAllReelStop set before GET_RNG, the only event after it is
		// GET_RNG_STOP_ALL_REEL, and no reel stops one by one.
		Assert.Equal(new object[] { GameEvents.GET_RNG, GameEvents.GET_RNG_STOP_ALL_REEL }, Events());
	}

	[Theory]
	[InlineData(Scene.BASE_GAME)]
	[InlineData(Scene.FREE_GAME)]
	public void TheTwentiethStopShowsTheWinAndInFreeGameLocksTheWildsFirst(Scene scene)
	{
		Spin(scene, new uint[] { 0, 1, 0, 9, 5 });
		// Feeds all 20 cell stops as the host does, so Skip(20) leaves only what the last stop set
		// off.
		for (int cell = 0; cell < 20; cell++)
		{
			context.Dispatch(ReelEvents.ONE_REEL_STOPED, cell);
		}
		bool free = scene == Scene.FREE_GAME;
		object[] show = { GameEvents.ON_ALL_REEL_IS_STOPED, ReelEvents.BEFORE_SHOW_WIN, ReelEvents.START_SHOW_WIN_LINE, GameEvents.NOT_WIN };
		// BEFORE_SHOW_WIN appears only in the free game; both cases end in NOT_WIN because the
		// spin has no win lines.
		Assert.Equal(free ? show : show.Where(e => !e.Equals(ReelEvents.BEFORE_SHOW_WIN)), Events().Skip(20));
		IReelData reelData = context.Get<IReelData>();
		Assert.Equal(free ? new[] { 0, 2, 8 } : new int[0], Enumerable.Range(0, 20).Where(cell => reelData.reelLocked[cell]));
		Assert.Equal(free ? 3 : 0, reelData.reelLockedCount);
	}

	[Theory]
	[InlineData(5, 40u)]
	[InlineData(1, 400u)]
	public void ASingleLinePaysOnTheLineBetOrOnTheBetForSymbolOne(int symbol, uint win)
	{
		Spin(Scene.BASE_GAME, plain, Win(symbol, 0, 20));
		// START_SHOW_WIN_LINE alone pays and ends the show. The history starts at 0 in each test's
		// fresh context, so win and credit both equal the one payout.
		context.Dispatch(ReelEvents.START_SHOW_WIN_LINE);
		Assert.Equal(GameEvents.SHOW_WIN_LINE_OVER, Events().Last());
		Assert.Equal(win, context.Get<IBaseHistory>().win);
		Assert.Equal(win, context.Get<IBaseHistory>().credit);
	}

	[Fact]
	public void ABigWinShowsAllLinesThenEachNextLineUntilTheNextSpin()
	{
		Line first = Win(5, 0, 200);
		Line second = Win(6, 0, 100);
		Spin(Scene.BASE_GAME, plain, first, second);
		context.Dispatch(ReelEvents.START_SHOW_WIN_LINE);
		// With these two lines, the show opens with SHOW_BIG_WIN and SHOW_ALL_WIN_LINES before any
		// single line.
		Assert.Equal(new object[] { ReelEvents.START_SHOW_WIN_LINE, GameEvents.SHOW_BIG_WIN, GameEvents.SHOW_ALL_WIN_LINES }, Events());
		for (int done = 0; done < 3; done++)
		{
			context.Dispatch(LineEvent.LineEvents.ONE_WIN_LINE_DONE);
		}
		// GET_RNG ends the loop, so the fourth ONE_WIN_LINE_DONE shows nothing and only three
		// lines are recorded.
		context.Dispatch(GameEvents.GET_RNG);
		context.Dispatch(LineEvent.LineEvents.ONE_WIN_LINE_DONE);
		Assert.Equal(new[] { second, first, second }, events.Where(e => e.evt.Equals(LineEvent.LineEvents.SHOW_ONE_WIN_LINE)).Select(e => e.data));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AFreeGameLineChangesToFreeAfterThreeSecondsUnlessLocked(bool locked)
	{
		Line trigger = Win(1, 1, 2);
		Spin(Scene.BASE_GAME, plain, trigger);
		IMathRNG rng = context.Get<IMathRNG>();
		rng.gameSeqNum = 9;
		context.Get<IGameState>().currentState = locked ? GamesEvent.GameStates.LOCK : 0;
		// A locked cell before the show, so the test can check that changing to free clears every
		// lock.
		context.Get<IReelData>().reelLocked[3] = true;
		context.Dispatch(ReelEvents.START_SHOW_WIN_LINE);
		// Running 2.9 s and then 0.2 s brackets the three-second delay before CHANGE_FREE.
		Run(2.9f);
		Assert.DoesNotContain(GameEvents.CHANGE_FREE, Events());
		Run(0.2f);
		Assert.Equal(!locked, Events().Contains(GameEvents.CHANGE_FREE));
		if (!locked)
		{
			// gameSeqNum 9 should come back as backupGameSeqNum, and freeGameMultipliers should
			// hold the single value 1.0.
			Assert.Equal(new object[] { 1.0, 3, 8u, 9L, true, 0 }, new object[] { rng.freeGameMultipliers.Single(), (int)rng.freeSpinTimeSelect, rng.retriggerBase, rng.backupGameSeqNum, trigger.uesed, context.Get<IReelData>().reelLocked.Count(cell => cell) });
			Assert.Equal(rng.baseGameRNG, rng.backupGameRNG);
		}
	}

	[Fact]
	public void TheFirstBaseSpinAfterFreeSpinsWinsTheFreeTotal()
	{
		// Spinning FREE_GAME first makes lastScene FREE_GAME, so the base spin follows a free
		// spin.
		Spin(Scene.FREE_GAME, plain);
		Spin(Scene.BASE_GAME, plain, Win(5, 0, 20));
		context.Get<IMathRNG>().sumFreeWinAmount = 123.4;
		context.Dispatch(ReelEvents.START_SHOW_WIN_LINE);
		Assert.Equal(123u, context.Get<IBaseHistory>().win);
	}
}
