/*
 * Plays the level through Level.Run commands and then checks the scene: which objects are shown,
 * rigid body flags, health bar scales, facing and the clock. Play rebuilds the scene before its
 * commands, and Run asserts that every command prints nothing, so a misspelt command or object
 * name fails the test at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// Returns the camera, which carries the level-wide scripts.
	/// </summary>
	static GameObject Play(params string[] commands)
	{
		Level.Build();
		Run(commands);
		return Level.Find("MainCamera");
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Level.Run(command));
	}

	static bool Shown(string name) => Level.Find(name).activeSelf;

	static Rigidbody Body(string name) => Level.Find(name).GetComponent<Rigidbody>();

	/// <summary>
	/// Returns the x scale of the health bar; 1 means no damage yet.
	/// </summary>
	static float Bar(string name) => Level.Find(name + "_bar").transform.localScale.x;

	/// <summary>How far the looker's forward is from the way to the target: 0 when it faces it.</summary>
	static float Off(GameObject looker, string target)
	{
		// Normalising the way to the target makes the result 0 when facing it and 2 when facing
		// straight away.
		Vector3 toward = Level.Find(target).transform.position - looker.transform.position;
		return (toward * (1 / toward.magnitude) - looker.transform.forward).magnitude;
	}

	[Fact]
	public void LevelStartShowsTheChosenVehicleAndEndsTheIntroAfterSevenSeconds()
	{
		// "wait 0" runs one frame, so every Start runs with SelectedHorse already set to 2.
		GameObject cam = Play("pref SelectedHorse 2", "wait 0");
		Assert.Equal(new[] { false, false, true, false, false }, new[] { 0, 1, 2, 3, 4 }.Select(i => Shown("vehicle" + i)));
		Assert.True(Shown("controls2") && Shown("joystick2") && !Shown("controls1") && !Shown("joystick3"));
		Assert.Equal("0/3", Level.Find("counter").GetComponent<TextMesh>().text);
		Assert.Equal(0, Off(cam, "vehicle3"), 3);
		Assert.True(Shown("introdialog") && !Shown("armycar"));

		// With 1/64 s frames the clock reaches 443/64, about 6.92 s, after this wait, and 449/64,
		// about 7.02 s, after the next 0.1 s (6 frames).
		Run("wait 6.9");
		Assert.True(Shown("introdialog"));
		Run("wait 0.1");
		Assert.True(!Shown("introdialog") && Shown("armycar") && !Shown("car"));
		Assert.Equal(0, Off(cam, "vehicle4"), 3);
	}

	[Fact]
	public void PhysicsButtonsActOnTheChosenVehicleOnly()
	{
		Play("pref SelectedHorse 4", "wait 0", "tap MainCamera startgames");
		Assert.True(Body("vehicle4").useGravity && !Body("vehicle4").isKinematic);
		Assert.True(!Body("vehicle2").useGravity && Body("vehicle2").isKinematic);
		Run("tap MainCamera onkinematic");
		Assert.True(Body("vehicle4").isKinematic);
		Run("tap MainCamera offkinematic");
		Assert.False(Body("vehicle4").isKinematic);
	}

	[Fact]
	public void RocketsLeaveBothNozzlesOfTheChosenVehicleMovingForward()
	{
		Play("pref SelectedHorse 2", "wait 0", "tap MainCamera onfirerocket");
		GameObject[] rockets = Host.objects.Where(o => o.name == "rocket(Clone)").ToArray();
		// The two rockets match vehicle2's nozzles at 10 times 2, minus and plus 1.
		Assert.Equal(new[] { 19f, 21f }, rockets.Select(r => r.transform.position.x));
		// The nozzles are unrotated, so forward is +z and each velocity is (0, 0, 50).
		Assert.All(rockets, r => Assert.Equal(50, r.GetComponent<Rigidbody>().velocity.z, 3));
	}

	[Fact]
	public void FlyingSwapsTheControlsAndRollsWithTheStickUntilDriving()
	{
		GameObject cam = Play("pref SelectedHorse 2", "wait 0");
		GameObject car = Level.Find("vehicle2");
		// The starting angles make it visible that flying clears the pitch, keeps the heading and
		// takes the roll from the stick.
		car.transform.localEulerAngles = new Vector3(10, 30, 5);
		// Disabling the follow script lets the test see flying turn it back on.
		cam.GetComponent<SmoothFollow>().enabled = false;
		string[] panels = { "drive2", "flysticks2", "wings2", "reset2", "views2" };
		Run("tap vehicle2 onfly", "stick leftstick2 1", "wait 0");
		Assert.Equal(new[] { false, true, true, false, false }, panels.Select(Shown));
		Assert.Equal(new Vector3(0, 30, -45), car.transform.localEulerAngles);
		Assert.True(!Body("vehicle2").useGravity && Body("vehicle2").isKinematic && cam.GetComponent<SmoothFollow>().enabled);
		Assert.False(car.GetComponent<EVP.VehicleController>().enabled || car.GetComponent<EVP.VehicleAudio>().enabled);

		Run("tap vehicle2 ondrive", "stick leftstick2 -1", "wait 0");
		Assert.Equal(new[] { true, false, false, true, true }, panels.Select(Shown));
		Assert.Equal(-45f, car.transform.localEulerAngles.z);
		Assert.True(Body("vehicle2").useGravity && !Body("vehicle2").isKinematic);
		Assert.True(car.GetComponent<EVP.VehicleController>().enabled && car.GetComponent<EVP.VehicleAudio>().enabled);
	}

	[Fact]
	public void BossDestroyedOnTheFortySecondHitOpensTheSuccessDialogAfterEightAndAHalfSeconds()
	{
		// Hits by "car", the carchange object, leave the boss bar at 1.
		GameObject cam = Play("pref SelectedHorse 2", "wait 0", "hit boss car 5");
		Assert.Equal(1f, Bar("boss"));
		// 41 hits by the chosen vehicle leave the boss standing; the next one, the 42nd, destroys
		// it.
		Run("hit boss vehicle2 41");
		Assert.True(Shown("boss_bar") && !Shown("boss_reference2"));
		Run("hit boss vehicle2");
		Assert.True(!Shown("boss_bar") && Shown("boss_reference2") && !cam.GetComponent<AudioSource>().enabled);

		// 8.4 s is 538 frames and the next 0.1 s another 6, so the dialog opens between about 8.42
		// and 8.52 s after the hit.
		Run("wait 8.4");
		Assert.False(Shown("successdialog") || Body("boss_dest2").isKinematic);
		Run("wait 0.1");
		Assert.True(Shown("successdialog") && Body("boss_dest2").isKinematic);
		// deltaTime is step times timeScale, so a clock that stays still through 64 frames shows
		// timeScale is 0.
		float stopped = Time.time;
		Run("wait 1");
		Assert.Equal(stopped, Time.time);
	}

	[Theory]
	[InlineData("Enemy", "Enemy_dest2", "Enemy_dest3")]
	[InlineData("enemy2", "enemy2_dest3", "enemy2_dest2")]
	public void EnemyCarDestroyedCountsOnceAndFreezesItsDestinationAfterThreeSeconds(string car, string frozen, string free)
	{
		// 43 hits, one past the destroying one, check that the car is counted only once.
		Play("pref SelectedHorse 2", "wait 0", $"hit {car} vehicle2 43");
		Assert.True(!Shown(car + "_bar") && Shown(car + "_fire"));
		// This is one fewer than the 3 left when nothing is destroyed.
		Assert.Equal(2, Gamecontroler.count);
		Run("wait 2.9");
		Assert.Equal(0, Off(Level.Find("arrow"), car + "_message"), 3);
		Assert.False(Body(frozen).isKinematic);
		Run("wait 0.1");
		Assert.True(Body(frozen).isKinematic && !Body(free).isKinematic);
	}

	[Fact]
	public void EnemyCarTaggedOtherwiseTakesNoDamage()
	{
		Play("pref SelectedHorse 2", "wait 0");
		Level.Find("Enemy").tag = "Untagged";
		Run("hit Enemy vehicle2 42");
		Assert.Equal(1f, Bar("Enemy"));
		Assert.Equal(3, Gamecontroler.count);
	}

	[Fact]
	public void DamageOnlyCarDestroyedCountsOnce()
	{
		Play("pref SelectedHorse 2", "wait 0", "hit car3 vehicle2 43");
		Assert.False(Shown("car3_bar"));
		Assert.Equal(2, Gamecontroler.count);
	}

	[Fact]
	public void LastCarDestroyedSendsTheSoldierAndTheCameraAfterHim()
	{
		// Two of the three cars are gone; three seconds on, there is no soldier yet.
		GameObject cam = Play("pref SelectedHorse 2", "wait 0", "tap MainCamera startgames", "hit car3 vehicle2 42", "hit Enemy vehicle2 42", "wait 3");
		Assert.Null(Level.Find("soldier(Clone)"));
		Assert.False(Body("vehicle2").isKinematic);

		// Destroying the third car sends out a soldier clone at vehicle2's x of 20.
		Run("hit enemy2 vehicle2 42", "wait 3");
		GameObject soldier = Level.Find("soldier(Clone)");
		Assert.Equal((20f, "Run"), (soldier.transform.position.x, soldier.GetComponent<Animation>().playing));
		Assert.True(Body("vehicle2").isKinematic);
		Assert.False(Level.Find("soldier").GetComponent<SoldierRun>().enabled);
		Run("wait 2.9");
		Assert.Equal(0, Off(soldier, "enemy2"), 3);
		// At 2.9 s the camera isn't yet on the soldier; at 3.0 s it is.
		Assert.True(Off(cam, "soldier(Clone)") > 0.1);
		// 41.2 away at the start, less 2.9 s at speed 5.
		Assert.Equal(26.7, (Level.Find("enemy2").transform.position - soldier.transform.position).magnitude, 1);
		Run("wait 0.1");
		Assert.Equal(0, Off(cam, "soldier(Clone)"), 3);
	}
}
