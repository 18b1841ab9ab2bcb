/*
 * Receives spin results over a websocket and writes them into the shared models. connect opens the
 * socket and hands it to a coroutine on the bootstrap component. That coroutine polls the connect
 * and receive tasks once per frame, joins the fragments of each message and parses the JSON.
 * onSpin then writes the scene, credit, sequence number, stops and win lines, resets the spin
 * counters and dispatches GET_RNG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public interface IGameWebSocketServer
{
	void connect(string url);
}

/// <summary>
/// The link to the game server. Each spin result sets the scene, credit, stops and win lines, then
/// dispatches GET_RNG.
/// </summary>
public class GameWebSocketServer : IGameWebSocketServer
{
	public void connect(string url)
	{
		ClientWebSocket socket = new ClientWebSocket();
		Task connecting = socket.ConnectAsync(new Uri(url), CancellationToken.None);
		// connect returns before the socket is open. Reading advances only as frames are stepped,
		// because it runs as a coroutine on the context view's GameBootstrap.
		this.contextView.GetComponent<GameBootstrap>().StartCoroutine(this.read(socket, connecting));
	}

	private IEnumerator read(ClientWebSocket socket, Task connecting)
	{
		// The tasks are polled each frame rather than awaited. Model writes and the GET_RNG
		// dispatch therefore happen on the frame loop, not on a thread-pool thread.
		while (!connecting.IsCompleted)
		{
			yield return null;
		}
		// Each receive fills at most 4096 bytes. A 10000-byte message takes at least three
		// receives (4096, 4096, 1808), gathered in message until EndOfMessage.
		byte[] buffer = new byte[4096];
		MemoryStream message = new MemoryStream();
		// If connecting fails, the socket never reaches Open, this loop is skipped and the
		// coroutine ends.
		while (socket.State == WebSocketState.Open)
		{
			Task<WebSocketReceiveResult> receiving = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
			while (!receiving.IsCompleted)
			{
				yield return null;
			}
			// After a close frame the state is no longer Open, so any partial message is dropped
			// unparsed and the coroutine ends.
			if (socket.State != WebSocketState.Open)
			{
				yield break;
			}
			message.Write(buffer, 0, receiving.Result.Count);
			if (receiving.Result.EndOfMessage)
			{
				this.onSpin(JsonConvert.DeserializeObject<ServerResponse>(Encoding.UTF8.GetString(message.ToArray())));
				// Emptying the stream stops the next message from being appended to this one's
				// JSON.
				message.SetLength(0);
			}
		}
	}

	/// <summary>
	/// The models are written before GET_RNG because its command and listeners run inside Dispatch
	/// and read them at once. The same GET_RNG also ends a running win-line loop. Assigning
	/// winLineDatas restarts nextWinData at the first line.
	/// </summary>
	private void onSpin(ServerResponse response)
	{
		this.state.currentScene = response.Scene;
		this.game.credit = response.Credit;
		this.rng.gameSeqNum = response.GameSeqNum;
		this.rng.baseGameRNG = response.RNG;
		this.rng.winLineDatas = response.WinLines;
		this.rng.reelStopedCount = 0;
		this.rng.sumWinAmount = 0.0;
		this.dispatcher.Dispatch(GamesEvent.GameEvents.GET_RNG);
	}

	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher dispatcher { get; set; }

	[Inject(ContextKeys.CONTEXT_VIEW)]
	public GameObject contextView { get; set; }

	[Inject]
	public IGameState state { get; set; }

	[Inject]
	public IGameData game { get; set; }

	[Inject]
	public IMathRNG rng { get; set; }

	/// <summary>
	/// Json.NET matches these fields by name, ignoring case, and leaves missing ones at their
	/// defaults. The start test's message holds only RNG and WinLines, so Scene becomes INIT and
	/// Credit 0.
	/// </summary>
	private class ServerResponse
	{
		public GamesEvent.GameScenes Scene;
		public double Credit;
		public long GameSeqNum;
		public uint[] RNG;
		public List<ServerResponseWinLineDetail> WinLines;
	}

	/// <summary>
	/// One win line from the server. Position holds [column, row] pairs; uesed, winLineAmount and
	/// firstWinSymbolIndex are the client's own.
	/// </summary>
	public class ServerResponseWinLineDetail
	{
		public int SymbolID;
		public int SymbolCount;
		public int WinType;
		public double WinCredit;
		public double Multiply;
		public List<double[]> Position;
		/// <summary>
		/// Not in the server's JSON, so it starts false. The free-game test expects it to be true
		/// once its line has led to CHANGE_FREE.
		/// </summary>
		public bool uesed;
		public double winLineAmount;
		public double[] firstWinSymbolIndex;
	}
}
