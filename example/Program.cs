// The host example: does the engine's part. It starts the stand-in game server with the spin file named
// on the command line (and an optional launcher file), adds GameBootstrap to a new GameObject, prints
// each dispatched event, plays the reel view and runs frames at 60 per second, then prints the totals.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

if (args.Length > 1)
{
	AndroidJavaObject.file = args[1];
}
GameServer.Start(int.Parse(new AndroidJavaObject().Call<string>("getServerPort")), File.ReadAllText(args[0]));
Context.dispatched = (evt, data) => Console.WriteLine(evt + (data == null ? "" : " " + JsonConvert.SerializeObject(data)));
GameContext context = new GameObject().AddComponent<GameBootstrap>().context;
EventCallback stopColumn = evt =>
{
	for (int row = 0; row < 4; row++)
	{
		context.Dispatch(ReelEvent.ReelEvents.ONE_REEL_STOPED, row * 5 + Convert.ToInt32(evt.data));
	}
};
context.AddListener(ReelEvent.ReelEvents.STOP_RELL_ONE_BY_ONE, stopColumn);
context.AddListener(ReelEvent.ReelEvents.STOP_RELL_ONE_BY_ONE_AND_SLOW, stopColumn);
context.AddListener(ReelEvent.ReelEvents.TOUCH_STOP_ONE_RELL, stopColumn);
context.AddListener(GamesEvent.GameEvents.GET_RNG_STOP_ALL_REEL, () =>
{
	for (int cell = 0; cell < 20; cell++)
	{
		context.Dispatch(ReelEvent.ReelEvents.ONE_REEL_STOPED, cell);
	}
});
for (int frame = 0; frame < 8 * 60 && !Application.quit; frame++)
{
	MonoBehaviour.Step(1f / 60);
	Thread.Sleep(1000 / 60);
}
if (Application.quit)
{
	Console.WriteLine("quit after opening " + Application.openedURL);
}
Console.WriteLine("sumWinAmount " + context.Get<IMathRNG>().sumWinAmount + ", base history win " + context.Get<IBaseHistory>().win
	+ " credit " + context.Get<IBaseHistory>().credit + ", reelLockedCount " + context.Get<IReelData>().reelLockedCount);
