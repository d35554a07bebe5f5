using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	static GameObject Play(params string[] commands)
	{
		Level.Build();
		foreach (string command in commands)
			Assert.Equal("", Level.Run(command));
		return Level.Find("MainCamera");
	}

	static bool Shown(string name) => Level.Find(name).activeSelf;

	static void AssertFaces(GameObject looker, string target)
	{
		Vector3 toward = Level.Find(target).transform.position - looker.transform.position, forward = looker.transform.forward;
		Assert.Equal(0, (toward * (1 / toward.magnitude) - forward).magnitude, 3);
	}

	[Fact]
	public void LevelStartShowsTheChosenVehicleAndEndsTheIntroAfterSevenSeconds()
	{
		GameObject cam = Play("pref SelectedHorse 2", "wait 0");
		Assert.Equal(new[] { false, false, true, false, false }, new[] { 0, 1, 2, 3, 4 }.Select(i => Shown("vehicle" + i)));
		Assert.True(Shown("controls2") && Shown("joystick2") && !Shown("controls1") && !Shown("joystick3"));
		Assert.Equal("0/3", Level.Find("counter").GetComponent<TextMesh>().text);
		AssertFaces(cam, "vehicle3");
		Assert.True(Shown("introdialog") && !Shown("armycar"));

		Level.Run("wait 6.9");
		Assert.True(Shown("introdialog"));
		Level.Run("wait 0.1");
		Assert.True(!Shown("introdialog") && Shown("armycar") && !Shown("car"));
		AssertFaces(cam, "vehicle4");
	}
}
