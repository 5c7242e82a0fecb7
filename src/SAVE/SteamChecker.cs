using UnityEngine;

/// <summary>
/// Marker of the Steam build: its presence in the scene puts the saves under the Steam user's folder (SaveManager)
/// and sends the buy button to the Steam store (GameOverPopup).
/// </summary>
public class SteamChecker : TPSingleton<SteamChecker>
{
}
