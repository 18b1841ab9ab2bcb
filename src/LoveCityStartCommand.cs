/*
 * Starts the game by resetting shared state and reading launch parameters and the player's login
 * data from the Android activity. It then sets the landscape orientation, opens the web socket to
 * the server the launcher supplies, and asks for recovery data when needed. A launcher version
 * newer than the game's sends the player to the store and stops startup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoveCityStartCommand : StartCommand
{
public override void Execute()
{
	this.state.currentScene = GamesEvent.GameScenes.INIT;
	this.dispatcher.Dispatch(SystemEvent.SystemEvents.INIT_LOG, "StartCommand Execute");
	this.math.connect();
	this.dispatcher.Dispatch(SystemEvent.SystemEvents.INIT_LOG, "math.connect()");
	this.systemobj.SiganatureCheckReady = true;
	this.systemobj.serverLockCommands = new Queue();
	this.game.voiceLevel = 1f;
	this.game.voiceIndex = 1;
	this.objs.lineBoxs = new bool[this.strips.reelXCount, this.strips.reelYCount];
	this.objs.symbols = new bool[this.strips.reelXCount, this.strips.reelYCount];
	// Twenty RNG slots, one per window cell, matching the cell-indexed reads in the reel commands.
	this.rng.baseGameRNG = new uint[20];
	this.rng.pokerHistory = new List<uint>();
	AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
	// int.Parse throws if the launcher returns a ver value that is not numeric.
	int launcherVersion = int.Parse(androidJavaObject.Call<string>("getParmeterByKey", new object[]
	{
		"ver"
	}));
	// Returning here skips reading credentials and connecting, so the app only opens the store and
	// quits.
	if (launcherVersion > int.Parse(this.game.gameVersion))
	{
		this.openStore();
		return;
	}
	this.player.playerAccount = androidJavaObject.Call<string>("getAccount", new object[0]);
	this.player.playerPassword = androidJavaObject.Call<string>("getToken", new object[0]);
	this.player.playerWebID = androidJavaObject.Call<string>("getWebID", new object[0]);
	this.player.playerIP = androidJavaObject.Call<string>("getParmeterByKey", new object[]
	{
		"publicip"
	});
	this.player.playerScreenDirection = androidJavaObject.Call<string>("getParmeterByKey", new object[]
	{
		"direction"
	});
	this.game.language = androidJavaObject.Call<string>("getLanguage", new object[0]);
	string serverIp = androidJavaObject.Call<string>("getServerIp", new object[0]);
	string serverPort = androidJavaObject.Call<string>("getServerPort", new object[0]);
	string serverAddress = serverIp + ":" + serverPort;
	// The chosen side is applied first, then auto-rotation is enabled but limited to the two
	// landscape sides.
	if (this.player.playerScreenDirection == "left")
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	else
	{
		Screen.orientation = ScreenOrientation.LandscapeRight;
	}
	Screen.orientation = ScreenOrientation.AutoRotation;
	Screen.autorotateToLandscapeLeft = true;
	Screen.autorotateToLandscapeRight = true;
	Screen.autorotateToPortrait = false;
	Screen.autorotateToPortraitUpsideDown = false;
	string url = "ws://" + serverAddress;
	this.dispatcher.Dispatch(SystemEvent.SystemEvents.INIT_LOG, "web connect(" + serverAddress + ")");
	this.ws.connect(url);
	// Recovery data is requested only after the connect call has been made.
	if (this.recoveryState.needRecovery)
	{
		this.dispatcher.Dispatch(SystemEvent.SystemEvents.INIT_LOG, string.Empty);
		this.dispatcher.Dispatch(GamesEvent.GameEvents.INIT_RECOVERY_DADA);
	}
}

/// <summary>
/// Opens the game's store page and then quits; being virtual, a derived command can replace this
/// step.
/// </summary>
protected virtual void openStore()
{
	Application.OpenURL("market://details?id=com.Company.lovecity");
	Application.Quit();
}
}
