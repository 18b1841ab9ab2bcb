// Stands in for the game server: a websocket server on 127.0.0.1 that sends the spin result it was
// given to each client that connects.
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServer
{
	public static HttpListener Start(int port, string spin)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
				await socket.SendAsync(Encoding.UTF8.GetBytes(spin), WebSocketMessageType.Text, true, CancellationToken.None);
			}
		});
		return listener;
	}
}
