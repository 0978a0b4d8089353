/*
 * Pauses and resumes through PauseController.setPause while the engine loop runs. Two probes, on
 * an active and an inactive object, record what each of them is told.
 */
using UnityEngine;
using Xunit;

// The pause: a script of src driven through the engine loop.
public class PauseTests : Harness
{
	/// <summary>
	/// Counts DidPause calls and keeps the last argument passed.
	/// </summary>
	class PauseProbe : MonoBehaviour
	{
		public int calls;
		public bool last;
		public void DidPause(bool pause) { calls++; last = pause; }
	}

	[Fact]
	public void SetPauseStopsTimeAndTellsEveryObject()
	{
		Start();
		var probe = new GameObject("probe").AddComponent<PauseProbe>();
		var hidden = new GameObject("hidden").AddComponent<PauseProbe>();
		// The inactive object must get no call, so its count stays 0.
		hidden.gameObject.active = false;
		PauseController pause = Find<PauseController>();

		pause.setPause(true);
		float t = Time.time;
		Run("wait 10");
		Assert.Equal(0f, Time.timeScale);
		// With the time scale at 0, Time.time does not move over ten frames.
		Assert.Equal(t, Time.time);
		Assert.True(probe.last && pause.paused);
		Assert.Equal(0, hidden.calls);

		pause.setPause(false);
		Run("wait 10");
		Assert.False(probe.last);
		Assert.Equal(2, probe.calls);
		Assert.True(Time.time > t);
	}
}
