/*
 * Holds one spin's result and the values that the reel and win commands derive from it, as one
 * instance shared by everything injected with IMathRNG. The websocket client writes the stops, win
 * lines and counters for each spin. MathService fills fields from math.json. The win-line show
 * reads lines through nextWinData.
 */
using System.Collections.Generic;

public interface IMathRNG
{
	bool[] haveC1 { get; set; }
	bool[] haveS1 { get; set; }
	bool[] haveWild { get; set; }
	bool[,] allS1Position { get; set; }
	bool[,] allWildPosition { get; set; }
	uint[] baseGameRNG { get; set; }
	uint[] backupGameRNG { get; set; }
	bool hitAllReelStop { get; set; }
	bool waitRNG { get; set; }
	uint[] freeSpinTimes { get; set; }
	byte freeSpinTimeSelect { get; set; }
	uint retriggerBase { get; set; }
	double[] freeGameMultipliers { get; set; }
	int freeGameMultiplierSelect { get; set; }
	List<GameWebSocketServer.ServerResponseWinLineDetail> winLineDatas { get; set; }
	List<GameWebSocketServer.ServerResponseWinLineDetail> backupwinLineDatas { get; set; }
	long gameSeqNum { get; set; }
	long backupGameSeqNum { get; set; }
	int reelStopedCount { get; set; }
	int topSymbolID { get; set; }
	double sumWinAmount { get; set; }
	double sumGambleAmount { get; set; }
	double sumFreeWinAmount { get; set; }
	List<uint> pokerHistory { get; set; }
	GameWebSocketServer.ServerResponseWinLineDetail nextWinData();
}

/// <summary>
/// The spin result and what the commands work out from it. nextWinData gives the win lines in turn,
/// from the first again whenever winLineDatas is set.
/// </summary>
public class MathRNG : IMathRNG
{
	/// <summary>
	/// Starts as an empty list rather than null, so winLineDatas can be read before the first spin.
	/// </summary>
	private List<GameWebSocketServer.ServerResponseWinLineDetail> lines = new List<GameWebSocketServer.ServerResponseWinLineDetail>();
	private int nextLine;

	/// <summary>
	/// Returns the line at nextLine and advances, wrapping after the last: with two lines,
	/// successive calls give 0, 1, 0, 1. On an empty list the indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public GameWebSocketServer.ServerResponseWinLineDetail nextWinData()
	{
		GameWebSocketServer.ServerResponseWinLineDetail line = this.lines[this.nextLine];
		this.nextLine = (this.nextLine + 1) % this.lines.Count;
		return line;
	}

	public List<GameWebSocketServer.ServerResponseWinLineDetail> winLineDatas
	{
		get
		{
			return this.lines;
		}
		set
		{
			// Assigning a list, even the same one, resets the cursor. Changing the list in place
			// does not, so shrinking it to nextLine or fewer entries makes the next call throw.
			this.lines = value;
			this.nextLine = 0;
		}
	}

	public bool[] haveC1 { get; set; }
	public bool[] haveS1 { get; set; }
	public bool[] haveWild { get; set; }
	public bool[,] allS1Position { get; set; }
	public bool[,] allWildPosition { get; set; }
	/// <summary>
	/// Twenty stops, one per grid cell; the tests and the example host number cells as row * 5 +
	/// reel.
	/// </summary>
	public uint[] baseGameRNG { get; set; }
	/// <summary>
	/// The free-game test expects baseGameRNG's values here after CHANGE_FREE.
	/// </summary>
	public uint[] backupGameRNG { get; set; }
	public bool hitAllReelStop { get; set; }
	public bool waitRNG { get; set; }
	public uint[] freeSpinTimes { get; set; }
	public byte freeSpinTimeSelect { get; set; }
	public uint retriggerBase { get; set; }
	public double[] freeGameMultipliers { get; set; }
	public int freeGameMultiplierSelect { get; set; }
	public List<GameWebSocketServer.ServerResponseWinLineDetail> backupwinLineDatas { get; set; }
	public long gameSeqNum { get; set; }
	public long backupGameSeqNum { get; set; }
	/// <summary>
	/// Set back to zero, together with sumWinAmount, by each spin result from the server.
	/// </summary>
	public int reelStopedCount { get; set; }
	public int topSymbolID { get; set; }
	public double sumWinAmount { get; set; }
	public double sumGambleAmount { get; set; }
	/// <summary>
	/// The test sets 123.4 here and expects the next base spin after free spins to record a win of
	/// 123.
	/// </summary>
	public double sumFreeWinAmount { get; set; }
	public List<uint> pokerHistory { get; set; }
}
