// Stands in for NGUI (the Tasharen UI library): NGUIMath. Keeps only the members the game calls.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Slows the velocity down: each millisecond keeps (1 - strength / 1000) of it.
	/// Returns the distance covered meanwhile.
	/// </summary>
	public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		float kept = Mathf.Pow(1f - strength * 0.001f, Mathf.Min(deltaTime, 1f) * 1000f);
		Vector2 covered = velocity * ((1f + kept) * 0.5f * deltaTime);
		velocity = velocity * kept;
		return covered;
	}
}
