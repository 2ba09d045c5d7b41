/*
 * Loading and GamePlay build one scene each by creating objects with Make and wiring the returned
 * components' fields to one another. GamePlay sets up the HUD and camera, a LevelLoader whose
 * array holds the results of Level for 1 to 13, and a PlayerSpawner holding PlayerTruck's eight
 * trucks beside eight spawn points. Level fills each level with Prop and Enemy. Level 13 takes its
 * own early-returning FreeModeScript branch. Level and PlayerTruck hand their finished objects
 * through Engine.Prefab.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Game;

// The loading and gameplay scenes, with the 13 level prefabs and the 8 player truck prefabs.
public static partial class Scenes
{
	public static void Loading ()
	{
		var loading = Make<global::Loading> ("Loading");
		loading.LoadingFiller = Make<Image> ("LoadingFiller", loading);
		// The Image field starts at 1, so it is set to 0 here to make the loading bar begin empty.
		loading.LoadingFiller.fillAmount = 0;
	}

	public static void GamePlay ()
	{
		var hud = Make<GamePlayHud> ("GamePlayHud", tag: "Menu");
		var camera = Make<RCC_Camera> ("MainCamera", tag: "MainCamera");
		camera.gameObject.AddComponent<Camera> ();
		hud.MainCamera = camera.gameObject;
		hud.Objectivedialog = Make ("Objectivedialog", hud, false);
		hud.Objective = Make<Text> ("Objective", hud.Objectivedialog.transform);
		var story = Make<LetterTyping> ("Story", hud.Objectivedialog.transform);
		// The story's Text sits on the same object as its LetterTyping, which writes into it
		// through MyText.
		story.MyText = story.gameObject.AddComponent<Text> ();
		story.GameStoryString = "The derby is on.";
		story.Ok = Make ("OK", hud.Objectivedialog.transform, false);
		Fill (hud);
		// This runs after Fill because neither this button nor the health bar is assigned anywhere
		// in this method.
		Add<Button> (hud.WatchVideoButton);
		Add<Image> (hud.HealthBar);
		// Each of the five sound objects gets its own AudioSource and a blank clip named after
		// that object, so a played sound can be told apart by name.
		foreach (GameObject music in new[] { hud.GameplayMusic, hud.Crod1Sound, hud.Crod2Sound, hud.Crod3Sound, hud.Crod4Sound })
			music.AddComponent<AudioSource> ().clip = new AudioClip { name = music.name };
		Hide (hud.HighestScore, hud.CurrentScore, hud.PauseDialog, hud.LevelComplete, hud.LevelFail, hud.rateUs,
			hud.LevelupDialog, hud.BackMirrorButtonTransparent, hud.AnimCamera);

		// Range (1, 13) yields 1 through 13, so levelsArray [0] is Level1 and a level's index is
		// its number minus one.
		Make<LevelLoader> ("LevelLoader").levelsArray = Enumerable.Range (1, 13).Select (n => Level (n).transform).ToArray ();
		var spawner = Make<PlayerSpawner> ("PlayerSpawner");
		spawner.RccCamera = camera;
		// Trucks 0 to 7 and spawn points 0 to 7 share indices, so car i pairs with _spawnPos [i].
		spawner._player_cars = Enumerable.Range (0, 8).Select (PlayerTruck).ToArray ();
		spawner._spawnPos = Enumerable.Range (0, 8).Select (i => Make ("SpawnPoint" + i, spawner).transform).ToArray ();
		Make<RepairVehcile> ("Repair");
	}

	// Levels 1-5 have two waves, 6-12 three; level 13 is survival's endless waves. Each wave is two trucks:
	// the first waits for the objective to close, a later one comes in from the garage.
	static GameObject Level (int n)
	{
		var level = Make ("Level" + n);
		Prop (level, "Drum", "Drum", new Vector3 (0, 0, 10), 40);
		Prop (level, "Box", "WoodBox", new Vector3 (0, 0, -10), 20);
		var task = level.AddComponent<LevelBaseTask> ();
		task.GarageCamera = Make ("GarageCamera", level.transform, false);
		task.GarageCamera.AddComponent<Camera> ();
		// Every level, survival included, starts with these two enemies, at x = -5 and x = 5.
		task.EnemyObject = new[] { Enemy ("Truck", level, new Vector3 (-5, 0, 5)), Enemy ("Enemy1", level, new Vector3 (5, 0, 5)) };
		Hide (task.EnemyObject);
		// For survival the base task is switched off and FreeModeScript takes over. The early
		// return leaves out the garage door and the carsWave arrays.
		if (n == 13) {
			task.enabled = false;
			var survival = level.AddComponent<FreeModeScript> ();
			survival.EnemyWaves = 5;
			// This sets five waves of two trucks, one entry per wave to match EnemyWaves.
			survival.WaveTask = new[] { 2, 2, 2, 2, 2 };
			survival.BackCamera = Make ("BackCamera", level.transform, false);
			// Survival reuses the task's garage camera object rather than making a second one.
			survival.GarageCamera = task.GarageCamera;
			survival.GarageCameraAnimation = task.GarageCamera.AddComponent<Animation> ();
			survival.EnemyCarPos = new[] { new Vector3 (-5, 0, 8), new Vector3 (5, 0, 8) };
			survival.CarAnimation = Enumerable.Range (1, 4).Select (i => Make ("GarageShow" + i, level.transform, false)).ToArray ();
			// A null parent makes each enemy car a root object before it becomes a prefab.
			survival.EnemyCars = Enumerable.Range (0, 8).Select (i => Engine.Prefab (Enemy ("EnemyCar" + i, null, Vector3.zero))).ToArray ();
			return Engine.Prefab (level);
		}
		// For example, n = 5 gives 2 waves and n = 6 gives 3.
		int waves = n <= 5 ? 2 : 3;
		task.EnemyWaves = waves;
		task.WaveTask = Enumerable.Repeat (2, waves).ToArray ();
		task.GarageDoorAnimation = Make<Animator> ("GarageDoor", level.transform);
		task.GarageDoorAnimation.enabled = false;
		// There is one garage per wave after the first: 2 waves give Garage1 holding Enemy2, and 3
		// waves add Garage2 holding Enemy4.
		task.CarAnimation = Enumerable.Range (1, waves - 1).Select (i => {
			var garage = Make ("Garage" + i, level.transform, false);
			var truck = Enemy ("Enemy" + (2 * i), garage, new Vector3 (0, 0, 20));
			// All four driving and damage components of the garage truck are switched off, so it
			// sits inert here.
			truck.GetComponent<HealthScript> ().enabled = false;
			truck.GetComponent<EnemyDamage> ().enabled = false;
			truck.GetComponent<RCC_CarControllerV3> ().enabled = false;
			truck.GetComponent<RCC_AICarController> ().enabled = false;
			Make ("Intro", garage.transform);
			return garage;
		}).ToArray ();
		task.carsWave2 = new[] { Enemy ("Enemy3", level, new Vector3 (8, 0, 0)) };
		// With two waves this is an empty array rather than null, so the Concat below still works.
		task.carsWave3 = waves > 2 ? new[] { Enemy ("Enemy5", level, new Vector3 (-8, 0, 0)) } : new GameObject[0];
		Hide (task.carsWave2.Concat (task.carsWave3).ToArray ());
		return Engine.Prefab (level);
	}

	static void Prop (GameObject level, string name, string tag, Vector3 position, float damage)
	{
		// The tag chooses the variant below: "Drum" gets an Explosion child, and any other tag
		// gets Pieces and WholeBox.
		var prop = Make<ProbesDamage> (name, level.transform, tag: tag);
		prop.transform.position = position;
		prop.damage = damage;
		if (tag == "Drum") prop.Explosion = Make ("Explosion", prop, false);
		else {
			Make ("Pieces", prop, false);
			Make ("WholeBox", prop);
		}
	}

	static GameObject Enemy (string name, GameObject parent, Vector3 position)
	{
		// With no parent the truck is created at the root, with a null transform.
		var truck = Make (name, parent ? parent.transform : null, tag: "Enemy");
		truck.transform.position = position;
		var health = truck.AddComponent<HealthScript> ();
		// Enemies start at 50 health, half the player trucks' 100.
		health.startingHealth = 50;
		health.HealthBar = Make ("HealthBar", truck.transform, tag: "Health");
		health.SmokeParticle = Make ("Smoke", truck.transform, false);
		health.NotDestroyedObjects = Make ("Body", truck.transform);
		health.destroyedObjects = Make ("Wreck", truck.transform, false);
		// The body is placed at the same world position as its truck.
		health.NotDestroyedObjects.transform.position = position;
		// a small box of a body: its corners and the middles of its faces, half a unit out
		health.NotDestroyedObjects.AddComponent<MeshFilter> ().mesh = new Mesh { name = "Body", vertices = new[] {
			new Vector3 (0.5f, 0, 0), new Vector3 (-0.5f, 0, 0), new Vector3 (0, 0.5f, 0), new Vector3 (0, -0.5f, 0),
			new Vector3 (0, 0, 0.5f), new Vector3 (0, 0, -0.5f), new Vector3 (0.5f, 0.5f, 0.5f), new Vector3 (-0.5f, -0.5f, -0.5f) } };
		truck.AddComponent<EnemyDamage> ().useDamage = true;
		truck.AddComponent<RCC_CarControllerV3> ();
		truck.AddComponent<RCC_AICarController> ();
		truck.AddComponent<Rigidbody> ().mass = 1350;
		truck.AddComponent<Animator> ();
		return truck;
	}

	static GameObject PlayerTruck (int i)
	{
		var truck = Make ("PlayerTruck" + i, tag: "Player");
		var health = truck.AddComponent<HealthScript> ();
		health.startingHealth = 100;
		health.BackCameraObject = Make ("BackCamera", truck.transform, false);
		health.SmokeParticle = Make ("Smoke", truck.transform, false);
		health.NotDestroyedObjects = Make ("Body", truck.transform);
		health.destroyedObjects = Make ("Wreck", truck.transform, false);
		// Of the wheels, only the front-left collider is created and assigned.
		truck.AddComponent<RCC_CarControllerV3> ().FrontLeftWheelCollider = Make<WheelCollider> ("FrontLeftWheel", truck.transform);
		truck.AddComponent<ShadowControler> ().shadowPlaner = Make ("Shadow", truck.transform);
		truck.AddComponent<RadarSystem> ();
		truck.AddComponent<PlayerWheelie> ();
		truck.AddComponent<Rigidbody> ().mass = 1350;
		return Engine.Prefab (truck);
	}
}
