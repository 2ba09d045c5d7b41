/*
 * Plays the game through typed lines and checks what players would see. Start and Then feed lines
 * from the Play helpers, and Then returns the printed output for Contains and Regex checks. Find,
 * Get, Shown, Text and Pref read objects, components, visibility, label text and stored prefs.
 * Most tests begin with ToLevel to reach a level, then send hits and waits, because frames, load
 * times and hit cooldowns are all counted in simulated seconds.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameplayTests
{
	// The first wave of a level wrecked on the drum and the box, then the garage truck and the second wave.
	static readonly string[] FirstWave = { "hit Drum Truck 10", "hit Box Truck 10", "wait 2", "hit Drum Enemy1 10", "hit Box Enemy1 10" };
	static readonly string[] SecondWave = { "wait 7.5", "hit Drum Enemy2 10", "hit Box Enemy2 10", "wait 2", "hit Drum Enemy3 10", "hit Box Enemy3 10" };

	/// <summary>
	/// Plays a whole level: both waves, then five seconds, which covers the delay before
	/// LevelComplete appears. That panel shows between 2.9 and 4.9 seconds after the last hit.
	/// </summary>
	static void Complete (int level)
	{
		Then (ToLevel (level));
		Then (FirstWave);
		Then (SecondWave);
		Then ("wait 5");
	}

	static HealthScript Health (string name)
	{
		return Get<HealthScript> (name);
	}

	[Fact]
	public void PlayingALevelLoadsItWithTheChosenTruckItsObjectiveSkyAndMusic ()
	{
		// The last wait of 0.5 seconds ends partway through the one-second load, so the Loading
		// scene is still showing with its filler partly filled.
		Start ("MainMenu Play", "VehicleSelection moveRight", "VehicleSelection UnlockThisTruck", "MainMenu ShowLevelSelection",
			"MainMenu OnEpisode1Click", "Level1 OnPlayPressed", "wait 0.5");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.InRange (Get<Image> ("LoadingFiller").fillAmount, 0.05f, 0.2f);
		Then ("wait 0.6");
		Assert.True (Shown ("Level1"));
		Assert.Same (Find ("PlayerTruck1").transform, Get<RCC_Camera> ("MainCamera").playerCar);
		// RCC_Camera's LateUpdate sets the camera 8 behind the truck along its forward and 4 above
		// it. A truck at z 0 facing +z gives a camera at z -8.
		Assert.Equal (-8, Find ("MainCamera").transform.position.z, 0.01);
		Assert.Equal (Constant.ObjectiveLvl1, Text ("Objective"));
		Assert.Equal ("DaySkyBox", RenderSettings.skybox.name);
		Assert.True (Get<AudioSource> ("GameplayMusic").isPlaying);
	}

	[Fact]
	public void HudLetsEnemiesInPausesResumesRestartsGoesHomeAndShowsHealth ()
	{
		Start (ToLevel (1));
		Assert.True (Shown ("Truck") && Shown ("Enemy1"));
		Then ("GamePlayHud OnPausePressed");
		// A pause drops timeScale to almost zero rather than exactly zero, so the check is a
		// bound.
		Assert.True (Time.timeScale < 0.01f && Shown ("PauseDialog"));
		Assert.False (Get<RadarSystem> ("PlayerTruck0").enabled);
		Then ("GamePlayHud OnResumePressed");
		Assert.True (Time.timeScale == 1 && !Shown ("PauseDialog"));
		Assert.True (Get<RadarSystem> ("PlayerTruck0").enabled);
		Then ("key Escape");
		Assert.True (Shown ("PauseDialog"));
		Then ("key Escape");
		Assert.True (Time.timeScale == 1 && !Shown ("PauseDialog") && Get<RadarSystem> ("PlayerTruck0").enabled);
		// Escape still opens the pause dialog after a resume made with the button.
		Then ("key Escape", "GamePlayHud OnResumePressed", "key Escape");
		Assert.True (Time.timeScale < 0.01f && Shown ("PauseDialog"));
		Then ("GamePlayHud OnResumePressed");
		Then ("GamePlayHud OnBackCameraPressed");
		Assert.True (Shown ("BackCamera") && Shown ("BackMirrorButtonTransparent") && !Shown ("BackMirrorButton"));
		Then ("GamePlayHud OnBackCameraPressed");
		Assert.False (Shown ("BackCamera"));
		Then ("hit Drum PlayerTruck0 10");
		// The player's HUD bar reads 0.6 after one drum hit, compared to 3 decimal places.
		Assert.Equal (0.6f, Get<Image> ("HealthBar").fillAmount, 3);
		// 1.1 seconds covers the one-second load plus a frame of margin. The restarted level shows
		// its objective again with a full health bar.
		Then ("GamePlayHud OnRestartPressed", "wait 1.1");
		Assert.True (Shown ("Objectivedialog"));
		Assert.Equal (1, Get<Image> ("HealthBar").fillAmount);
		Then ("GamePlayHud OnHomePressed", "wait 1.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DrumsAndBoxesDamageEnemiesUntilTheyAreWreckedCountedAndRemoved ()
	{
		Start (ToLevel (1));
		HealthScript truck = Health ("Truck");
		Then ("hit Drum Truck 10");
		// The same drum hit again at once leaves health at 10, so a repeat hit without "wait 2"
		// does nothing. The third hit wrecks the truck and raises the wreck counter to 1.
		Assert.Equal (10, truck.currentHealth);
		// An enemy's own health bar is scaled along z, here to 0.2 with health at 10.
		Assert.Equal (0.2f, truck.HealthBar.transform.localScale.z, 3);
		Assert.True (Shown ("Explosion") && truck.SmokeParticle.activeSelf);
		Then ("hit Drum Truck 10");
		Assert.Equal (10, truck.currentHealth);
		Then ("wait 2", "hit Drum Truck 10");
		Assert.Equal (1, Constant.EnemyTaskLevelBase);
		Then ("wait 0.3");
		// The wrecked model replaces the whole one only after a short delay, hence the 0.3
		// seconds.
		Assert.True (truck.destroyedObjects.activeSelf && !truck.NotDestroyedObjects.activeSelf);
		Then ("wait 3");
		Assert.False (Shown ("Truck"));
		Then ("hit Box Enemy1 10", "wait 0.2");
		Assert.Equal (30, Health ("Enemy1").currentHealth);
		// The box breaks into pieces, and after 7 seconds the pieces are gone too.
		Assert.True (Shown ("Pieces") && !Shown ("WholeBox"));
		Then ("wait 7");
		Assert.False (Shown ("Pieces"));
	}

	[Fact]
	public void PlayerBelowZeroFailsOnceAndTheVideoRespawnsIt ()
	{
		Start (ToLevel (1));
		HealthScript player = Health ("PlayerTruck0");
		Then ("hit Drum PlayerTruck0 10", "wait 2.1", "hit Drum PlayerTruck0 10");
		Assert.True (player.SmokeParticle.activeSelf);
		Assert.Equal (0.2f, Get<Image> ("HealthBar").fillAmount, 3);
		// Output from all these lines is kept so the failure event can be counted.
		string printed = Then ("wait 2.1", "hit Drum PlayerTruck0 10", "wait 2.1", "hit Box PlayerTruck0 10", "wait 2.5");
		Assert.True (Shown ("LevelFail"));
		// Exactly one failure event is logged, even though hits and time go on after health drops
		// below zero.
		Assert.Single (Regex.Matches (printed, "Level_Failed1"));
		Then ("GamePlayHud WatchVideoPressed");
		// The rewarded video brings the player back at 50 with the whole model showing.
		Assert.Equal (50, player.currentHealth);
		Assert.True (player.NotDestroyedObjects.activeSelf);
		Then ("wait 1");
		Assert.False (Shown ("LevelFail"));
	}

	[Fact]
	public void UnlimitedHealthBoughtInGameplayKeepsThePlayerWhole ()
	{
		Start (ToLevel (1));
		// Billing answers unpaid at first, so the purchase is logged as failed. Setting paid makes
		// the next try succeed.
		Assert.Contains ("InApp_Unlimitedhealth_failed", Then ("GamePlayHud buyItem unlimitedhealth"));
		GSSInAppPurchases.paid = true;
		Then ("GamePlayHud buyItem unlimitedhealth", "hit Drum PlayerTruck0 10");
		Assert.False (Shown ("Unlimitedhealth"));
		// After the purchase a drum hit leaves health at 100.
		Assert.Equal (100, Health ("PlayerTruck0").currentHealth);
	}

	[Fact]
	public void WavesGoThroughTheGarageToLevelCompleteAndTheNextOpensTruckSelection ()
	{
		Start (ToLevel (1));
		Then ("hit Drum PlayerTruck0 10", "wait 2");
		Then (FirstWave);
		Assert.Equal (2, Constant.EnemyTaskLevelBase);
		Then ("wait 1.1");
		// Health is 85 after the first wave, when the garage scene with its camera and the next
		// enemy takes over from the HUD.
		Assert.Equal (85, Health ("PlayerTruck0").currentHealth);
		Assert.True (Shown ("GarageCamera") && Shown ("Enemy2"));
		Assert.False (Shown ("GamePlayHud") || Shown ("MainCamera"));
		Then ("wait 6");
		Assert.True (Shown ("GamePlayHud") && Shown ("Enemy3"));
		Assert.False (Shown ("Intro"));
		Assert.True (Health ("Enemy2").enabled);
		Then (SecondWave);
		Then ("wait 2.9");
		Assert.False (Shown ("LevelComplete"));
		Then ("wait 2");
		Assert.True (Shown ("LevelComplete"));
		// Finishing the level shows 5000 cash, stores 5000 coins and unlocks level 2.
		Assert.Equal ("5000", Text ("totalCash"));
		Assert.Equal (5000, Pref ("Coins"));
		Assert.Equal (2, Pref ("Level"));
		Then ("GamePlayHud OnNextPressed", "wait 1.1");
		Assert.True (Shown ("VehicleSelection"));
		Assert.False (Shown ("MenuCar2"));
		Assert.Equal ("Showcase", Get<SmoothFollowMainMenu> ("MenuCamera").target [0].name);
		Assert.True (Get<Animator> ("MenuAnimator").enabled);
	}

	[Fact]
	public void OnlyTheCurrentLevelUnlocksTheNextAndLevelThreeAsksForARating ()
	{
		Start ();
		// Level 3 is the current unlocked level, so finishing level 1 leaves the stored level at
		// 3. Only finishing level 3 raises it to 4 and shows the rating prompt.
		Constant.currentLevel = 3;
		PlayerPrefs.SetInt ("Level", 3);
		Complete (1);
		Assert.Equal (3, Pref ("Level"));
		Assert.False (Shown ("rateUs"));
		Then ("GamePlayHud OnHomePressed", "wait 1.1", "EpisodeLevel1 RefreshLevelIntractability");
		Complete (3);
		Assert.Equal (4, Pref ("Level"));
		Assert.True (Shown ("rateUs"));
	}

	[Fact]
	public void SurvivalBringsTwoMoreTrucksAfterEachGarageAndHealsThePlayer ()
	{
		// Music is switched off first, which the level's GameplayMusic then keeps off. The paid
		// unlock-levels purchase makes level 13 reachable.
		Start ("MainMenu OnMusicPressed");
		GSSInAppPurchases.paid = true;
		Then ("MainMenu buyItem unlocklevels");
		Then (ToLevel (13));
		Assert.Equal ("NightSkyBox", RenderSettings.skybox.name);
		Assert.False (Get<AudioSource> ("GameplayMusic").isPlaying);
		Assert.True (Shown ("HighestScore") && Shown ("CurrentScore"));
		// "CUrrentScore" is the label's own name, different from the "CurrentScore" panel checked
		// above.
		Assert.Equal ("0", Text ("CUrrentScore"));
		Then ("hit Drum PlayerTruck0 10", "wait 2");
		Then (FirstWave);
		Then ("wait 4.1");
		Assert.True (Get<Animation> ("GarageCamera").isPlaying && Shown ("GarageShow1"));
		Assert.Contains ("plays DerCutScene", Then ("wait 10"));
		Assert.True (Shown ("EnemyCar0") && Shown ("EnemyCar1") && Shown ("GamePlayHud"));
		// The garage scene heals the player to 90.
		Assert.Equal (90, Health ("PlayerTruck0").currentHealth, 3);
		// After both survival trucks are wrecked, 14.1 seconds covers the garage scene before the
		// next two trucks appear.
		Then ("hit Drum EnemyCar0 10", "hit Box EnemyCar0 10", "wait 2", "hit Drum EnemyCar1 10", "hit Box EnemyCar1 10", "wait 14.1");
		Assert.True (Shown ("EnemyCar2") && Shown ("EnemyCar3"));
	}

	[Fact]
	public void HardHitsDentTheBodyWithinBoundsLowerItsMassAndRepairBringsItBack ()
	{
		Start (ToLevel (1));
		GameObject enemy = Find ("Enemy1");
		Mesh mesh = Health ("Enemy1").NotDestroyedObjects.GetComponent<MeshFilter> ().mesh;
		Vector3[] body = mesh.vertices;
		// A hit at speed 3 leaves the body unchanged. At 30 it dents vertex 1 by between 0.1 and
		// 0.5, leaves vertex 0 as it was and drops the mass to 200.
		Then ("hit Enemy1 PlayerTruck0 3");
		Assert.Equal (body, mesh.vertices);
		Then ("hit Enemy1 PlayerTruck0 30");
		Assert.InRange ((mesh.vertices [1] - body [1]).magnitude, 0.1f, 0.5f);
		Assert.Equal (body [0], mesh.vertices [0]);
		Assert.Equal (200, enemy.GetComponent<Rigidbody> ().mass);
		Then ("hit Enemy1 PlayerTruck0 1000");
		// Even a hit at speed 1000 dents vertex 1 by no more than 0.5.
		Assert.Equal (0.5f, (mesh.vertices [1] - body [1]).magnitude, 0.001);
		enemy.GetComponent<EnemyDamage> ().repairNow = true;
		// About two seconds after repairNow is set, the mass is back to 1350. The shape is
		// restored over the next two seconds, and then repairNow clears.
		Then ("wait 2.2");
		Assert.Equal (1350, enemy.GetComponent<Rigidbody> ().mass);
		Then ("wait 2");
		Assert.Equal (body [1].x, mesh.vertices [1].x, 0.01);
		Assert.False (enemy.GetComponent<EnemyDamage> ().repairNow);
		Then ("Repair ondownRepair");
		Assert.True (Get<RCC_CarControllerV3> ("PlayerTruck0").repairNow);
		Then (FirstWave);
		Then ("wait 1.1", "Enemy2 Trun_offAnimator");
		Assert.False (Get<Animator> ("Enemy2").enabled);
		Assert.True (Get<RCC_AICarController> ("Enemy2").enabled && Get<RCC_CarControllerV3> ("Enemy2").enabled);
	}

	[Fact]
	public void StoryTypesLetterByLetterSkipsWholeThenShowsOkAndPauses ()
	{
		// 2.3 seconds in, the story is only partly typed: a proper, non-empty prefix of the full
		// text.
		string printed = Start ("MainMenu ShowLevelSelection", "MainMenu OnEpisode1Click", "Level1 OnPlayPressed", "wait 2.3");
		var story = Get<LetterTyping> ("Story");
		Assert.StartsWith (Text ("Story"), story.GameStoryString);
		Assert.InRange (Text ("Story").Length, 1, story.GameStoryString.Length - 1);
		Assert.Contains ("plays TypingSound", printed);
		// Skipping shows the whole story, then the OK button, and pauses with a near-zero
		// timeScale.
		Then ("Story skipIt", "wait 0.1");
		Assert.Equal (story.GameStoryString, Text ("Story"));
		Assert.True (Shown ("OK"));
		Assert.True (Time.timeScale < 0.001f);
	}

	[Fact]
	public void ShadowFollowsTheGroundedWheelAndAWheelieLastsTwoSeconds ()
	{
		Start (ToLevel (1));
		Assert.True (Shown ("Shadow"));
		// isGrounded is set straight on the wheel, so 0.2 seconds later the shadow is gone.
		Get<WheelCollider> ("FrontLeftWheel").isGrounded = false;
		Then ("wait 0.2");
		Assert.False (Shown ("Shadow"));
		Then ("PlayerTruck0 RotateOnAxis");
		Assert.True (Get<PlayerWheelie> ("PlayerTruck0").rotate);
		// A wheelie started by RotateOnAxis is over after two seconds.
		Then ("wait 2");
		Assert.False (Get<PlayerWheelie> ("PlayerTruck0").rotate);
	}
}
