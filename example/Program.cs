// The start: the server stand-in on loopback (the game's *.example hosts reach it through http_proxy), then the run.
using System;

public static class Program
{
	public static void Main()
	{
		GameServer.Start(0, "ServerUsers.json");
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
		Console.WriteLine("server: {0}", GameServer.ProxyUrl);
		Run.Play(Console.Out);
		GameServer.Stop();
	}
}
