/*
 * Drives whole game levels through scripted input and checks enemies, hazards, containers, the
 * shrine, doors, the plate puzzle, secrets and spawners by reading component fields between steps.
 * Most tests start a level with a fixed seed through Level and then click at hard-coded
 * coordinates. They mix script steps with WaitFor polls, which put a time limit on each expected
 * state. EnemyNear, Doors and DoorAt find objects by tag and position, since a name alone may
 * match several objects. ContainerSpawnersFillTheirShareOfSpots builds its own objects instead of
 * loading a level.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Enemies and the dungeon: patrol, notice, chase and hit; faint and wake; ghosts; area attacks;
/// hazards; containers; the shrine; doors and locks; the plate puzzle; secrets and the cell bars; the room spawners.</summary>
public class DungeonTests : Play
{
	/// <summary>
	/// Sets the seed before the menu calls, so the generated layout matches the coordinates each
	/// test clicks; the second call appends the level name to Play, for example PlayDungeon or
	/// PlayTutorial.
	/// </summary>
	void Level(int seed, string level = "Dungeon")
	{
		// The closing one-second wait lets the level finish appearing before tests look up objects
		// such as the rat.
		Do("seed " + seed, "call MainMenuCanvas MainMenu Play", "call MainMenuCanvas MainMenu Play" + level, "wait 1");
	}

	/// <summary>Clicks where the object stands now (the movement button: on an enemy or container it attacks).</summary>
	void ClickOn(string obj) { Do("click 1 " + XZ(Commands.Find(obj).transform.position)); }

	[Fact]
	public void ARatPatrolsItsWaypointsNoticesTheBoyChasesAndTakesOnePerSwingTwoWithDoubleDamage()
	{
		Level(1);
		var rat = Get<EnemyMain>("Rat");
		// Waypoints are read only after waypointsReady, since myWaypoints is indexed right below.
		Assert.True(WaitFor(() => rat.waypointsReady, 3f));
		Vector3 a = rat.myWaypoints[0].transform.position, b = rat.myWaypoints[1].transform.position;
		float nearA = 99, nearB = 99;
		// Tracks the closest approach to each waypoint over 150 steps, so the patrol must reach
		// both within that time, and the rat must not notice the boy at any step while he stays
		// put.
		for (int i = 0; i < 150; i++)
		{
			World.Step();
			nearA = Math.Min(nearA, Flat(rat.transform.position, a));
			nearB = Math.Min(nearB, Flat(rat.transform.position, b));
			Assert.False(rat.playerNoticed);
		}
		Assert.True(nearA < 0.6f && nearB < 0.6f);                       // to both waypoints and back
		Assert.True(Get<Animator>("Rat").GetBool("walking"));

		// HP is set to 3 so the two hits are exact: one normal swing takes 3 to 2, then with
		// hasDoubleDmg a swing takes 2 to 0.
		Do("set Boy VitalManager curHP 3", "click 1 29 20");
		Assert.True(WaitFor(() => rat.playerNoticed, 6f));
		Assert.Same(Commands.Find("Boy").transform, Get<AIPath>("Rat").target);
		Assert.True(WaitFor(() => Get<EnemyAnimations>("Rat").attacking, 2f));
		// The attack must start only once the rat is within its attackRange of the boy on the flat
		// plane.
		Assert.True(Flat(rat.transform.position, Boy.transform.position) <= rat.attackRange);
		Assert.True(WaitFor(() => Vitals.curHP < 3, 3f));
		Assert.Equal(2, Vitals.curHP);
		Do("set DealCanvas DealManager hasDoubleDmg true");
		Assert.True(WaitFor(() => Vitals.curHP < 2, 4f));
		Assert.Equal(0, Vitals.curHP);
	}

	[Fact]
	public void EnemiesNoticeASneakerOnlyUpCloseAndIgnoreAWindWalker()
	{
		Level(1);
		var rat = Get<EnemyMain>("Rat");
		// The cheat input is filled in before CheatCodes is called; holding LeftControl while
		// clicking makes the boy move sneaking.
		Do("set xManager Cheats cheatsOn true", "set xManager/cheatInput Text text ww", "call xManager Cheats CheatCodes",
			"hold LeftControl", "click 1 20 20", "wait 0.5");
		Assert.True(Get<PlayerAnimations>("Boy").sneaking);
		// While he sneaks the rat's notice range drops to 0.5, and releasing the key puts it back
		// to baseNoticeRange.
		Assert.Equal(0.5f, rat.noticeRange);
		Do("release LeftControl", "click 1 30.5 19", "wait 1.5");
		Assert.Equal(rat.baseNoticeRange, rat.noticeRange);
		Do("key Alpha1", "wait 3.3");                                  // beside the patrol, within its notice range
		Assert.True(Get<SpellManager>("Boy").windWalking);
		// Standing closer than baseNoticeRange without being noticed shows that wind walking, not
		// distance, is what hides him.
		Assert.True(Flat(rat.transform.position, Boy.transform.position) < rat.baseNoticeRange);
		Assert.False(rat.playerNoticed);
		Assert.Equal(2, Vitals.curHP);
		Assert.True(WaitFor(() => rat.playerNoticed, 2f));            // the wind is gone
	}

	[Fact]
	public void AFaintedRatCountsSleepsAndWakesWithFullHp()
	{
		Level(1);
		var rat = Get<EnemyMain>("Rat");
		var hp = Get<VitalManager>("Rat");
		// wakeUpTime is cut to 2 so the whole faint and wake cycle fits within the waits below.
		Do("set Rat EnemyMain wakeUpTime 2", "click 1 29 20");
		Assert.True(WaitFor(() => Get<EnemyAnimations>("Rat").attacking, 8f));
		ClickOn("Rat");
		Assert.True(WaitFor(() => rat.fainted, 3f));
		Assert.Equal(1, Stats.enemiesDefeated);
		// A fainted rat is fully out of play: asleep, not chasing, its path stopped, its collider
		// off and its circle hidden.
		Assert.True(rat.sleeping && !rat.playerNoticed && !Get<AIPath>("Rat").canMove && !rat.col.enabled && !rat.circle.activeSelf);
		Assert.False(rat.sleepEffect.activeSelf);
		// The sleep effect is off right after fainting and on 1.6 s later, then the rat wakes
		// within one more second.
		Do("wait 1.6");
		Assert.True(rat.sleepEffect.activeSelf);
		Assert.True(WaitFor(() => !rat.fainted, 1f));
		Assert.Equal(hp.maxHP, hp.curHP);
		// On waking it is back at maxHP but still counted once in enemiesDefeated; it plays the
		// wake animation while sleeping is still true.
		Assert.True(Get<EnemyAnimations>("Rat").waking && rat.sleeping);
		Assert.Equal(1, Stats.enemiesDefeated);
	}

	[Fact]
	public void InTheTutorialTheFaintedGuardOpensTheGateAndNeverWakes()
	{
		Level(1, "Tutorial");
		var stumper = Get<EnemyMain>("Stumper");
		// Even with wakeUpTime set to 1, the tutorial guard is still fainted and asleep after the
		// later three-second wait.
		Do("set Stumper EnemyMain wakeUpTime 1", "click 1 16 0");
		Assert.True(WaitFor(() => stumper.playerInRange && stumper.playerNoticed, 8f));
		// The gate is active until the guard faints and inactive right after, so fainting it is
		// what opens the way.
		Assert.True(Get<LevelGate>("LevelGate").gameObject.activeSelf);
		ClickOn("Stumper");
		Assert.True(WaitFor(() => stumper.fainted, 3f));
		Assert.False(Get<LevelGate>("LevelGate").gameObject.activeSelf);
		Assert.Equal(6, Get<NarrationManager>("xNarrationManager").lineNumber);
		Do("wait 3");
		Assert.True(stumper.fainted && stumper.sleeping);
		Assert.Equal(1, Stats.enemiesDefeated);
	}

	static GameObject EnemyNear(string name, float x, float z)
	{
		// First throws if no enemy with that name stands within 3 units of the point, which fails
		// the test early instead of passing a null on.
		return GameObject.FindGameObjectsWithTag("Enemy").First(e => e.name == name && Flat(e.transform.position, new Vector3(x, 0, z)) < 3f);
	}

	[Fact]
	public void AGhostChargesHurtsOnceByTouchAndIsGoneForGoodFiveSecondsAfterFainting()
	{
		Level(3);
		GameObject g = EnemyNear("Ghost", 8, 42);
		var ghost = g.GetComponent<Ghost>();
		// Starting at 3 HP, the single touch during the charge leaves exactly 2.
		Do("set Boy VitalManager curHP 3", "click 1 9.5 38.5");
		Assert.True(WaitFor(() => ghost.attacking, 8f));
		Assert.True(WaitFor(() => ghost.attackWait, 3f));               // the charge is over: it rests
		Assert.Equal(2, Vitals.curHP);
		// The ghost ends its charge more than 3 units from where it started, so it really moved at
		// the boy.
		Assert.True(Flat(g.transform.position, new Vector3(8, 0, 42)) > 3f);
		Do("click 1 " + XZ(g.transform.position));
		Assert.True(WaitFor(() => g.GetComponent<EnemyMain>().fainted, 2f));
		Assert.Equal(1, Stats.enemiesDefeated);
		Assert.False(ghost.circle.activeSelf);
		// The parent is kept because the check below expects the ghost and its parent to be
		// removed together.
		GameObject parent = g.transform.parent.gameObject;
		// The two waits bracket the five seconds: the ghost still exists at 4.5 s and is gone by
		// 5.2 s; Unity's == reports a destroyed object as null.
		Do("wait 4.5");
		Assert.True(g != null);
		Do("wait 0.7");
		Assert.True(g == null && parent == null);
	}

	[Fact]
	public void AnUnnoticedGhostsRareIdleIsItsWholeIdle()
	{
		Level(3);
		GameObject g = EnemyNear("Ghost", 8, 42);
		var idle = g.GetComponent<EnemyAnimations>();
		var triggers = g.GetComponent<Animator>().triggers;
		// had holds the trigger count from the previous check, so each check only looks at
		// triggers added since then.
		int had = triggers.Count;
		// The part after || always evaluates to false, because a count is never negative; its only
		// job is to store the current count in had when no new idleRare1 trigger has appeared.
		Assert.True(WaitFor(() => triggers.Count > had && triggers.Last() == "idleRare1" || (had = triggers.Count) < 0, 40f));
		// The limit of 8.5 s is just above the rare idle's 8.3 s, so idlePlaying must end with
		// that clip and not carry on into another idle.
		Assert.True(WaitFor(() => !idle.idlePlaying, 8.5f));                   // its 8.3 s, not followed by a plain idle
	}

	[Theory]
	[InlineData(2, "Castle", "Ghost2", 32f, 42f, "27 41", 30f, 41.5f, "28.5 41")]
	public void TheCastleGhostIsHeldFiveSecondsByATribalTrap(int seed, string level, string name, float x, float z, string walk, float tx, float tz, string stand)
	{
		Level(seed, level);
		var ghost = EnemyNear(name, x, z).GetComponent<Ghost>();
		var trap = new Vector3(tx, 0, tz);
		// The tt cheat, key Alpha1, then pointing and left-clicking at the trap spot casts the
		// tribal trap there; the last click moves the boy to a stand point.
		Do("set xManager Cheats cheatsOn true", "set xManager/cheatInput Text text tt", "call xManager Cheats CheatCodes",
			"click 1 " + walk, "wait 4.5", "key Alpha1", "point " + XZ(trap), "click 0 " + XZ(trap), "click 1 " + stand);
		// Exactly one spell object with a TribalTrap must exist, so the cast worked once.
		Assert.Single(GameObject.FindGameObjectsWithTag("Spell"), s => s.GetComponent<TribalTrap>() != null);
		Assert.True(WaitFor(() => ghost.trapped, 3f));
		// Still trapped four seconds in, held within 0.1 of the trap and without having hurt the
		// boy, then freed within 1.5 s more: that brackets about five seconds.
		Do("wait 4");
		Assert.True(ghost.trapped);
		Assert.True(Flat(ghost.transform.position, trap) < 0.1f);
		Assert.Equal(2, Vitals.curHP);
		Assert.True(WaitFor(() => !ghost.trapped, 1.5f));
	}

	[Theory]
	[InlineData("Castle", "CastleKing", "KingAttack_Effect(Clone)")]
	public void TheAreaAttackOfKingAndLurkerHurtsAPlayerWhoIsNotSneaking(string level, string name, string effect)
	{
		Level(1, level);
		Transform enemy = Commands.Find(name).transform;
		// The route walks round the earlier room's guard before heading for the king.
		Do("click 1 30 25", "wait 5.6", "click 1 44.5 20");           // around the guard of the room before
		Assert.True(WaitFor(() => GameObject.Find(effect) != null, 8f));
		var hit = GameObject.Find(effect).GetComponentInChildren<LurkerAttackDmg>();
		// The blast must hurt within half a second of its effect appearing.
		Assert.True(WaitFor(() => hit.hasDamagedPlayer, 0.5f));
		Assert.Equal(1, Vitals.curHP);
		// The hit box's collider switches off within 0.7 s, so a single blast cannot hurt twice.
		Assert.True(WaitFor(() => !hit.GetComponent<Collider>().enabled, 0.7f)); // a short-lived hit box

		// sneaking round it: the next blast touches the boy and spares him
		Do("hold LeftControl");
		LurkerAttackDmg next = null;
		// Up to 20 tries click just beside the enemy, alternating x by plus and minus 1 and z by
		// plus 1, to stay in its blast area; the loop stops once next is set.
		for (int i = 0; i < 20 && next == null; i++)
		{
			Vector3 k = enemy.position;
			Do(string.Format(CultureInfo.InvariantCulture, "click 1 {0} {1}", k.x + (i % 2 == 0 ? 1f : -1f), k.z + 1f));
			// The assignment inside the lambda keeps the first new damage object, other than the
			// first hit, that has reached the player's vitals; WaitFor's result is ignored because
			// the loop checks next.
			WaitFor(() => (next = UnityEngine.Object.FindObjectsOfType(typeof(LurkerAttackDmg)).Cast<LurkerAttackDmg>()
				.FirstOrDefault(d => d != hit && d.playerVitalUIScript != null)) != null, 0.4f); // touched the boy
		}
		Assert.NotNull(next);
		Assert.True(Get<PlayerAnimations>("Boy").sneaking);
		Assert.False(next.hasDamagedPlayer);
		Assert.Equal(1, Vitals.curHP);
		// The first effect must be destroyed within 3 s of the blasts, so finished effects do not
		// pile up.
		Assert.True(WaitFor(() => hit == null, 3f));                    // spent effects go (their Bullet timer)
	}

	[Fact]
	public void WallSpikesHurtOncePerPassAndADeathOnThemCountsForTraps()
	{
		Level(3);
		Do("click 1 8 37.6", "wait 5");                                   // across the spikes at z 36.5
		// One crossing leaves HP at 1 and counts no trap death yet; the second crossing below
		// kills him and is counted.
		Assert.Equal(1, Vitals.curHP);
		Assert.Equal(0, Stats.deathsByTraps);
		Do("wait 1", "click 1 8 34");
		Assert.True(WaitFor(() => Vitals.curHP <= 0, 2f));
		Assert.Equal(1, Stats.deathsByTraps);
		// The death cause is recorded both as a trap count and as the lastDeathBy text, while the
		// guardian count stays at 0.
		Assert.Equal("a trap of some sort", Stats.lastDeathBy);
		Assert.Equal(0, Stats.deathsByGuardian);
	}

	[Fact]
	public void AGuardianBlastIsAShortLivedHitBoxAndADeathByItCountsForGuardians()
	{
		Level(1);
		// With HP at 1, the first guardian blast that lands is fatal, which isolates how the death
		// is counted.
		Do("set Boy VitalManager curHP 1", "click 1 30 28", "wait 5.5", "click 1 56 28", "wait 6.5", "click 1 58 20");
		Assert.True(WaitFor(() => GameObject.Find("SpinnerEffect1(Clone)") != null, 5f));
		var blast = GameObject.Find("SpinnerEffect1(Clone)").GetComponentInChildren<DmgTrigger>();
		Assert.True(WaitFor(() => Vitals.curHP <= 0, 1f));
		Assert.True(blast.hasDamagedPlayer);
		Assert.Equal(1, Stats.deathsByGuardian);
		Assert.Equal("one of those metal guardians", Stats.lastDeathBy);
		Assert.Equal(0, Stats.deathsByTraps);
		// The blast's collider switches off within 6 s even after it has hit.
		Assert.True(WaitFor(() => !blast.GetComponent<Collider>().enabled, 6f));
	}

	[Fact]
	public void AttackedContainersOpenCountAndDropAnOrbOrShielderAMegaOrbFromAChest()
	{
		Level(9);
		var barrel = Get<Barrel>("BarrelA(Clone)");
		var chest = Get<Barrel>("Chest");
		Do("click 1 13 23");
		Assert.True(WaitFor(() => barrel.opened, 3f));
		Assert.Equal(1, Stats.containersOpened);
		// An opened barrel turns off its collider and shows its dust, so it cannot be attacked
		// again.
		Assert.False(barrel.collider.enabled);
		Assert.True(barrel.dust.activeSelf);
		Do("click 1 27 23");
		Assert.True(WaitFor(() => chest.opened, 6f));
		Assert.Equal(2, Stats.containersOpened);
		// The chest's lid collider shows up only after this extra wait following opening.
		Do("wait 1.1");
		Assert.True(chest.lidCol.activeSelf);
		// PowerUp and Weapon pickups come with the level itself, so leaving them out leaves only
		// the two container drops.
		var drops = GameObject.FindGameObjectsWithTag("PickUp").Where(p => !p.name.StartsWith("PowerUp") && !p.name.StartsWith("Weapon")).ToList();
		Assert.Equal(2, drops.Count);
		// The chest's drop lies at its spot and is neither a plain SPOrb nor a plain MPOrb, while
		// the barrel's drop is never a Mega one.
		Assert.Single(drops, d => Flat(d.transform.position, chest.transform.position) < 0.1f && !d.name.StartsWith("SPOrb(") && !d.name.StartsWith("MPOrb("));
		Assert.Single(drops, d => Flat(d.transform.position, barrel.transform.position) < 0.1f && !d.name.Contains("Mega"));
	}

	[Fact]
	public void AnAttackedShrineRefillsStaminaAndMagicOnce()
	{
		Level(8);
		var shrine = Get<Shrine>("ShrineParent");
		// This seed starts the boy below full HP and MP; without that, the refill check below
		// would prove nothing.
		Assert.True(Vitals.curHP < Vitals.maxHP && Vitals.curMP < Vitals.maxMP);
		Do("click 1 20 32", "wait 3", "click 1 50 30");
		Assert.True(WaitFor(() => shrine.shrineActivated, 10f));
		Assert.Equal(Vitals.maxHP, Vitals.curHP);
		Assert.Equal(Vitals.maxMP, Vitals.curMP);
		Assert.True(shrine.myLight1.activeSelf && shrine.myLight2.activeSelf);
		// A second attack after lowering both values to 1 must leave them at 1, so the shrine
		// gives only one refill.
		Do("set Boy VitalManager curHP 1", "set Boy VitalManager curMP 1", "click 1 50 30", "wait 2");
		Assert.Equal(1, Vitals.curHP);
		Assert.Equal(1, Vitals.curMP);
	}

	/// <summary>
	/// Searches again on every use, so it reflects objects spawned or removed since the last call.
	/// </summary>
	static Door[] Doors { get { return GameObject.FindGameObjectsWithTag("Door").Select(d => d.GetComponent<Door>()).ToArray(); } }
	static Door DoorAt(float x, float z) { return Doors.First(d => Flat(d.transform.position, new Vector3(x, 0, z)) < 0.1f); }
	/// <summary>
	/// A door counts as open from its animator's opened flag, not from its position.
	/// </summary>
	static bool Opened(Door d) { return d.GetComponent<Animator>().GetBool("opened"); }

	[Fact]
	public void DoorsOpenOnApproachTheBossRoomLocksTheBoyInAndTheBossDeathUnlocksAndDropsTheKey()
	{
		Level(1);
		Door first = DoorAt(14.5f, 20), bossDoor = Get<Door>("BossRoomDoor");
		Do("click 1 14.5 20", "wait 1.3");
		Assert.True(Opened(first));
		Do("click 1 16.5 20", "wait 0.6");
		// Walking past the door closes it once he has gone through.
		Assert.False(Opened(first));                                    // shut behind him
		Do("click 1 30 28", "wait 4", "click 1 56 28", "wait 6.5", "click 1 58 20");
		// Entering the boss room locks every door, and every enemy reports playerFightingBoss.
		Assert.True(WaitFor(() => Doors.All(d => d.locked), 3f));
		Assert.False(Opened(bossDoor));
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.True(e.GetComponent<EnemyMain>().playerFightingBoss));
		Do("click 1 55.5 20", "wait 1");
		Assert.False(Opened(bossDoor));                                 // locked in

		// Setting the boss's HP to 0 stands in for the fight; its death must drop the key, unlock
		// every door and clear playerFightingBoss.
		Do("set Guardian_Spinner1 VitalManager curHP 0");
		Assert.True(WaitFor(() => GameObject.FindGameObjectWithTag("Key") != null, 8f));
		Assert.True(Doors.All(d => !d.locked));
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.False(e.GetComponent<EnemyMain>().playerFightingBoss));
		Do("click 1 57 20", "click 1 55.5 20", "wait 1");
		Assert.True(Opened(bossDoor));
	}

	[Fact]
	public void ACubeAndTheBoyLightingBothPlatesUnlockEveryDoorAndPPutsTheCubesBack()
	{
		Level(8);
		// LockThis is called on each door so the test begins locked in, as after entering a room,
		// and solving the puzzle must undo that.
		foreach (Door d in Doors) d.LockThis();                            // staging: locked in
		EnemyNear("Rat", 28, 42).SetActive(false);                        // and the room's rat away
		GameObject room = Commands.Find("xDungeonRoom4(Clone)");
		var plates = room.GetComponentsInChildren<PuzzlePlate>();
		// Single throws unless exactly one plate is at that spot and exactly one other plate
		// remains, so the room needs exactly two.
		PuzzlePlate a = plates.Single(p => Flat(p.transform.position, new Vector3(33.5f, 0, 40)) < 0.1f), b = plates.Single(p => p != a);
		Transform cube = Commands.Find("xDungeonRoom4(Clone)/PushableCube").transform;
		Vector3 start = cube.position;
		Do("click 1 25 33", "wait 4.3", "click 1 30.5 40", "wait 2.5", "click 1 32.5 40", "wait 1");  // walks into cube A: it goes ahead onto plate A
		// A cube alone lights plate A but does not solve the puzzle while B is still dark.
		Assert.True(a.blockOnPlate && a.lit && !b.lit && !a.puzzleSolved);
		// Key P puts the cube back at its exact start and darkens plate A, and the doors stay
		// locked.
		Do("click 1 30.5 40", "wait 1", "key P", "wait 0.2");
		Assert.Equal(start, cube.position);
		Assert.False(a.lit);
		Assert.True(Doors.All(d => d.locked));

		Do("click 1 32.5 40", "wait 1", "click 1 32.5 39", "wait 0.5", "click 1 33.5 38", "wait 1");
		// With the boy on B and the cube on A, both plates report solved and every door unlocks.
		Assert.True(b.lit && a.puzzleSolved && b.puzzleSolved);
		Assert.True(Doors.All(d => !d.locked));
		// After solving, P moves the cube back but both plates stay lit.
		Do("key P", "click 1 33.5 36", "wait 1");
		Assert.Equal(start, cube.position);
		Assert.True(a.lit && b.lit);                                     // solved plates stay down
	}

	[Fact]
	public void TouchingTheSecretWallShowsTheHiddenRoomAndCountsItsLetterOnce()
	{
		Level(8);
		var secret = Get<SecretRoom>("SecretWall");
		var narrator = Get<NarrationManager>("xNarrationManager");
		// Before it is touched the room is hidden and the hint shows.
		Do("wait 1.1");
		Assert.False(secret.actualRoom.activeSelf);
		Assert.True(secret.secretHint.activeSelf);
		Do("click 1 25 33", "wait 4.3", "click 1 33.5 33", "wait 2.2", "click 1 33.5 42.5");
		Assert.True(WaitFor(() => secret.activated, 4f));
		Assert.False(secret.renderer.enabled || secret.secretHint.activeSelf);
		Assert.Equal(1, Stats.secretsFound);
		// Finding this secret leaves B and C in secretLetters and adds A to uniqueSecretsFound.
		Assert.Equal(new[] { "B", "C" }, Stats.secretLetters);
		Assert.Contains("A", Stats.uniqueSecretsFound);
		// The hidden room appears only after this short delay, not at the moment of touching.
		Do("wait 0.6");
		Assert.True(secret.actualRoom.activeSelf);
		Assert.Equal(narrator.subtitleString, narrator.subtitlesText.text);
		// The spoken line is taken out of secretLinesSub, so it cannot be picked again.
		Assert.DoesNotContain(narrator.subtitleString, narrator.secretLinesSub); // a secret line is said once
		// Touching the wall a second time does not raise secretsFound.
		Do("click 1 33.5 40.5", "wait 1", "click 1 33.5 42.5", "wait 1");
		Assert.Equal(1, Stats.secretsFound);
	}

	[Fact]
	public void TheTutorialCellBarsRiseAtTenSecondsAndTheNarratorSpeaksTwoSecondsLater()
	{
		Level(1, "Tutorial");
		var bars = Get<Animation>("DungeonCellBars");
		var narrator = Get<NarrationManager>("xNarrationManager");
		// Counting the one-second wait inside Level, the bars are still down about 9.5 s into the
		// level and must rise within 2 s more.
		Do("wait 8.5");
		Assert.Null(bars.lastPlayed);
		Assert.True(WaitFor(() => bars.lastPlayed != null, 2f));
		Assert.True(Get<AudioSource>("DungeonCellBars").isPlaying);
		int frames = 0;
		// frames counts each check of the condition and is read as 30 checks per second, so 1.9 to
		// 2.1 means the line shows about two seconds after the bars rise.
		Assert.True(WaitFor(() => { frames++; return narrator.startLines2Sub.Contains(narrator.subtitlesText.text); }, 2.5f));
		Assert.InRange(frames / 30f, 1.9f, 2.1f);
	}

	[Fact]
	public void TheRoomSpawnersFillAGeneratedLevelAndALevelResetClearsEvenTheWeapons()
	{
		Level(1);
		Func<string, string[]> names = tag => GameObject.FindGameObjectsWithTag(tag).Select(g => g.name).ToArray();
		// Seed 1 gives exactly one Ghost, Rat and Stumper; they are sorted so the order in which
		// they were found does not matter.
		Assert.Equal(new[] { "Ghost", "Rat", "Stumper" }, names("Enemy").OrderBy(n => n));
		// Each enemy sits two levels below an EnemySpawner object.
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.Equal("EnemySpawner", e.transform.parent.parent.name));
		Assert.Equal("Guardian_Spinner1", Assert.Single(names("Boss")));
		Assert.Contains(names("PickUp"), n => n.StartsWith("WeaponPickUp_"));
		Assert.Contains(names("PickUp"), n => n == "PowerUp_Totem(Clone)" || n == "PowerUp_Talisman(Clone)");
		Assert.Contains(names("PickUp"), n => n == "PowerUp_SpellBook(Clone)" || n == "PowerUp_SpellScroll(Clone)");
		Assert.Contains(GameObject.FindGameObjectsWithTag("Trap"), t => t.transform.Find("TrapTrigger") != null);
		Assert.NotEmpty(names("Container"));

		// Going back to the main menu from the pause menu must remove every object with each of
		// these tags, weapons included.
		Do("wait 5", "key Escape", "call PauseMenuCanvas PauseMenu BackToMainMenu", "wait 4");
		foreach (string tag in new[] { "Enemy", "Boss", "PickUp", "Trap", "Container", "Room" }) Assert.Empty(names(tag));
		// After the reset a new Woods level still fills its rooms, each able to hold a rain
		// effect.
		Level(1, "Woods");
		Assert.Contains(GameObject.FindGameObjectsWithTag("Room"), r => r.transform.Find("EffectSpawner/Rain(Clone)") != null);
	}

	[Theory]
	[InlineData(typeof(BarrelSpawner), 270, 330)]                           // 3 in 4
	[InlineData(typeof(ChestSpawner), 170, 230)]                            // 1 in 2
	public void ContainerSpawnersFillTheirShareOfSpots(Type spawner, int least, int most)
	{
		// Builds 400 bare spots 3 units apart on x at y of -50 and adds the spawner under test to
		// each.
		var spots = Enumerable.Range(0, 400).Select(i => new GameObject("Spot")).ToList();
		for (int i = 0; i < spots.Count; i++) { spots[i].transform.position = new Vector3(i * 3f, -50f, 0); spots[i].AddComponent(spawner); }
		Do("wait 0.1");
		// A spot counts as filled if it gained a child. Around 300 of 400 is three in four,
		// allowing 270 to 330; around 200 is one in two, allowing 170 to 230. A spot destroyed in
		// the meantime is not counted.
		Assert.InRange(spots.Count(g => g != null && g.transform.childCount > 0), least, most);
	}
}
