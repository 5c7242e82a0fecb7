using UnityEngine;

/// <summary>
/// Marker of the demo build: its presence in the Game scene ends the game after day 5 (DayManager.PrepareCampForNight),
/// with the demo's game over texts and buy button (GameOverPopup).
/// </summary>
public class DemoManager : TPSingleton<DemoManager>
{
}
