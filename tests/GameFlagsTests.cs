/*
 * Builds a scene by hand holding only a GameFlags object with two flags, one starting true, and
 * runs a frame. It then subscribes to each flag's ValueChanged before calling Init directly, so
 * both the values and the start-value events, in array order, can be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameFlagsTests : EngineTest
{
	[Fact]
	public void InitSetsEachFlagToItsStartValueAndRaisesValueChanged()
	{
		GameFlags flags = null;
		Engine.RegisterScene("Flags", () =>
		{
			flags = new GameObject("GameFlags").AddComponent<GameFlags>();
			flags.Flags = new[] { new GameFlag { Name = "FireCamp", ValueOnStart = true }, new GameFlag { Name = "Radio" } };
		});
		Engine.LoadScene("Flags");
		Engine.Frame();
		var changes = new List<string>();
		foreach (GameFlag flag in flags.Flags)
			flag.ValueChanged += value => changes.Add(flag.Name + "=" + value);

		GameFlags.Get().Init();

		Assert.True(flags._IsInited);
		Assert.True(flags.GetFlag("FireCamp").value);
		Assert.False(flags.GetFlag("Radio").value);
		Assert.Equal(new[] { "FireCamp=True", "Radio=False" }, changes);
	}
}
