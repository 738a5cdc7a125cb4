/*
 * Tests the check components frame by frame, each Player.Frame advancing time by 1/60 s. Checks
 * set up by Pinging evaluate every frame and send Ping to a shared recorder whose count the
 * asserts read. Checks set up by Showing are read through the active state of their target.
 */
using RALTADOR.ExtendedLibrary;
using UnityEngine;
using Xunit;

public class CheckTests : SceneTest
{
	readonly Recorder recorder;

	public CheckTests()
	{
		recorder = Make("recorder").AddComponent<Recorder>();
	}

	/// <summary>
	/// Makes a check evaluate every frame and send Ping to the recorder's object whenever it comes
	/// out true.
	/// </summary>
	T Pinging<T>(T check) where T : CheckBase
	{
		check.checkWhen = CheckBase.CheckWhen.Continuous;
		check.whenTrue = CheckBase.ActivationType.SendMessage;
		check.objectTrue = recorder.gameObject;
		check.messageTrue = "Ping";
		return check;
	}

	[Fact]
	public void StartCheckActsOnceThenDisablesItself()
	{
		GameObject watched = Make(), shown = Make(), hidden = Make();
		shown.SetActive(false);
		IsActiveCheck check = Make().AddComponent<IsActiveCheck>();
		check.objectToCheck = watched;
		check.whenTrue = CheckBase.ActivationType.Activate;
		check.objectTrue = shown;
		check.whenFalse = CheckBase.ActivationType.Deactivate;
		check.objectFalse = hidden;
		Player.Frame();
		Assert.True(shown.activeSelf);
		watched.SetActive(false);
		Player.Frame();
		// hidden stays active because the check, on its default timing, acted only in the first
		// frame and then disabled itself, so its false branch never ran.
		Assert.True(hidden.activeSelf);
		Assert.False(check.enabled);
	}

	[Theory]
	[InlineData(CheckBase.ActionWhen.ValueChange, 2)]
	[InlineData(CheckBase.ActionWhen.OnlyOnce, 1)]
	[InlineData(CheckBase.ActionWhen.Continuous, 3)]
	public void ContinuousCheckActsAsActionWhenSays(CheckBase.ActionWhen actionWhen, int pings)
	{
		GameObject watched = Make();
		IsActiveCheck check = Pinging(Make().AddComponent<IsActiveCheck>());
		check.objectToCheck = watched;
		check.actionWhen = actionWhen;
		// The frames run active, active, inactive, active: Continuous pings on all three active
		// frames, ValueChange on the first and on the return to active, and OnlyOnce only the
		// first time.
		foreach (bool active in new[] { true, true, false, true })
		{
			watched.SetActive(active);
			Player.Frame();
		}
		Assert.Equal(pings, recorder.pings);
		Assert.Equal(actionWhen != CheckBase.ActionWhen.OnlyOnce, check.IsContinuous());
	}

	[Fact]
	public void CountdownActsAtZeroOnceAndBindsTheTimeLeft()
	{
		TimeCountdownCheck timer = Pinging(Make().AddComponent<TimeCountdownCheck>());
		timer.timeCountdown = 62;
		ValueReceiver text = Make().AddComponent<ValueReceiver>(), whole = Make().AddComponent<ValueReceiver>(), exact = Make().AddComponent<ValueReceiver>();
		timer.bindTimeString = text.gameObject;
		timer.bindTimeInt = whole.gameObject;
		timer.bindTimeFloat = exact.gameObject;
		// 62 − 1.5 leaves 60.5 s, shown as 1:00 and bound whole as 60, with the exact value
		// allowed for frame rounding.
		Run(1.5f);
		Assert.Equal("1:00", text.stringValue);
		Assert.Equal(60, whole.intValue);
		Assert.InRange(exact.floatVal, 60.4f, 60.6f);
		// At 53 s, 9 s remain and nothing has fired; the next 10 s cross zero, which fires once
		// and binds 0.
		Run(51.5f);
		Assert.Equal("0:09", text.stringValue);
		Assert.Equal(0, recorder.pings);
		Run(10f);
		Assert.Equal(1, recorder.pings);
		Assert.Equal(0, whole.intValue);
	}

	[Fact]
	public void LoopingCountdownRestartsAndAStoppedClockKeepsItsTime()
	{
		TimeCountdownCheck timer = Pinging(Make().AddComponent<TimeCountdownCheck>());
		timer.timeCountdown = 1;
		timer.loop = true;
		// A 1 s loop over 3.5 s ends at 1, 2 and 3 s.
		Run(3.5f);
		Assert.Equal(3, recorder.pings);
		timer.StopClock();
		float left = timer.GetRemainingTime();
		// While stopped, the remaining time holds; once restarted, 0.1 s, six frames, takes about
		// 0.1 off it.
		Run(2f);
		Assert.Equal(left, timer.GetRemainingTime());
		timer.StartClock();
		Run(0.1f);
		Assert.InRange(timer.GetRemainingTime(), left - 0.15f, left - 0.05f);
	}

	[Fact]
	public void BindingValueCheckComparesOnlyOnceAValueIsBound()
	{
		GameObject target = Make();
		target.SetActive(false);
		BindingValueCheck check = Showing(Make().AddComponent<BindingValueCheck>(), target);
		check.compareInt = 5;
		check.numericType = BindingValueCheck.NumericCompareType.SmallerThen;
		Player.Frame();
		Assert.False(target.activeSelf);
		// With nothing bound, the target stayed hidden; bound 4 < 5 shows it, and switching to
		// GreaterThen hides it again without rebinding, since 4 > 5 is false.
		BindingUtil.UpdateBindValue(4, check.gameObject);
		Player.Frame();
		Assert.True(target.activeSelf);
		check.numericType = BindingValueCheck.NumericCompareType.GreaterThen;
		Player.Frame();
		Assert.False(target.activeSelf);
		check.valueType = BindingValueCheck.ValueType.FloatValue;
		check.compareFloat = 0.5f;
		BindingUtil.UpdateBindValue(0.75f, check.gameObject);
		Player.Frame();
		Assert.True(target.activeSelf);
		// "0:59" does not contain "1:", so the string comparison hides the target.
		check.valueType = BindingValueCheck.ValueType.StringValue;
		check.stringType = BindingValueCheck.StringCompareType.Contains;
		check.compareString = "1:";
		BindingUtil.UpdateBindValue("0:59", check.gameObject);
		Player.Frame();
		Assert.False(target.activeSelf);
	}

	[Fact]
	public void ConfigCheckComparesTheStoredValue()
	{
		// The stored "7" is above 5 as an int, but as a string it does not contain "8", so that
		// check hides contains, which starts active.
		ExlAPI.SetConfig("test.level", "7");
		GameObject greater = Make(), contains = Make();
		ConfigCheck levelCheck = Showing(Make().AddComponent<ConfigCheck>(), greater);
		levelCheck.configName = "test.level";
		levelCheck.compareInt = 5;
		levelCheck.numericType = ConfigCheck.NumericCompareType.GreaterThen;
		ConfigCheck textCheck = Showing(Make().AddComponent<ConfigCheck>(), contains);
		textCheck.configName = "test.level";
		textCheck.valueType = ConfigCheck.ValueType.StringValue;
		textCheck.stringType = ConfigCheck.StringCompareType.Contains;
		textCheck.compareString = "8";
		Player.Frame();
		Assert.True(greater.activeSelf);
		Assert.False(contains.activeSelf);
	}

	[Fact]
	public void CollisionCheckFiltersByTagAndSpeed()
	{
		CollisionEnterCheck check = Pinging(Make().AddComponent<CollisionEnterCheck>());
		check.onlyWithTag = "Ball";
		check.onlyWithVelocityAbove = 2;
		GameObject ball = Make(), wall = Make();
		ball.tag = "Ball";
		// One frame first, so the check has started before the collisions arrive.
		Player.Frame();
		// The wall fails the tag filter, and the next ball hit fails the speed filter, its
		// magnitude √2 ≈ 1.41 not being above 2; only the speed-3 hits count.
		check.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = wall, relativeVelocity = new Vector3(0, 5, 0) });
		check.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ball, relativeVelocity = new Vector3(1, 1, 0) });
		Assert.Equal(0, recorder.pings);
		check.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ball, relativeVelocity = new Vector3(0, 3, 0) });
		Player.Frame();
		check.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ball, relativeVelocity = new Vector3(0, 3, 0) });
		Assert.Equal(2, recorder.pings);
	}

	[Fact]
	public void PlatformCheckReadsTheFlagOfThePlatformItRunsOn()
	{
		GameObject target = Make();
		PlatformCheck check = Showing(Make().AddComponent<PlatformCheck>(), target);
		check.iOS = false;
		Application.platform = RuntimePlatform.IPhonePlayer;
		Player.Frame();
		Assert.False(target.activeSelf);
		// With iOS false the target hides on the iPhone; Android, the default platform, shows it
		// and leaves the setting as it began.
		Application.platform = RuntimePlatform.Android;
		Player.Frame();
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void BackButtonCheckActsWhenEscapeIsReleased()
	{
		Pinging(Make().AddComponent<BackButtonCheck>());
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		// Pressing alone does nothing; the ping comes once Escape is released.
		Assert.Equal(0, recorder.pings);
		Player.ReleaseKey(KeyCode.Escape);
		Player.Frame();
		Assert.Equal(1, recorder.pings);
	}
}
