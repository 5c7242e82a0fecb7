/*
 * Runs ScalingPopup's show and hide cycle in the test engine on a bare scene. RecordingPopup logs
 * each displayed and hidden handler after the base one runs, so the tests check the handlers'
 * order against Visible and against the scale tween's progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopupTests : EngineTest
{
	class RecordingPopup : ScalingPopup
	{
		public readonly List<string> Calls = new List<string>();
		/// <summary>
		/// The base handler runs first, so each entry records a handler that has already finished.
		/// </summary>
		public override void OnPopupDisplayed() { base.OnPopupDisplayed(); Calls.Add("Displayed"); }
		public override void OnPopupHidden() { base.OnPopupHidden(); Calls.Add("Hidden"); }
	}

	[Fact]
	public void ScalingPopupTurnsVisibleFrameByFrameThenHiddenAndRunsItsFinishHandlers()
	{
		RecordingPopup popup = null;
		Engine.RegisterScene("Popup", () =>
		{
			popup = new GameObject("Popup").AddComponent<RecordingPopup>();
			popup.UseOverlay = false;
			TweenScale tween = popup.GetComponent<TweenScale>();
			tween.from = Vector3.zero;
			tween.to = Vector3.one;
			tween.duration = 0.3f;
			// Disabled, so the tween runs only when Display or Hide starts it. Its 0.3 s from zero
			// to full scale ends well within each 0.5 s run.
			tween.enabled = false;
			new GameObject("Content").transform.SetParent(popup.transform);
		});
		Engine.LoadScene("Popup");
		Engine.Run(0.5f);
		Assert.False(popup.Visible);
		// Loading the scene hides the popup: one Hidden call, and its Content child is switched
		// off.
		Assert.Equal(new[] { "Hidden" }, popup.Calls);
		Assert.False(popup.transform.Find("Content").gameObject.activeSelf);

		popup.Display();
		Engine.Frame();
		Assert.True(popup.Visible);
		Assert.True(popup.transform.localScale.x < 1f);
		Engine.Run(0.5f);
		Assert.Equal(Vector3.one, popup.transform.localScale);
		Assert.Equal(new[] { "Hidden", "Displayed" }, popup.Calls);

		popup.Hide();
		Engine.Frame();
		// Still visible while the tween shrinks it; only at the tween's end does it turn hidden
		// and log Hidden.
		Assert.True(popup.Visible);
		Engine.Run(0.5f);
		Assert.False(popup.Visible);
		Assert.Equal(new[] { "Hidden", "Displayed", "Hidden" }, popup.Calls);
	}
}
