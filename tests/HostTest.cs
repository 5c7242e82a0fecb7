using System.IO;
using UnityEngine;

/// <summary>A test that plays the game from the host, as a player would.</summary>
public abstract class HostTest : EngineTest
{
	protected readonly StringWriter Output = new StringWriter();
	protected readonly Host Host;

	protected HostTest()
	{
		Host = new Host(Output);
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands)
			Host.Execute(command);
	}

	protected string Screen { get { return Host.Screen(); } }
	protected string Scene { get { return Engine.LoadedSceneName; } }
}
