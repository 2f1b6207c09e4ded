/*
 * Checks the player in generated levels through typed host commands, plus the sword's damage table
 * called directly. It covers click movement, roll, sneak and stop, attacking containers, enemies
 * and bosses, vitals clamping and display, invincibility after hits, fainting, and footprints.
 * Level seeds the generator before entering a level and waits seven seconds, so the same seed
 * gives the same layout. ClickTarget and the base class's Stand place the boy directly and then
 * move him only through clicks, so the movement under test is real pathing.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player: click to move, roll/sneak/stop, attack, vitals and HUD, death, footprints;
/// and the sword's damage rules.</summary>
public class PlayerTests : Play
{
	/// <summary>
	/// This property hides System.IO.Path inside the class, which is why the save path further down
	/// is written out in full.
	/// </summary>
	static PlayerPath Path { get { return Get<PlayerPath>("Boy"); } }
	static PlayerAnimations Anim { get { return Get<PlayerAnimations>("Boy"); } }

	void Level(int seed, string level = "PlayDungeon")
	{
		// The level argument is a MainMenu method name, such as PlayCastle. The seed command runs
		// first so that generation uses it.
		Do("seed " + seed, "call MainMenuCanvas MainMenu Play", "call MainMenuCanvas MainMenu " + level, "wait 7");
	}

	/// <summary>Puts the player a little east of a target (staging only), then clicks the target with the movement button.</summary>
	void ClickTarget(GameObject target, float gap = 3f)
	{
		// The boy is placed gap units east of the target's position and then right-clicks the
		// target itself.
		Stand(target.transform.position + new Vector3(gap, 0f, 0f));
		Do("click 1 " + XZ(target.transform.position));
	}

	[Fact]
	public void ClickOnTheGroundWalksThereRunningWithAFlagAndTheCameraFollows()
	{
		Level(3);
		Vector3 start = Boy.transform.position;
		Vector3 dest = start + new Vector3(4f, 0f, 0f);
		// Button 0 is not the movement button by default, so he stays put.
		Do("click 0 " + XZ(dest), "wait 0.5");                       // not the movement button
		Assert.Equal(start, Boy.transform.position);
		Do("click 1 " + XZ(dest));
		Assert.Equal(dest, Path.target);
		Assert.Equal(XZ(dest), XZ(Commands.Find("MovementFlag").transform.position));
		Do("wait 0.5");
		// Half a second at 4 units a second covers about 2, and the range allows for frame steps.
		Assert.InRange(Boy.transform.position.x - start.x, 2.0f, 2.4f); // 4 a second
		Assert.True(Get<Animator>("Boy").GetBool("running"));
		Do("wait 1.5");
		Assert.Equal(dest, Boy.transform.position);
		Assert.False(Path.isMoving);
		Assert.True(Get<Animator>("Boy").GetBool("idle"));
		// The camera sits at the boy's position plus its fixed offset.
		Assert.Equal(Boy.transform.position + Get<PlayerCam>("Main Camera").offset, Commands.Find("Main Camera").transform.position);
		// After rebinding movementKey to 0, the left button moves him.
		Do("set BindCanvas Remapper movementKey 0", "click 0 " + XZ(start), "wait 1.5"); // rebound: the left button moves
		Assert.Equal(start, Boy.transform.position);
		// A click made mid-walk retargets him, and he ends at the last click.
		Do("click 0 " + XZ(dest), "wait 0.5", "click 0 " + XZ(start), "wait 1");    // back to the spot he last stopped at
		Assert.Equal(start, Boy.transform.position);
	}

	[Fact]
	public void RollSneakAndStop()
	{
		Level(3);
		// G rolls at speed 8. The roll is over by 0.8 s, and G is ignored until canRoll returns
		// between 0.9 and 1.3 s.
		Do("click 1 " + XZ(Boy.transform.position + new Vector3(20f, 0f, 0f)), "key G", "wait 0.2");
		Assert.True(Anim.rolling);
		Assert.False(Anim.canRoll);
		Assert.Equal(8f, Path.speed);
		Do("wait 0.6");
		Assert.False(Anim.rolling);
		Assert.Equal(Path.moveSpeed, Path.speed);
		Assert.Contains(World.SceneObjects, g => g.name == "RollDust_Effect(Clone)");
		Do("key G", "wait 0.1");                                      // still cooling down
		Assert.False(Anim.rolling);
		Do("wait 0.4");
		Assert.True(Anim.canRoll);

		Do("hold LeftControl", "wait 0.3");
		// Holding LeftControl sneaks at 1.5 and cuts the notice range of every unfainted enemy to
		// 0.5.
		Assert.True(Anim.sneaking);
		Assert.Equal(1.5f, Path.speed);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<EnemyMain>()).Where(e => !e.fainted),
			e => Assert.Equal(0.5f, e.noticeRange));
		Do("release LeftControl", "wait 0.1");
		Assert.Equal(Path.moveSpeed, Path.speed);

		// S stops him where he stands and clears isMoving.
		Do("key S");
		Vector3 stopped = Boy.transform.position;
		Do("wait 0.5");
		Assert.Equal(stopped, Boy.transform.position);
		Assert.False(Path.isMoving);
	}

	[Fact]
	public void ClickingAnEnemyOrAContainerWalksUpAndHitsIt()
	{
		Level(3);
		// The first box or barrel is opened by clicking it, which also counts one container
		// opened.
		GameObject box = GameObject.FindGameObjectsWithTag("Container").First(c => c.name.StartsWith("Box") || c.name.StartsWith("Barrel"));
		ClickTarget(box);
		Assert.Same(box, Path.attackTarget);
		Assert.True(WaitFor(() => box.GetComponent<Barrel>().opened, 3f));
		Assert.Equal(1, Get<GameStats>("StatsCanvas").containersOpened);

		GameObject stumper = Commands.Find("Stumper");
		var hp = stumper.GetComponent<VitalManager>();
		// Stumper is given 5 HP so that a single hit can be measured and does not kill it.
		Do("set Stumper VitalManager maxHP 5", "set Stumper VitalManager curHP 5");
		ClickTarget(stumper);
		Assert.True(Path.clickedOnEnemy);
		int damage = Sword.DamageAgainst("Stumper");
		Assert.True(WaitFor(() => hp.curHP < 5, 3f));
		Assert.Equal(5 - damage, hp.curHP);
		Assert.True(Vector3.Distance(Boy.transform.position, stumper.transform.position) < 2f);
		// A hit flashes the target's material and adds a sword-hit audio source.
		Assert.True(hp.flashing);
		Assert.Same(hp.flashMaterial, hp.model.renderer.material);
		Assert.True(Get<SwordAudio>("Boy/SwordCone").addedSwordHitSource);
		// Half a second after the hit the sword still cannot hit, so HP is unchanged.
		Do("wait 0.5");                                               // one hit a swing: the next comes 0.7 s later
		Assert.False(Sword.canHit);
		Assert.Equal(5 - damage, hp.curHP);
	}

	[Fact]
	public void SwordHitsABossOnlyWhileItStaggersAndAShrineRefills()
	{
		// Seed 8 is used for a layout with a shrine, and activating it refills HP and MP.
		Level(8);
		GameObject shrine = Commands.Find("ShrineParent");
		ClickTarget(shrine);
		Assert.True(WaitFor(() => shrine.GetComponent<Shrine>().shrineActivated, 3f));
		Assert.Equal(Vitals.maxHP, Vitals.curHP);
		Assert.Equal(Vitals.maxMP, Vitals.curMP);

		GameObject boss = Commands.Find("Guardian_Spinner1");
		var hp = boss.GetComponent<VitalManager>();
		int before = hp.curHP;
		ClickTarget(boss);
		Do("wait 2");
		Assert.True(Sword.InReach(boss));
		Assert.Equal(before, hp.curHP);                               // not staggering: untouched
		Do("set Guardian_Spinner1 BossSpinner staggering true");
		Assert.True(WaitFor(() => hp.curHP < before, 2f));
		// A staggering boss loses 1 HP per hit, whatever the sword's damage.
		Assert.Equal(before - 1, hp.curHP);                           // one a hit, whatever the sword's damage
	}

	[Fact]
	public void VitalsAreClampedAndShownAndAHitFlashesAndGuards()
	{
		Level(3);
		// Sprite names carry max then current, so VitalCircle3_2 means 3 max and 2 current.
		Assert.Equal("VitalCircle3_2", Get<UnityEngine.UI.Image>("Boy/Circle/HPRing").sprite.name);
		Assert.Equal("MagicCircle3_2", Get<UnityEngine.UI.Image>("Boy/Circle/MPRing").sprite.name);
		var pips = Commands.Find("Boy/VitalCanvas").transform.Cast<Transform>().Select(t => t.name).ToList();
		// The canvas holds one pip per point: 3 HP slots with 2 full and 3 MP slots with 2 full.
		Assert.Equal(new[] { 3, 2, 3, 2 }, new[] { "HPEmpty", "HP", "MPEmpty", "MP" }.Select(n => pips.Count(p => p == n)));
		Do("set Boy VitalManager maxHP 12", "set Boy VitalManager curHP 12", "set Boy VitalManager maxMP 0", "set Boy VitalManager curMP -3", "wait 0.1");
		// Clamping gives max HP 12 to 8, current HP to 8, max MP 0 to 2, and current MP -3 to 0.
		Assert.Equal(new[] { 8, 8, 2, 0 }, new[] { Vitals.maxHP, Vitals.curHP, Vitals.maxMP, Vitals.curMP });
		Do("set Boy VitalManager maxHP 5", "set Boy VitalManager curHP 4");

		GameObject stumper = Commands.Find("Stumper");               // stand by an enemy until it hits
		Vector3 spot = stumper.transform.position + new Vector3(1f, 0f, 0f);
		Stand(spot);
		// Standing 1 east of Stumper, he waits up to 6 s for a hit that takes HP from 4 to 3.
		Assert.True(WaitFor(() => Vitals.curHP < 4, 6f));
		Assert.Equal(3, Vitals.curHP);
		Assert.Equal("VitalCircle5_3", Get<UnityEngine.UI.Image>("Boy/Circle/HPRing").sprite.name);
		Assert.Same(Vitals.flashMaterial, Vitals.model.renderer.material);
		Do("wait 0.2");
		Assert.True(Vitals.invincible);
		Do("wait 1");
		Assert.True(Vitals.invincible);
		Assert.Equal(3, Vitals.curHP);                                // no hit lands while invincible
		Do("wait 0.6");
		// Invincibility is still on 1.2 s after the hit and off by 1.8 s.
		Assert.False(Vitals.invincible);
	}

	[Fact]
	public void AWindWalkerHitByATrapIsGuardedToo()
	{
		Level(3);
		Do("set xManager Cheats cheatsOn true", "set xManager/cheatInput Text text ww", "call xManager Cheats CheatCodes",
			"key Alpha1", "click 1 8 37.6");                                  // across the spikes at z 36.5, in the wind
		Assert.True(WaitFor(() => Vitals.curHP < 2, 5f));
		Assert.True(Get<SpellManager>("Boy").windWalking);
		Do("wait 0.2");
		Assert.True(Vitals.invincible);
	}

	[Fact]
	public void LosingAllStaminaFaintsSavesAndGoesBackToTheMenuReset()
	{
		Level(3);
		// The full System.IO.Path is needed here because the class's Path property hides it.
		string save = System.IO.Path.Combine(data, "saveData.dat");
		var saved = File.GetLastWriteTimeUtc(save);
		// Maxima are raised first so that the reset to 3 and 2 afterwards is visible.
		Do("set Boy VitalManager maxHP 5", "set Boy VitalManager maxMP 4", "set Boy VitalManager curHP 0");
		Assert.True(Anim.fainted);
		Assert.Equal(1, Get<GameStats>("StatsCanvas").timesDied);
		Assert.Equal(0.1f, Time.timeScale);                           // slow motion
		Assert.True(File.GetLastWriteTimeUtc(save) > saved);
		Vector3 fell = Boy.transform.position;
		Do("click 1 " + XZ(fell + new Vector3(3f, 0f, 0f)), "wait 1");
		// Clicks are ignored while he is fainted.
		Assert.Equal(fell, Boy.transform.position);                   // a fainted boy doesn't walk
		Do("wait 2");
		Assert.Equal(1f, Time.timeScale);
		Do("wait 3");
		Assert.Contains("straightToBlack", Get<Animator>("Fader").triggers);
		Do("wait 2");
		// After the straightToBlack fade he is back in the main menu with defaults, the tutorial
		// is set, and the death count is kept.
		Assert.True(Get<MainMenu>("MainMenuCanvas").inMainMenu);
		Assert.False(Get<Animator>("Fader").GetBool("black"));
		Assert.Equal(new[] { 3, 2, 3, 2 }, new[] { Vitals.maxHP, Vitals.curHP, Vitals.maxMP, Vitals.curMP });
		Assert.True(Get<SetupLevelGen>("xManager").inTutorial);
		Assert.Equal(1, Get<GameStats>("StatsCanvas").timesDied);
	}

	[Fact]
	public void WalkingLeavesFootprintsOutsideDungeonAndCastleOnly()
	{
		foreach (var (level, prints) in new[] { ("PlayTutorial", true), ("PlayDungeon", false), ("PlayCastle", false) })
		{
			// Each level starts from a freshly loaded scene.
			Scene.Load(data);
			Level(3, level);
			Do("click 1 " + XZ(Boy.transform.position + new Vector3(4f, 0f, 0f)), "wait 1");
			Assert.Equal(prints, World.SceneObjects.Any(g => g.name.StartsWith("Footprint_Snow_")));
		}
	}

	/// <summary>WeaponSword.DamageAgainst, the rows play doesn't reach (the other tests hit with each deal, spell and
	/// passive alone): missing stamina over magic, a Barbaric Blow over magic, the passive's +1 after doubling, for every
	/// knight and both ghosts, and for no one else.</summary>
	[Fact]
	public void SwordDamageFollowsTheDealsPassivesAndBarbaricBlow()
	{
		// A short wait lets the scene start before the managers are read.
		Do("wait 0.1");
		var deals = Get<DealManager>("DealCanvas");
		var passives = Get<PassiveManager>("Boy");
		var spells = Get<SpellManager>("Boy");
		var cases = new (string deals, string passive, bool bb, int sp, int mp, string target, int damage)[]
		{
			("DmgFromMp DmgFromMissingSp", "", false, 1, 3, "Stumper", 4),       // max 5
			("DmgFromMp", "", true, 1, 1, "Stumper", 5),
			("DoubleDmg", "Ratsx2", false, 2, 1, "Rat", 5),
			("", "Guardsx2", false, 2, 1, "CastleGuard2", 3),
			("", "Guardsx2", false, 2, 1, "Rat", 2),
			("", "Ghostsx2", false, 2, 1, "Ghost2", 3),
		};
		foreach (var c in cases)
		{
			// Empty entries are dropped, so a row with "" has no deals.
			var names = c.deals.Split(' ').Where(n => n != "").ToList();
			deals.hasDoubleDmg = names.Contains("DoubleDmg");
			deals.hasDmgFromMp = names.Contains("DmgFromMp");
			deals.hasDmgFromMissingSp = names.Contains("DmgFromMissingSp");
			passives.hasGuardsx2 = c.passive == "Guardsx2";
			passives.hasRatsx2 = c.passive == "Ratsx2";
			passives.hasGhostsx2 = c.passive == "Ghostsx2";
			spells.bbLoaded = c.bb;
			// Max HP is fixed at 5, so missing stamina is 5 - sp. The first row has 4 missing and
			// 3 MP, and 4 wins, giving 4. Every flag is set on each row so nothing carries over,
			// and the failure message names the row.
			Vitals.maxHP = 5; Vitals.curHP = c.sp; Vitals.curMP = c.mp;
			Assert.True(c.damage == Sword.DamageAgainst(c.target), c.deals + " " + c.passive + " bb " + c.bb + " sp " + c.sp + " vs " + c.target);
		}
	}
}
