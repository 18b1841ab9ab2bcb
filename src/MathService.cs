using System;
using System.IO;
using Newtonsoft.Json;

public interface IMathService
{
	void connect();
}

/// <summary>
/// Loads math.json beside the program: the reel strips, freeSpinTimes and the bet settings.
/// </summary>
public class MathService : IMathService
{
	public void connect()
	{
		string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "math.json"));
		JsonConvert.PopulateObject(json, this.strips);
		JsonConvert.PopulateObject(json, this.rng);
		JsonConvert.PopulateObject(json, this.game);
	}

	[Inject]
	public IMathStrips strips { get; set; }

	[Inject]
	public IMathRNG rng { get; set; }

	[Inject]
	public IGameData game { get; set; }
}
