// The start: does the engine host's part and no more. It lays out the level's objects (the scene) and
// turns commands, one a line on standard input, into frames, collisions, button presses and joystick moves.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Command names and word counts decide what Run does. For example, "hit boss vehicle2 41" ends in
/// a number, so it leaves three words and matches "hit 3". "hit boss vehicle2" also matches "hit
/// 3", with a count of one. An empty line becomes " 0".
/// </summary>
public static class Level
{
	/// <summary>One frame's step, in seconds; a power of two keeps the clock exact.</summary>
	public const float Step = 1f / 64;

	/// <summary>
	/// Main builds the scene once, then runs commands until standard input ends. Each reply carries
	/// its own newline, and quiet commands write nothing.
	/// </summary>
	public static void Main()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	/// <summary>
	/// Returns the first object with this name in creation order, or null. Objects made in Build
	/// come before any "(Clone)" copies made later.
	/// </summary>
	public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);

	/// <summary>
	/// The new object adds itself to Host.objects. A parent only records the child, so the position
	/// given is where it stays.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", bool active = true, GameObject parent = null)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = position;
		made.SetActive(active);
		if (parent != null)
			made.transform.SetParent(parent.transform);
		return made;
	}

	/// <summary>
	/// Adds a Rigidbody with its defaults (gravity on, not kinematic) and returns the same object,
	/// so it can wrap a Make call.
	/// </summary>
	static GameObject WithBody(GameObject made)
	{
		made.AddComponent<Rigidbody>();
		return made;
	}

	public static void Build()
	{
		// Clearing first lets Build run again, as each test does, without objects, coroutines,
		// clock or preferences from an earlier run.
		Host.Clear();
		// The level-wide scripts all sit on the camera, so buttons such as startgames are pressed
		// on "MainCamera".
		GameObject cam = Make("MainCamera", new Vector3(0, 5, -20), "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<SmoothFollow>();
		GameDialogs dialogs = cam.AddComponent<GameDialogs>();
		dialogs.introdialog = Make("introdialog");
		dialogs.successdialog = Make("successdialog", active: false);
		Gamecontroler controller = cam.AddComponent<Gamecontroler>();
		controller.totalcars = 3;
		controller.soldierclone = Make("soldier", new Vector3(0, -100, 0));
		controller.soldierclone.AddComponent<Animation>();
		SoldierRun run = controller.soldierclone.AddComponent<SoldierRun>();
		run.speed = 5;
		// The template's SoldierRun is disabled, so Host skips its Update while the template waits
		// below the level.
		run.enabled = false;

		Playerselect select = cam.AddComponent<Playerselect>();
		select.totalenemy = 3;
		select.curenemy = Make("counter").AddComponent<TextMesh>();
		select.cars = new GameObject[5];
		select.controls = new GameObject[5];
		select.joystick = new GameObject[5];
		// One template rocket serves all ten nozzles. Instantiate copies its components, so each
		// launched rocket gets its own Rigidbody.
		GameObject rocket = WithBody(Make("rocket", new Vector3(0, -100, 0), "enemcar"));
		for (int i = 0; i < 5; i++)
		{
			// Vehicles start hidden, kinematic and without gravity, with vehicle i at x = 10i.
			GameObject car = select.cars[i] = Make("vehicle" + i, new Vector3(10 * i, 0, 0), "enemcar", false);
			Rigidbody body = car.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.isKinematic = true;
			car.AddComponent<EVP.VehicleController>();
			car.AddComponent<EVP.VehicleAudio>();
			select.controls[i] = Make("controls" + i, active: false);
			select.joystick[i] = Make("joystick" + i, active: false);
			FlydriveControl fly = car.AddComponent<FlydriveControl>();
			fly.drivecontrols = Make("drive" + i);
			fly.joysticks = Make("flysticks" + i, active: false);
			fly.leftjoystick = Make("leftstick" + i);
			fly.leftjoystick.AddComponent<EasyJoystick>();
			fly.carreset = Make("reset" + i);
			fly.wings = Make("wings" + i, active: false);
			fly.cameraviews = Make("views" + i);
			foreach (float side in new[] { -1f, 1f })
			{
				// The nozzles sit at x = 10i - 1 and 10i + 1, so vehicle2's are at 19 and 21. They
				// don't follow the car when it moves.
				GameObject nozzle = Make(side < 0 ? "rocketnozzle" : "rocketnozzle2", new Vector3(10 * i + side, 1, 2), parent: car);
				Rocketbombing bombing = nozzle.AddComponent<Rocketbombing>();
				bombing.rocket = rocket;
				bombing.speed = 50;
			}
		}

		Make("arrow", new Vector3(0, 3, 0), "Finish").AddComponent<TargetPod>();
		foreach (string tag in new[] { "Enemy", "enemy2" })
		{
			// Each enemy is named and tagged after its tag. Enemy is at x = -30 and enemy2 at x =
			// 30, both at z = 40.
			float x = tag == "Enemy" ? -30 : 30;
			GameObject enemy = Make(tag, new Vector3(x, 0, 40), tag);
			Make(tag + "_fire", enemy.transform.position, active: false, parent: enemy);
			Detection4 detection = enemy.AddComponent<Detection4>();
			detection.health_bar = Make(tag + "_bar");
			// The message marker is 20 further along z than its enemy.
			detection.MESSAGE3 = Make(tag + "_message", new Vector3(x, 0, 60));
			detection.destination2 = WithBody(Make(tag + "_dest2"));
			detection.destination3 = WithBody(Make(tag + "_dest3"));
		}
		Make("car3", new Vector3(0, 0, 50)).AddComponent<Detection5>().health_bar = Make("car3_bar");
		Detection3 boss = Make("boss", new Vector3(0, 0, 100)).AddComponent<Detection3>();
		boss.health_bar = Make("boss_bar");
		boss.reference2 = Make("boss_reference2", active: false);
		boss.destination2 = WithBody(Make("boss_dest2"));
		boss.gui = Make("boss_gui");

		carchange change = Make("cube", tag: "cube").AddComponent<carchange>();
		change.car = Make("car");
		change.armycar = Make("armycar", active: false);
	}

	/// <summary>Carries out one command; returns what it prints.</summary>
	public static string Run(string line)
	{
		// Dropping empty entries lets repeated spaces pass, and a blank line gives an empty array.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parsing uses the invariant culture, so "0.1" reads the same on every machine. An empty
		// array gives null here, and the parse fails.
		bool number = float.TryParse(w.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float n);
		// The second and third words are taken as object names. A missing word or object leaves
		// null.
		GameObject target = w.Length > 1 ? Find(w[1]) : null, by = w.Length > 2 ? Find(w[2]) : null;
		// The command's name and how many words it has, a number at the end left out.
		switch (w.FirstOrDefault() + " " + (w.Length - (number ? 1 : 0)))
		{
			case "pref 2" when number:
				PlayerPrefs.SetInt(w[1], (int)n);
				return "";
			case "wait 1" when number:
				// Runs round(n / Step) frames, at least one. "wait 0" still runs one frame, so
				// Start methods run. "wait 6.9" gives 441.6, so 442 frames.
				for (int i = Math.Max(1, (int)MathF.Round(n / Step)); i > 0; i--)
					Host.Frame(Step);
				return "";
			case "hit 3" when target != null && by != null:
				// Without a trailing number the collision happens once. A fractional count is
				// truncated.
				for (int i = number ? (int)n : 1; i > 0; i--)
					Host.Collide(target, by);
				return "";
			case "tap 3" when target != null:
				return Host.Press(target, w[2]) ? "" : "no method " + w[2] + " on " + w[1] + "\n";
			// Only the x axis is set; y is always 0.
			case "stick 2" when number && target?.GetComponent<EasyJoystick>() != null:
				target.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(n, 0);
				return "";
			// These cases are reached when a guard above fails. For hit, a found target means the
			// third word was the missing name; otherwise it is the second.
			case "hit 3":
			case "tap 3":
			case "stick 2":
				return "no " + (w[0] == "stick" ? "joystick" : "object") + " named " + (target != null && w[0] == "hit" ? w[2] : w[1]) + "\n";
			case " 0":
				return "";
			case "show 1":
				return Show();
			// This catches a wrong word count or a missing or unparsable number too. For example,
			// "wait" alone matches "wait 1", fails its guard and ends here.
			default:
				return "unknown command: " + line + "\n";
		}
	}

	/// <summary>
	/// Show writes one line per object in creation order. Body, text and clip fields appear only
	/// when that component exists, followed by a last line with the clock and Gamecontroler.count.
	/// </summary>
	static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject o in Host.objects)
		{
			Rigidbody body = o.GetComponent<Rigidbody>();
			text.Append(FormattableString.Invariant($"{o.name} active={o.activeSelf} pos={o.transform.position} rot={o.transform.localEulerAngles} scale={o.transform.localScale.x:F3}"))
				.Append(body == null ? "" : $" kinematic={body.isKinematic} gravity={body.useGravity} velocity={body.velocity}")
				.Append(o.GetComponent<TextMesh>() == null ? "" : " text=" + o.GetComponent<TextMesh>().text)
				.Append(o.GetComponent<Animation>() == null ? "" : " clip=" + o.GetComponent<Animation>().playing)
				.Append('\n');
		}
		return text.Append(FormattableString.Invariant($"time={Time.time:F3} timeScale={Time.timeScale} count={Gamecontroler.count}\n")).ToString();
	}
}
