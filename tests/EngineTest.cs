using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh stand-in engine on an empty data folder, and fails on a script exception.</summary>
public abstract class EngineTest : IDisposable
{
	/// <summary>
	/// One folder per test, so saves never carry over; Dispose deletes it.
	/// </summary>
	protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "camp-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataFolder);
		Engine.LogHandler = (type, message) => { };
		// A fixed seed gives the same island and the same rolls on every run.
		UnityEngine.Random.seed = 1;
		Engine.Reset();
	}

	public virtual void Dispose()
	{
		// Checked before the folder is deleted, so a script exception fails the test even when
		// every assert passed.
		Xunit.Assert.Empty(Engine.Exceptions);
		Directory.Delete(DataFolder, true);
	}
}
