/*
 * Plays the five boss fights end to end through the test host's commands, on top of the Play base.
 * Each test loads the scene, starts a level from the menu with seed 3 and walks the Boy into the
 * boss room through its lock trigger. It then checks the boss's attacks, that the sword does no
 * harm until the boss staggers, and what a defeat leaves behind. The helpers are called in order:
 * Level, then EnterBossRoom, NoHarmUntilItStaggers and Finish, then Defeated and TakeTheStairs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The five boss fights. Seed 3 lays every level out alike: the boss room at (40,40), its boss
/// at (41,40), the way in at x 35.5, the lock trigger at x 37.5 and the stairs at (44,43.5).</summary>
public class BossTests : Play
{
	/// <summary>
	/// Defeated uses this count to expect no Key right after the kill and exactly one a few seconds
	/// later.
	/// </summary>
	static int Keys { get { return GameObject.FindGameObjectsWithTag("Key").Length; } }
	/// <summary>
	/// Only active objects count, so a lock trigger that has been switched off, or a destroyed
	/// effect, reads as gone; spawned effects are matched by their "(Clone)" names.
	/// </summary>
	static bool Exists(string name) { return World.SceneObjects.Any(g => g.name == name && g.activeInHierarchy); }
	static string Subtitle { get { return Get<Text>("NarrationCanvas/SubtitlesText").text; } }
	/// <summary>
	/// Reads the music manager's last AudioSource; a source with no clip gives null, which is what
	/// the final boss test expects.
	/// </summary>
	static string Music { get { return Get<MusicManager>("xMusicManager").GetComponents<AudioSource>().Last().clip?.name; } }
	/// <summary>
	/// All the bar sources' clip names are joined with commas, so Contains finds a sound on any of
	/// them.
	/// </summary>
	static string BarSound { get { return string.Join(",", Get<BossBars>("BossBars").GetComponents<AudioSource>().Select(a => a.clip.name)); } }
	/// <summary>
	/// Every door tagged Door must be unlocked; with no such doors this is true.
	/// </summary>
	static bool AllDoorsUnlocked { get { return GameObject.FindGameObjectsWithTag("Door").All(d => !d.GetComponent<Door>().locked); } }

	/// <summary>Starts the level from the level select and waits until its boss room's lock trigger is armed.</summary>
	void Level(string level)
	{
		NoErrors();
		Scene.Load(data);
		// The second call appends the level name to the menu method, e.g. "PlayDungeon".
		Do("seed 3", "call MainMenuCanvas MainMenu Play", "call MainMenuCanvas MainMenu Play" + level);
		// Existing is not enough: the trigger counts as armed only once its collider is enabled,
		// and the wait allows up to 10 s.
		Assert.True(WaitFor(() => Exists("LockTrigger") && Get<LockTrigger>("LockTrigger").GetComponent<Collider>().enabled, 10f));
	}

	/// <summary>Moves the Boy (to save the walk there) and has him stand.</summary>
	void Put(float x, float z)
	{
		Stand(new Vector3(x, 0, z));
		// One frame runs so that triggers and scripts see the new position before the next step.
		World.Step();
	}

	/// <summary>Steps through the lock trigger into the room, back to the way in, out of the boss's reach.</summary>
	void EnterBossRoom()
	{
		// Standing at x 36.8 sets off the lock trigger, which the next line expects to be gone;
		// the click then walks back to the way in.
		Put(36.8f, 40);
		Assert.False(Exists("LockTrigger"));
		Do("click 1 35.5 40", "wait 0.5");
	}

	/// <summary>Next to the boss the sword cannot hurt it until it staggers; then the Boy's attacks do.</summary>
	void NoHarmUntilItStaggers(string boss, Func<bool> staggering, float within)
	{
		var hp = Get<VitalManager>(boss);
		Do("click 1 41 40", "wait 1.5");
		// InReach goes through WeaponSword's IsTarget, so this also shows the boss is a live,
		// unfainted target in the sword's cone.
		Assert.True(Get<WeaponSword>("Boy/SwordCone").InReach(Commands.Find(boss)));
		Assert.False(staggering());
		int before = hp.curHP;
		// WeaponSword.HitBoss takes nothing while the boss isn't staggering, so the HP must stay
		// unchanged.
		Do("call Boy PlayerAnimations Attack", "wait 1");
		Assert.Equal(before, hp.curHP);
		Assert.True(WaitFor(staggering, within));
		// No further command is given, so the HP has to drop within 2 s of the stagger, which
		// leaves room for about two swings at the sword's 0.7 s cooldown.
		Assert.True(WaitFor(() => hp.curHP < before, 2f));
	}

	/// <summary>Ends the fight while the boss staggers (its HP lowered first, to be quick).</summary>
	void Finish(string boss)
	{
		var hp = Get<VitalManager>(boss);
		// At 1 HP per staggered hit, 3 HP takes three swings, about 1.4 s after the first at 0.7 s
		// apart, well inside the 4 s wait.
		Do("click 1 41 40", "set " + boss + " VitalManager curHP 3");
		Assert.True(WaitFor(() => hp.curHP <= 0, 4f));
	}

	/// <summary>What every defeat does: the Key, the doors, the boss's own win line, then the way on.</summary>
	void Defeated(string winLines, bool lowersBars, string music)
	{
		Do("click 1 44 33");                                         // out of the final boom
		Assert.Equal(0, Keys);
		Assert.True(WaitFor(() => Keys > 0, 6f));
		Assert.Equal(1, Keys);
		Assert.True(AllDoorsUnlocked);
		// Only the Woods, Mines and Snow rooms have bars (see the lock-trigger test below); the
		// other bosses pass false.
		if (lowersBars)
		{
			Assert.False(Get<BossBars>("BossBars").closed);
			Assert.Contains("MetalCreak_SOUND", BarSound);
		}
		// The subtitle text must begin with the name passed in, e.g. "spinnerWinLines"; on failure
		// the message shows the subtitle as it is.
		Assert.True(WaitFor(() => Subtitle.StartsWith(winLines), 1.5f), Subtitle);
		Assert.Equal(music, Music);
		// After the defeat, no enemy may still be marked as fighting alongside the boss.
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.False(e.GetComponent<EnemyMain>().playerFightingBoss));
	}

	/// <summary>
	/// The predicate reads the next level's flag on SetupLevelGen, e.g. inCastle after the Dungeon.
	/// </summary>
	void TakeTheStairs(Func<SetupLevelGen, bool> nextLevel)
	{
		Do("click 1 44 43.5");
		Assert.True(WaitFor(() => nextLevel(Get<SetupLevelGen>("xManager")), 4f));
	}

	[Fact]
	public void TheSpinnerSpinsAndWhirlsStaggersAndItsDefeatOpensTheWayOut()
	{
		Level("Dungeon");
		Do("set Boy VitalManager invincible true");
		var spinner = Get<BossSpinner>("Guardian_Spinner1");
		EnterBossRoom();
		Assert.True(GameObject.FindGameObjectsWithTag("Door").All(d => d.GetComponent<Door>().locked));  // no bars here: the doors lock
		Assert.True(WaitFor(() => Exists("SpinnerEffect1(Clone)"), 3f));
		Assert.True(WaitFor(() => Exists("SpinnerWhirlwind(Clone)"), 12f));
		NoHarmUntilItStaggers("Guardian_Spinner1", () => spinner.staggering, 12f);
		Finish("Guardian_Spinner1");
		Defeated("spinnerWinLines", false, "ASIW1loopedComp");
		// Walking back to the way in after the win must open BossRoomDoor as well.
		Do("click 1 35.5 40", "wait 2.5");
		Assert.True(Get<Animator>("BossRoomDoor").GetBool("opened"));  // the way back out opens too
		TakeTheStairs(s => s.inCastle);
	}

	[Fact]
	public void TheBoomerBoomsInRhythmGrowsAtHalfHealthAndEndsWithAFinalBoom()
	{
		Level("Castle");
		Do("set Boy VitalManager invincible true");
		var boomer = Get<BossBoomer>("Guardian_Boomer");
		var sound = Get<BoomerAudio>("Guardian_Boomer");
		EnterBossRoom();
		// source is only set once a boom has played, so both conditions are waited for together.
		Assert.True(WaitFor(() => Exists("Boom_Effect(Clone)") && sound.source != null, 3f));
		Assert.Equal("Explosion1_SOUND", sound.source.clip.name);
		NoHarmUntilItStaggers("Guardian_Boomer", () => boomer.staggering, 8f);
		Assert.True(WaitFor(() => !boomer.staggering, 8f));               // a 7.5 s stagger, then booms again
		// 8 HP is treated as half health here and by the material test; after 4.5 s the boomer
		// must have grown past scale 1.25.
		Do("set Guardian_Boomer VitalManager curHP 8", "wait 4.5");
		Assert.True(boomer.grown && boomer.transform.localScale.x > 1.25f);
		Assert.True(WaitFor(() => Exists("Boom2_Effect(Clone)"), 3f));    // the bigger boom from half health on
		Assert.True(WaitFor(() => boomer.staggering, 8f));
		Finish("Guardian_Boomer");
		// BoomerAudio adds nothing to GasserAudio, so finalBoom and source here are GasserAudio's.
		Assert.True(WaitFor(() => sound.finalBoom, 1f));
		Assert.Equal("BoomerDeath_SOUND", sound.source.clip.name);
		Defeated("boomerWinLines", false, "ASIW2loopedComp");
		TakeTheStairs(s => s.inWoods);
	}

	[Fact]
	public void TheGasserShootsGasBombsDropsBombsOnItsEightSpotsAndLowersTheBars()
	{
		Level("Woods");
		Do("set Boy VitalManager invincible true");
		var gasser = Get<BossGasser>("Guardian_Gasser1");
		EnterBossRoom();
		Assert.True(WaitFor(() => Exists("GasBomb1(Clone)"), 1f));
		// The moving part is the GuardianEffect child: more than 2.5 units in 0.5 s means at least
		// 5 units a second.
		Transform bomb = Commands.Find("GasBomb1(Clone)/GuardianEffect").transform;
		Vector3 from = bomb.position;
		Do("wait 0.5");
		Assert.True(Vector3.Distance(from, bomb.position) > 2.5f, from + " " + bomb.position);         // it flies
		Assert.True(WaitFor(() => Exists("GasDropBomb1(Clone)"), 10f));          // after its 8 s of gas bombs
		var drops = new System.Collections.Generic.List<Vector3>();
		// The predicate always returns false, so this just samples every step for 4 s, collecting
		// every drop bomb's position; the result is ignored.
		WaitFor(() => { drops.AddRange(World.SceneObjects.Where(g => g.name == "GasDropBomb1(Clone)").Select(g => g.transform.position)); return false; }, 4f);
		foreach (int i in Enumerable.Range(1, 8))
		{
			Vector3 spot = Commands.Find("DropBombLoc" + i).transform.position;
			// Each of DropBombLoc1 to 8 must have had a bomb within 0.01 units of it.
			Assert.Contains(drops, d => Vector3.Distance(d, spot) < 0.01f);
		}
		NoHarmUntilItStaggers("Guardian_Gasser1", () => gasser.staggering, 6f);
		Finish("Guardian_Gasser1");
		Defeated("gasserWinLines", true, "ASIW3loopedComp");
		TakeTheStairs(s => s.inMines);
	}

	[Fact]
	public void TheTwinDrillersRunTheirWaypointsHurtOnContactButNotStaggeredAndDropOneKeyWhenBothAreDown()
	{
		Level("Mines");
		BossDriller a = Get<BossDriller>("Guardian_Driller"), b = Get<BossDriller>("Guardian_DrillerB");
		EnterBossRoom();
		Do("click 1 37.5 33");                                             // clear of their runs
		var visitedA = new System.Collections.Generic.HashSet<string>();
		var visitedB = new System.Collections.Generic.HashSet<string>();
		// visit always returns false, so each wait below records both drillers' targets on every
		// step and then tests the stagger condition.
		Func<bool> visit = () => { visitedA.Add(a.runTargetObj.name); visitedB.Add(b.runTargetObj.name); return false; };
		Assert.True(WaitFor(() => visit() || a.staggering && b.staggering, 7f));
		Assert.True(WaitFor(() => visit() || !a.staggering && !b.staggering, 7f));
		Assert.True(WaitFor(() => visit() || a.staggering && b.staggering, 7f));             // two runs between waypoints
		Assert.True(visitedA.Count >= 3 && visitedB.Count >= 3, string.Join(",", visitedA.Concat(visitedB)));
		// Substring(15) drops "DrillerWaypoint", e.g. "DrillerWaypoint12" gives 12.
		Assert.All(visitedA, n => Assert.True(int.Parse(n.Substring(15)) <= 6, n));  // A on DrillerWaypoint1-6, B on 7-12
		Assert.All(visitedB, n => Assert.True(int.Parse(n.Substring(15)) >= 7, n));

		Put(a.transform.position.x, a.transform.position.z);               // right on a staggered driller: no harm
		Do("wait 1");
		// The Boy is not invincible here, so his 2 HP staying at 2 shows the staggered driller did
		// no harm; touching the running one then costs 1.
		Assert.Equal(2, Vitals.curHP);
		Put(37.5f, 33);
		Assert.True(WaitFor(() => !b.staggering, 6f));
		Do("wait 0.5");
		Put(b.transform.position.x, b.transform.position.z);               // right on a running one: hurt
		Do("wait 0.2");
		Assert.Equal(1, Vitals.curHP);
		Do("set Boy VitalManager invincible true");
		Put(37.5f, 33);

		Assert.True(WaitFor(() => a.staggering, 8f));
		// After the first driller goes down and 7.5 s pass, it is gone and there is still no Key.
		Do("set Guardian_Driller VitalManager curHP 0", "wait 7.5");        // the first down: no Key yet
		Assert.Equal(0, Keys);
		Assert.False(Exists("Guardian_Driller"));
		Assert.True(WaitFor(() => b.staggering, 10f));
		// 2 HP is two staggered hits for the second driller.
		Do("click 1 " + b.transform.position.x + " " + b.transform.position.z, "set Guardian_DrillerB VitalManager curHP 2");
		Assert.True(WaitFor(() => b.fainted, 4f));
		Defeated("drillerWinLines", true, "ASIW4loopedComp");
		Do("wait 3");
		// Another 3 s on, there is still exactly one Key, so a second drop would fail here.
		Assert.Equal(1, Keys);
		TakeTheStairs(s => s.inSnow);
	}

	[Fact]
	public void TheFinalHatSpiralsBombsDropsBombsSendsItsEyeAndItsDefeatLowersTheBarsAndStopsTheMusic()
	{
		Level("Snow");
		Do("set Boy VitalManager invincible true");
		var hat = Get<BossFinalHat>("Guardian_Final_Hat");
		EnterBossRoom();
		var seen = new System.Collections.Generic.HashSet<GameObject>();
		var volleys = new System.Collections.Generic.List<float[]>();
		// Each step's new FireBombs are grouped by their yaw into one volley, until three volleys
		// have been seen or 1 s has passed.
		WaitFor(() =>
		{
			var fresh = World.SceneObjects.Where(g => g.name == "FireBomb1(Clone)" && seen.Add(g)).Select(g => g.transform.eulerAngles.y).ToArray();
			if (fresh.Length > 0) volleys.Add(fresh);
			return volleys.Count == 3;
		}, 1f);
		volleys.RemoveAt(0);                                                          // those already flying
		Assert.All(volleys, v => Assert.Equal(4, v.Length));                             // four shooters...
		// A remainder of 0 against 90 means the yaws are whole quarter turns apart, e.g. 10, 100,
		// 190 and 280; the tolerance is one decimal place.
		Assert.All(volleys[0], a => Assert.Equal(0.0, Math.IEEERemainder(a - volleys[0][0], 90), 1));  // ...a quarter turn apart...
		// The first bombs of two volleys must differ by a turn that, rounded to a whole degree, is
		// not a multiple of 90.
		Assert.NotEqual(0.0, Math.IEEERemainder(volleys[1][0] - volleys[0][0], 90), 0);             // ...turning between volleys: spirals
		float turn = hat.transform.eulerAngles.y;
		Do("wait 0.5");
		Assert.NotEqual(turn, hat.transform.eulerAngles.y, 0);                      // ...on a turning hat: spirals
		Assert.True(WaitFor(() => Exists("FireDropBomb1(Clone)"), 16f));
		NoHarmUntilItStaggers("Guardian_Final_Hat", () => hat.staggering, 11f);
		Assert.True(WaitFor(() => !hat.staggering, 11f));
		Do("click 1 36 26");
		Assert.True(WaitFor(() => Exists("Guardian_Final_Eye"), 3f));
		Do("wait 3.5");
		var eye = Commands.Find("Guardian_Final_Eye").transform;
		float far = Vector3.Distance(eye.position, Boy.transform.position);
		Do("wait 1");
		// Within one second the eye must close in on the Boy by more than 2 units.
		Assert.True(Vector3.Distance(eye.position, Boy.transform.position) < far - 2f);  // the eye chases
		Assert.True(WaitFor(() => Exists("EyeEffect1(Clone)"), 4f));               // and leaves a hurting trail
		Assert.False(Get<Rotate>("Guardian_Final_Eye/Rotator").enabled);   // its rotator stays still: the eye turns it off
		Assert.True(WaitFor(() => hat.staggering, 16f));
		// (39.8, 40) is right by the hat, so the Boy is in reach when Finish clicks it.
		Do("click 1 39.8 40", "wait 4");
		Finish("Guardian_Final_Hat");
		Defeated("finalBossWinLines", true, null);                          // the music goes out
	}

	[Fact]
	public void EachLevelSpawnsItsBossAndTheLockTriggerRaisesTheBarsWithASoundOrLocksTheDoors()
	{
		// Each entry holds the level, its bosses' names in FindGameObjectsWithTag order, and
		// whether the bars close when the room is entered.
		foreach (var l in new[] { ("Dungeon", "Guardian_Spinner1", false), ("Castle", "Guardian_Boomer", false), ("Woods", "Guardian_Gasser1", true),
			("Mines", "Guardian_Driller,Guardian_DrillerB", true), ("Snow", "Guardian_Final_Hat", true) })
		{
			Level(l.Item1);
			var bosses = GameObject.FindGameObjectsWithTag("Boss");
			Assert.Equal(l.Item2, string.Join(",", bosses.Select(g => g.name)));
			var spawners = World.SceneObjects.Where(g => g.GetComponent<BossSpawner>() != null).Select(g => g.transform.position).ToList();
			Assert.All(bosses, g => Assert.Contains(spawners, s => Vector3.Distance(s, g.transform.position) < 0.01f));
			// The bars are lowered first, so a closed state after entering can only come from the
			// lock trigger.
			Do("call BossBars BossBars LowerBars", "wait 1");                 // bars down, as a beaten boss leaves them
			Assert.False(Get<BossBars>("BossBars").closed);
			EnterBossRoom();
			Assert.Equal(l.Item3, Get<BossBars>("BossBars").closed);
			Assert.Equal(l.Item3, BarSound.Contains("Spikes_SOUND"));
			// A room either raises its bars with the spike sound or locks BossRoomDoor, never
			// both.
			Assert.Equal(!l.Item3, Get<Door>("BossRoomDoor").locked);
		}
	}

	[Theory]
	[InlineData(0f)]
	[InlineData(3f)]
	public void DrillersDownTogetherOrSecondsApartDropOneKey(float apart)
	{
		Level("Mines");
		Get<VitalManager>("Guardian_Driller").curHP = 0;
		// apart 0 puts both kills in the same step; 3 puts them 3 s apart. Either way, 9 s later
		// there must be exactly one Key.
		if (apart > 0) Do("wait " + apart);
		Get<VitalManager>("Guardian_DrillerB").curHP = 0;
		Do("wait 9");
		Assert.Equal(1, Keys);
	}

	[Fact]
	public void ADrillerAtAWaypointAlwaysRunsOnToAnother()
	{
		Level("Mines");
		var driller = Get<BossDriller>("Guardian_Driller");
		EnterBossRoom();
		for (int i = 0; i < 20; i++)
		{
			GameObject was = driller.runTargetObj;
			// Each of the 20 rounds places the driller on its target waypoint; after one frame it
			// must have chosen another waypoint and must not be staggering.
			driller.transform.position = was.transform.position;          // arrived
			World.Step();
			Assert.False(driller.staggering);
			Assert.NotSame(was, driller.runTargetObj);
			Assert.False(driller.reachedDest);
		}
	}

	[Fact]
	public void EveryBossTurnsToItsMidMaterialAtHalfHealth()
	{
		foreach (var l in new[] { ("Dungeon", "Guardian_Spinner1"), ("Castle", "Guardian_Boomer"), ("Woods", "Guardian_Gasser1"),
			("Mines", "Guardian_Driller"), ("Snow", "Guardian_Final_Hat") })
		{
			Level(l.Item1);
			Do("wait 0.5");
			var model = Commands.Find(l.Item2 + "/Model").GetComponent<Renderer>();
			// In the Renderer stub, reading material on an unassigned renderer makes a copy named
			// "... (Instance)". The exact name "normalMaterial" therefore means the boss script
			// assigned the material itself.
			Assert.True(model.material.name == "normalMaterial", l.Item2 + " " + model.material.name);
			Do("set " + l.Item2 + " VitalManager curHP 8");
			Assert.Equal("midMaterial", model.material.name);
		}
	}
}
