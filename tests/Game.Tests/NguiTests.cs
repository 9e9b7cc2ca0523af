using UnityEngine;
using Xunit;

// The game's own UI scripts driven through the NGUI replacement (stubs/NGUI) on the stand-in's frames.
public class NguiTests
{
	// a scene load that an earlier test's game code asked for happens in the next frame, as in Unity:
	// it is let happen before the widgets are made, so that it does not take them away
	public NguiTests()
	{
		StandInPlayer.Frame();
	}

	// counts the message UIFade sends when all its colour tweens are done
	public class FadeEndProbe : MonoBehaviour
	{
		public int Ends;
		void TweenColorEnd() { Ends++; }
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) StandInPlayer.Frame();
	}

	static UIFade NewFade(out UISprite icon, out FadeEndProbe probe)
	{
		GameObject root = new GameObject("Fade");
		UIFade fade = root.AddComponent<UIFade>();
		fade.m_FadeInInterval = 0.2f;
		fade.m_KeepVisableInterval = 0.5f;
		fade.m_FadeOutInterval = 0.3f;
		GameObject child = new GameObject("Icon");
		child.transform.parent = root.transform;
		icon = child.AddComponent<UISprite>();
		probe = root.AddComponent<FadeEndProbe>();
		return fade;
	}

	[Fact]
	public void FadeShowsItsWidgetsThenFadesThemOutWhenTheTweensFinish()
	{
		UISprite icon;
		FadeEndProbe probe;
		UIFade fade = NewFade(out icon, out probe);

		fade.ShowUI();
		Frames(10); // 0.33 s: the 0.2 s fade-in is over, the 0.5 s keep time is not
		Assert.Equal(1, probe.Ends);
		Assert.Equal(1f, icon.alpha);

		Frames(30); // keep time runs out, then the 0.3 s fade-out ends
		Assert.Equal(2, probe.Ends);
		Assert.Equal(0f, icon.alpha);
	}

	[Fact]
	public void ClickOnAShownFadeHidesAtOnceAndOnAHiddenOneDoesNothing()
	{
		UISprite icon;
		FadeEndProbe probe;
		UIFade fade = NewFade(out icon, out probe);

		fade.onClicks();
		Assert.Equal(1f, icon.alpha);

		fade.ShowUI();
		Frames(10);
		fade.onClicks();
		Assert.Equal(0f, icon.alpha);
		Frames(30);
		Assert.Equal(1, probe.Ends); // only the fade-in reported; the zero-time hide and no fade-out
	}

	[Fact]
	public void ClickSentByUICameraRunsTheLongPressDelegatesAndReleaseRunsItsOwn()
	{
		GameObject go = new GameObject("Press");
		LongPressEvent press = go.AddComponent<LongPressEvent>();
		int pressed = 0, released = 0;
		press.onPress.Add(new EventDelegate(() => pressed++));
		EventDelegate.Add(press.onRelease, () => released++, true);

		UICamera.Notify(go, "OnClick", null);
		Assert.Equal(1, pressed);
		Assert.Equal(0, released);

		press.ClickRelease();
		press.ClickRelease(); // the release delegate was one-shot
		Assert.Equal(1, released);
	}
}
