/*
 * Plain models shared through the context, one instance per interface: the fixed 5 x 4 grid with
 * its strips, the cell lock flags, bet and credit settings, player details and the running win
 * history. They do not check or link values, so code that writes one field must keep related
 * fields consistent, such as reelLocked and reelLockedCount.
 */
using System.Collections;

public interface IMathStrips
{
	int reelXCount { get; }
	int reelYCount { get; }
	uint[] getBaseGameStripByReelNum(byte reel);
	uint[] getFreeGameStripByReelNum(byte reel);
}

/// <summary>
/// The 5 x 4 grid and the reel strips that MathService loads.
/// </summary>
public class MathStrips : IMathStrips
{
	/// <summary>
	/// Fixed at 5 reels by 4 rows, 20 cells in all, which matches the length of reelLocked and the
	/// 20 stops of baseGameRNG. These properties have no setter, so math.json cannot change the
	/// grid size.
	/// </summary>
	public int reelXCount
	{
		get
		{
			return 5;
		}
	}

	public int reelYCount
	{
		get
		{
			return 4;
		}
	}

	/// <summary>
	/// One strip per reel, set by MathService from math.json; both arrays stay null until it runs.
	/// </summary>
	public uint[][] baseStrips { get; set; }
	public uint[][] freeStrips { get; set; }

	/// <summary>
	/// reel indexes the array directly. An index past the loaded strips throws
	/// IndexOutOfRangeException, and calling before the strips are loaded throws
	/// NullReferenceException.
	/// </summary>
	public uint[] getBaseGameStripByReelNum(byte reel)
	{
		return this.baseStrips[reel];
	}

	public uint[] getFreeGameStripByReelNum(byte reel)
	{
		return this.freeStrips[reel];
	}
}

public interface IReelData
{
	bool[] reelLocked { get; set; }
	int reelLockedCount { get; set; }
}

public class ReelData : IReelData
{
	/// <summary>
	/// One flag per grid cell. reelLockedCount is a separate value that whoever sets a flag must
	/// keep in step; the free-game test expects cells 0, 2 and 8 with a count of 3.
	/// </summary>
	public bool[] reelLocked { get; set; } = new bool[20];
	public int reelLockedCount { get; set; }
}

public interface IGameData
{
	uint bet { get; set; }
	uint[] betList { get; set; }
	byte betIndex { get; set; }
	double credit { get; set; }
	bool havePlayGamble { get; set; }
	uint freegameTimesLimit { get; set; }
	int lineIndex { get; set; }
	string gameVersion { get; }
	float voiceLevel { get; set; }
	int voiceIndex { get; set; }
	string language { get; set; }
}

public class GameData : IGameData
{
	public uint bet { get; set; }
	public uint[] betList { get; set; }
	public byte betIndex { get; set; }
	/// <summary>
	/// A double taken as is from the server's Credit, unlike the whole-number credit in
	/// BaseHistory.
	/// </summary>
	public double credit { get; set; }
	public bool havePlayGamble { get; set; }
	public uint freegameTimesLimit { get; set; }
	public int lineIndex { get; set; }
	/// <summary>
	/// Fixed at "1". The launcher test expects ver=1 to start normally, and ver=2 to open the store
	/// and quit.
	/// </summary>
	public string gameVersion
	{
		get
		{
			return "1";
		}
	}
	public float voiceLevel { get; set; }
	public int voiceIndex { get; set; }
	public string language { get; set; }
}

public interface IPlayer
{
	string playerAccount { get; set; }
	string playerPassword { get; set; }
	string playerWebID { get; set; }
	string playerIP { get; set; }
	string playerScreenDirection { get; set; }
}

/// <summary>
/// Startup fills these from the launcher values, as the start test checks.
/// </summary>
public class Player : IPlayer
{
	public string playerAccount { get; set; }
	public string playerPassword { get; set; }
	public string playerWebID { get; set; }
	public string playerIP { get; set; }
	public string playerScreenDirection { get; set; }
}

public interface ISystemObject
{
	bool SiganatureCheckReady { get; set; }
	Queue serverLockCommands { get; set; }
}

public class SystemObject : ISystemObject
{
	public bool SiganatureCheckReady { get; set; }
	public Queue serverLockCommands { get; set; }
}

public interface IGameObjects
{
	bool[,] lineBoxs { get; set; }
	bool[,] symbols { get; set; }
}

public class GameObjects : IGameObjects
{
	public bool[,] lineBoxs { get; set; }
	public bool[,] symbols { get; set; }
}

public interface IBaseHistory
{
	uint currentWin { get; set; }
	uint win { get; set; }
	ulong credit { get; set; }
}

/// <summary>
/// Win totals in whole numbers. The single-line test sees win and credit both go from 0 to 40 or to
/// 400, and a free-game total of 123.4 shows as 123.
/// </summary>
public class BaseHistory : IBaseHistory
{
	public uint currentWin { get; set; }
	public uint win { get; set; }
	public ulong credit { get; set; }
}

public interface IRecoveryGameState
{
	bool needRecovery { get; set; }
}

public class RecoveryGameState : IRecoveryGameState
{
	public bool needRecovery { get; set; }
}

public interface IBaseGameRecovery
{
}

public class BaseGameRecovery : IBaseGameRecovery
{
}

public interface IFreeSelectRecovery
{
}

public class FreeSelectRecovery : IFreeSelectRecovery
{
}
