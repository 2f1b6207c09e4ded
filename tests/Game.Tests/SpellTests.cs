/*
 * Tests spells, spell and passive pickups, deals, orbs and shielders by driving the running game
 * through Play's command strings. Each test first calls Dungeon to load a seed whose level holds
 * the objects it needs. Most then switch on cheat codes, move the boy with clicks or by placing
 * him, and check vitals, manager flags, tagged objects and stats. The helpers for moving, aiming,
 * opening containers and crossing traps build on each other, and the manager properties look their
 * objects up again by name each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Spells, spell and passive pickups, deals, orbs and shielders.</summary>
public class SpellTests : Play
{
	/// <summary>The dungeon of the first seed whose level holds the objects named.</summary>
	void Dungeon(params string[] needs)
	{
		// Seeds are tried in order from 1, and the loop has no exit condition of its own.
		for (int seed = 1; ; seed++)
		{
			// Before every seed after the first, the scene is loaded again so the next dungeon
			// starts from the menu, as seed 1 did.
			if (seed > 1) Scene.Load(data);
			Do("seed " + seed, "call MainMenuCanvas MainMenu Play", "call MainMenuCanvas MainMenu PlayDungeon", "wait 4");
			// With no names given, All over an empty array is true, so seed 1 is kept. At seed 9
			// the loop returns whatever the level holds, and later lookups then rely on the
			// objects being there.
			if (seed == 9 || needs.All(n => GameObject.Find(n) != null)) return;
		}
	}

	/// <summary>The cheat box: ww aa bb rr tt ss (spells), dt ds ara ll k2 r2 g2 (passives).</summary>
	void Cheat(params string[] codes)
	{
		// Cheats are switched on first. Then each code is written into the input text and
		// CheatCodes is called once for that code, so the codes apply one at a time in the order
		// given.
		Do("set xManager Cheats cheatsOn true");
		foreach (string c in codes) Do("set cheatInput Text text " + c, "call xManager Cheats CheatCodes");
	}

	/// <summary>
	/// Mouse button 1 is the movement click. The wait ends once the boy is within 0.2 of the target
	/// on the flat plane, or after 8 seconds.
	/// </summary>
	void WalkTo(Vector3 p) { Do("click 1 " + XZ(p)); WaitFor(() => Flat(Boy.transform.position, p) < 0.2f, 8f); }
	/// <summary>
	/// The boy is placed 1.5 west of the point and then walks onto it, so he arrives at the object
	/// by moving rather than by being set on top of it.
	/// </summary>
	void StepOnto(Vector3 p) { Stand(p + new Vector3(-1.5f, 0, 0)); WalkTo(p); }
	void Aim(Vector3 p) { Do("point " + XZ(p), "click 0 " + XZ(p)); } // the aimed spells: pointer, then the use-spell button

	static SpellManager Spells { get { return Get<SpellManager>("Boy"); } }
	static PassiveManager Passives { get { return Get<PassiveManager>("Boy"); } }
	static DealManager Deals { get { return Get<DealManager>("DealCanvas"); } }
	/// <summary>
	/// Unity's FindObjectsOfType returns only active objects, so anything disabled or destroyed
	/// drops out of these results.
	/// </summary>
	static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	static Vector3 West(GameObject g, float d) { return g.transform.position + new Vector3(-d, 0, 0); }

	/// <summary>Barrels, boxes, chests (not the dealer, lore items, shrines), opened as the sword does.</summary>
	static IEnumerable<Barrel> Containers() { return All<Barrel>().Where(b => !b.opened && b.GetComponent<Shrine>() == null && b.name != "Businessman(Clone)" && b.name != "LoreItem"); }
	/// <summary>
	/// A null name matches every container. OpenContainer is called directly with no swing, and the
	/// one-second wait lets the openings play out before callers look for what they dropped.
	/// </summary>
	void OpenContainers(string name = null) { foreach (Barrel b in Containers().Where(b => name == null || b.name == name)) b.OpenContainer(); Do("wait 1"); }

	void CrossTrap()
	{
		// The first Trap-tagged object that has a TrapTrigger child is used. The boy starts 1.5
		// west of the trigger and walks to 1.5 east of it, passing over it.
		Vector3 p = GameObject.FindGameObjectsWithTag("Trap").Select(t => t.transform.Find("TrapTrigger")).First(t => t != null).position;
		Stand(p + new Vector3(-1.5f, 0, 0));
		WalkTo(p + new Vector3(1.5f, 0, 0));
	}

	[Fact]
	public void WindWalkCostsMagicDimsTheIconsAndEnemiesForgetTheBoy()
	{
		Dungeon("Rat");
		// Six codes give six spells, one icon each.
		Cheat("ww", "aa", "bb", "rr", "tt", "ss");
		Assert.Equal(6, Tagged("SpellIcon").Length);
		var rat = Get<EnemyMain>("Rat");
		WalkTo(rat.transform.position + new Vector3(-1f, 0, 1f));
		// The rat has to notice the boy first, so the later checks show that wind walk clears
		// this.
		WaitFor(() => rat.playerNoticed, 3f);
		int mp = Vitals.curMP;
		Do("key Alpha1");
		Assert.True(Spells.windWalking && Vitals.curMP == mp - 1);
		Assert.Contains("Spell_Effect_Windwalk(Clone)", Tagged("Spell"));
		// While the spell starts, every spell icon is dimmed to alpha 75/255, about 0.294.
		Assert.All(All<Image>().Where(i => i.CompareTag("SpellIcon")), i => Assert.Equal(75f / 255f, i.color.a, 3));
		Assert.False(rat.playerNoticed);
		Do("wait 2");
		Assert.False(rat.playerNoticed); // right beside him, and still ignoring him
		// Two seconds in, the icons are back to full alpha although wind walking is still on.
		Assert.All(All<Image>().Where(i => i.CompareTag("SpellIcon")), i => Assert.Equal(1f, i.color.a));
		Assert.Equal(1, Stats.timesWindWalkUsed);
		// About 5.2 seconds after the cast, wind walk has ended and the nearby rat notices the boy
		// again.
		Do("wait 3.2");
		Assert.False(Spells.windWalking);
		Assert.True(rat.playerNoticed);
	}

	[Fact]
	public void ArmourTakesTheNextHitAndTheRuneReturnsIt()
	{
		Dungeon("Rat");
		Cheat("aa", "rr");
		var rat = Get<EnemyMain>("Rat");
		Stand(West(rat.gameObject, 1.2f));
		WaitFor(() => rat.playerNoticed, 2f);
		// With zero magic, key 1 must not cast the armour.
		Do("set Boy VitalManager curMP 0", "key Alpha1");
		Assert.False(Spells.aaOn); // no magic, no spell
		Do("key Alpha0", "key Alpha1"); // cheat: full magic; then the armour
		Assert.True(Spells.aaOn);
		Assert.Equal(Vitals.maxMP - 1, Vitals.curMP);
		int hp = Vitals.curHP;
		// The armour is used up by the rat's next hit, so the boy's stamina stays unchanged
		// through that hit.
		WaitFor(() => !Spells.aaOn, 3f);
		Assert.False(Spells.aaOn);
		Assert.Equal(hp, Vitals.curHP);
		Assert.DoesNotContain("Spell_Effect_Ancient_Armor_PREFAB(Clone)", Tagged("Spell"));
		Assert.Contains(All<Transform>(), t => t.name == "Spell_Effect_Ancient_Armor_Break(Clone)");

		// Alpha0 refills magic before the rune on key 2 is cast.
		Do("wait 0.5", "key Alpha0", "key Alpha2");
		Assert.True(Spells.rorOn);
		hp = Vitals.curHP;
		int ratHP = rat.GetComponent<VitalManager>().curHP;
		WaitFor(() => !Spells.rorOn, 3f);
		Assert.Equal(hp, Vitals.curHP);
		// The reflected hit costs the rat 1 and the boy nothing.
		Assert.Equal(ratHP - 1, rat.GetComponent<VitalManager>().curHP);
		Assert.Contains(All<Transform>(), t => t.name == "Spell_Effect_Rune_of_Reflection_Break(Clone)");
		Assert.True(Stats.timesAncientArmorUsed == 1 && Stats.timesRuneOfReflectionUsed == 1);
	}

	[Fact]
	public void BarbaricBlowHitsOnceWithFullStamina()
	{
		Dungeon("Rat");
		Cheat("bb");
		// The sword's damage follows the boy's current stamina. Here it is 2, which makes the jump
		// to 6 from the blow visible against the rat's 5.
		Do("set Boy VitalManager maxHP 6", "set Boy VitalManager curHP 2", "set Rat VitalManager maxHP 5", "set Rat VitalManager curHP 5", "wait 0.1");
		Assert.Equal(2, Sword.damage);
		Do("key Alpha1", "wait 0.1");
		// A loaded blow sets the damage to 6, the boy's maxHP here, rather than to his current 2.
		Assert.True(Spells.bbLoaded && Sword.damage == 6);
		Assert.Contains("Spell_Effect_BarbaricBlow(Clone)", Tagged("Spell"));
		var rat = Get<EnemyMain>("Rat");
		Stand(West(rat.gameObject, 2.5f));
		Do("click 1 " + XZ(rat.transform.position));
		WaitFor(() => rat.fainted, 3f);
		Assert.True(rat.fainted); // 5 HP, and a blow of 6
		Assert.False(Spells.bbLoaded);
		Do("wait 0.1");
		Assert.DoesNotContain("Spell_Effect_BarbaricBlow(Clone)", Tagged("Spell"));
		// Once the blow is spent, the damage goes back to current stamina.
		Assert.Equal(Vitals.curHP, Sword.damage);
		Assert.Equal(1, Stats.timesBarbaricBlowUsed);
	}

	[Theory]
	[InlineData("Stumper")]
	[InlineData("Ghost")]
	public void TribalTrapIsAimedAndHoldsAnEnemyFiveSeconds(string name)
	{
		Dungeon(name);
		Cheat("tt");
		// Eight stamina keeps the boy standing through the test.
		Do("set Boy VitalManager maxHP 8", "set Boy VitalManager curHP 8"); // the stumper nearby hits hard enough
		var enemy = Commands.Find(name);
		// A ghost keeps its trapped flag on Ghost, and any other enemy keeps it on its AIPath.
		Func<bool> trapped = () => name == "Ghost" ? enemy.GetComponent<Ghost>().trapped : enemy.GetComponent<AIPath>().trapped;
		Stand(West(enemy, 5f));
		int mp = Vitals.curMP;
		Do("key Alpha1");
		// The first key press only readies the aimed spell and shows its range circle. The cast
		// comes with Aim.
		Assert.True(Spells.spellReady && Spells.readiedSpell == "TribalTrap" && Spells.rangeCircle.activeSelf);
		Do("click 1 " + XZ(Boy.transform.position)); // the movement button puts it away
		Assert.False(Spells.spellReady || Spells.rangeCircle.activeSelf);
		Do("key Alpha1");
		// A point 15 west is out of range, so no magic is spent and no trap is placed.
		Aim(Boy.transform.position + new Vector3(-15f, 0, 0));
		Assert.False(Spells.spellTargetInRange || Vitals.curMP != mp); // out of range: nothing
		Aim(enemy.transform.position);
		Assert.Equal(mp - 1, Vitals.curMP);
		Assert.Contains("Spell_Effect_Tribal_Trap_PREFAB(Clone)", Tagged("Spell"));
		Do("wait 0.1");
		Assert.True(trapped());
		Vector3 held = enemy.transform.position;
		// At 4.6 seconds the enemy is still held in place. By 5.2 seconds it is free and the trap
		// effect is gone.
		Do("wait 4.5");
		Assert.True(trapped());
		Assert.Equal(0f, Flat(held, enemy.transform.position), 3);
		Do("wait 0.6");
		Assert.False(trapped());
		Assert.DoesNotContain("Spell_Effect_Tribal_Trap_PREFAB(Clone)", Tagged("Spell"));
		Assert.Equal(1, Stats.timesTribalTrapUsed);
	}

	[Fact]
	public void SoulShockHalvesHealthKillsGhostsAndHurtsAStaggeringSpinner()
	{
		Dungeon("Stumper", "Ghost");
		Cheat("ss");
		var stumper = Get<VitalManager>("Stumper");
		// Each pair is the stumper's stamina before and after one cast: 5 to 3, 4 to 2, 2 to 1,
		// and 1 stays at 1.
		foreach (var c in new[] { (5, 3), (4, 2), (2, 1), (1, 1) })
		{
			Do("set Stumper VitalManager maxHP 6", "set Stumper VitalManager curHP " + c.Item1);
			Stand(West(stumper.gameObject, 5f));
			// Alpha0 refills magic before every cast, so each cast is paid for.
			Do("key Alpha0", "key Alpha1");
			Aim(stumper.transform.position);
			Do("wait 0.1");
			Assert.Equal(c.Item2, stumper.curHP);
			Do("wait 0.5");
		}
		var ghost = Commands.Find("Ghost");
		Stand(West(ghost, 5f));
		Do("key Alpha0", "key Alpha1");
		Aim(ghost.transform.position);
		Do("wait 0.1");
		Assert.Equal(0, ghost.GetComponent<VitalManager>().curHP);
		// Four casts on the stumper plus one on the ghost make five.
		Assert.Equal(5, Stats.timesSoulShockUsed);

		var spinner = Commands.Find("Guardian_Spinner1");
		Stand(West(spinner, 4.5f));
		// Staggering is set after the spell is readied and before it is aimed. The spinner's
		// stamina is then checked against 15.
		Do("wait 0.5", "key Alpha0", "key Alpha1", "set Guardian_Spinner1 BossSpinner staggering true");
		Aim(spinner.transform.position);
		Do("wait 0.1");
		Assert.Equal(15, spinner.GetComponent<VitalManager>().curHP);
	}

	/// <summary>The level's book or scroll (magic) or totem or talisman, walked into.</summary>
	PowerUp TakePickup(bool magic)
	{
		// The DealCanvas object also matches PowerUp and is skipped. A true magic flag selects the
		// book or scroll, and false selects the totem or talisman.
		PowerUp p = All<PowerUp>().First(x => x.name != "DealCanvas" && x.thisIsMagicUpgrade == magic);
		StepOnto(p.transform.position);
		return p;
	}

	[Fact]
	public void ASpellPickupGivesMaxMagicAndANewSpell()
	{
		Dungeon();
		PowerUp pickup = TakePickup(true);
		Assert.StartsWith("PowerUp_Spell", pickup.name);
		Assert.Equal(4, Vitals.maxMP);
		string spell = Assert.Single(Spells.currentSpellNames);
		// The spell pool holds 5 once the spell just given has been taken out of it.
		Assert.True(Spells.spellPool.Count == 5 && !Spells.spellPool.Contains(spell));
		Assert.Equal(new[] { spell + "Icon(Clone)" }, Tagged("SpellIcon"));
		Assert.True(Get<Text>("bindText1").enabled && Get<Text>("bindText1").text == "1");
		var banner = Get<LevelNameText>("LevelNameText");
		Assert.StartsWith("Active Spell: ", banner.powerUpText.text);
		Assert.True(banner.powerUpDescriptionText.GetComponent<Animator>().GetBool("showText"));
		Assert.True(Stats.spellsAcquired == 1 && Stats.uniqueSpellsFound.SequenceEqual(new[] { spell }));
		Do("wait 3.6");
		// After 3.6 seconds the pickup has been destroyed, and Unity's bool conversion of a
		// destroyed object is false.
		Assert.False(pickup);
	}

	[Fact]
	public void APassivePickupGivesMaxStaminaAndANewPassive()
	{
		Dungeon();
		PowerUp pickup = TakePickup(false);
		Assert.Equal(4, Vitals.maxHP);
		string passive = Assert.Single(Passives.currentPassiveNames);
		// The passive pool holds 6 once the new passive has been taken out of it.
		Assert.True(Passives.passivePool.Count == 6 && !Passives.passivePool.Contains(passive));
		Assert.Equal(new[] { passive + "Icon(Clone)" }, Tagged("SpellIcon"));
		Assert.StartsWith("Passive Effect: ", Get<LevelNameText>("LevelNameText").powerUpText.text);
		Assert.Equal(1, Stats.passivesAcquired);
		Do("wait 3.6");
		Assert.False(pickup);
	}

	[Fact]
	public void TrackTrapsAndSeeSecretsLightTheirParticles()
	{
		Dungeon("SecretWall");
		// All is true for an empty set, which is why the next line checks that both tags have
		// particles before lit is used.
		Func<string, bool> lit = tag => All<ParticleSystem>().Where(p => p.CompareTag(tag)).All(p => p.enableEmission);
		Assert.True(Tagged("Detection").Any() && Tagged("SDetection").Any());
		Assert.False(lit("Detection") || lit("SDetection"));
		Cheat("dt");
		Assert.True(lit("Detection"));
		Assert.False(lit("SDetection"));
		Cheat("ds");
		Assert.True(lit("SDetection"));
	}

	[Fact]
	public void LightLeggedBoyDoesNotTriggerTraps()
	{
		Dungeon("TrapTrigger");
		Cheat("ww");
		// Wind walking keeps the enemies away while the trap is crossed, so the one point lost
		// comes from the trap alone.
		Do("key Alpha1"); // wind walking: the enemies leave him be, the traps don't
		int hp = Vitals.curHP;
		CrossTrap();
		Assert.Equal(hp - 1, Vitals.curHP);
		Cheat("ll");
		Do("key Alpha0");
		hp = Vitals.curHP;
		// With the ll passive, crossing the same trap costs nothing.
		CrossTrap();
		Assert.Equal(hp, Vitals.curHP);
	}

	[Fact]
	public void SwordsmanExterminatorAndVanquisherAddOneDamageToTheirFoes()
	{
		Dungeon("Rat");
		Cheat("k2", "r2", "g2");
		int hp = Vitals.curHP;
		var rat = Get<VitalManager>("Rat");
		Do("set Rat VitalManager maxHP 5", "set Rat VitalManager curHP 5");
		Stand(West(rat.gameObject, 2.5f));
		Do("click 1 " + XZ(rat.transform.position));
		WaitFor(() => rat.curHP < 5, 3f);
		// The hit deals the current stamina plus 1 from the three passives together. For example,
		// with 3 stamina the rat goes from 5 to 5 − 4 = 1.
		Assert.Equal(5 - (hp + 1), rat.curHP);
	}

	[Fact]
	public void AreaAttackHurtsTheEnemiesAroundASwing()
	{
		Dungeon("Rat");
		Cheat("ara");
		var rat = Get<EnemyMain>("Rat");
		Do("set Rat VitalManager maxHP 5", "set Rat VitalManager curHP 5");
		// The container nearest the rat is chosen and the boy stands halfway between them, so a
		// swing aimed at the container has the rat close behind.
		Barrel chest = Containers().OrderBy(b => Flat(b.transform.position, rat.transform.position)).First();
		Stand(Vector3.Lerp(chest.transform.position, rat.transform.position, 0.5f));
		WaitFor(() => rat.playerInRange, 3f);
		int hp = Vitals.curHP;
		Do("click 1 " + XZ(chest.transform.position)); // the swing is at the container, the rat stands behind
		WaitFor(() => chest.opened, 3f);
		Do("wait 0.1");
		Assert.True(chest.opened);
		// The rat loses the boy's current stamina, taken through the area effect of the swing.
		Assert.Equal(5 - hp, rat.GetComponent<VitalManager>().curHP);
	}

	[Fact]
	public void ALoreItemWalkedUpToIsReadNotBroken()
	{
		Dungeon("LoreItem");
		var item = Commands.Find("LoreItem").GetComponent<Barrel>();
		var lore = Get<LoreManager>("LoreCanvas");
		Stand(West(item.gameObject, 1.5f));
		Do("click 1 " + XZ(item.transform.position), "wait 1.5");
		Assert.True(lore.loreShowning && lore.loreBGImage.activeSelf);
		Assert.Equal(lore.loreTitleTextList[item.loreTitleIndex], lore.loreTitleText.text);
		// Walking up to a lore item shows its text and leaves it unopened.
		Assert.False(item.opened);
	}

	/// <summary>
	/// Each deal name is paired with a piece of text that its offer must contain.
	/// </summary>
	static readonly Dictionary<string, string> dealTexts = new Dictionary<string, string> { { "DoubleDmg", "double damage" },
		{ "DmgFromMp", "from your magic" }, { "OnlyStaminaOrbs", "only stamina orbs" }, { "OnlyMagicOrbs", "only magic orbs" },
		{ "DmgFromMissingSp", "stamina you're missing" }, { "ExtraSpell", "extra spell now, but -1" }, { "ExtraPassive", "extra passive now, but -1" } };

	[Fact]
	public void OneDealPerLevelWithItsFlagIconAndStats()
	{
		Dungeon();
		Stand(West(Commands.Find("Businessman(Clone)"), 1.5f));
		Do("click 1 " + XZ(Commands.Find("Businessman(Clone)").transform.position), "wait 1.5"); // walking up to the dealer opens the deal
		string first = Deals.offeredDeal;
		Assert.True(Deals.dealBGImage.activeSelf && Deals.takeText.enabled && Deals.leaveText.enabled && Deals.dealText.text == "Here's the deal:");
		Assert.Contains(dealTexts[first], Deals.actualDealText.text);
		Do("call DealCanvas DealManager TakeDeal");
		Assert.False(Deals.dealBGImage.activeSelf || Deals.takeText.enabled);
		Assert.Equal(new[] { first }, Deals.currentDealNames);
		// Taking a deal sets DealManager's boolean field named has plus the deal's name, read here
		// by reflection.
		Assert.True((bool)typeof(DealManager).GetField("has" + first).GetValue(Deals));
		Assert.Equal(new[] { first + "Icon(Clone)" }, Tagged("DealIcon"));
		// The table lists 7 deals, and the pool holds 6 after the one taken is removed.
		Assert.True(Deals.dealPool.Count == 6 && Stats.dealsMade == 1 && Stats.uniqueDealsMade.SequenceEqual(new[] { first }));
		Assert.StartsWith("dealLines", Get<NarrationManager>("xNarrationManager").subtitleString);
		// A second ShowDeal in the same level shows nothing.
		Do("call DealCanvas DealManager ShowDeal");
		Assert.False(Deals.dealBGImage.activeSelf || Deals.takeText.enabled); // one deal a level

		Stand(West(Commands.Find("Stairs"), 1.5f)); // the stairs to the castle
		Do("click 1 " + XZ(Commands.Find("Stairs").transform.position), "wait 3");
		Assert.True(Get<SetupLevelGen>("xManager").inCastle);
		// After the stairs, the castle offers a deal other than the one already taken.
		Do("call DealCanvas DealManager ShowDeal");
		Assert.True(Deals.dealBGImage.activeSelf && Deals.takeText.enabled);
		Assert.NotEqual(first, Deals.offeredDeal);
		Assert.Contains(dealTexts[Deals.offeredDeal], Deals.actualDealText.text);
		Do("call DealCanvas DealManager LeaveDeal");
		Assert.False(Deals.dealBGImage.activeSelf || Deals.takeText.enabled || Deals.leaveText.enabled);
		// Leaving the deal adds nothing to the current deals or the stats.
		Assert.True(Deals.currentDealNames.SequenceEqual(new[] { first }) && Stats.dealsMade == 1);
	}

	[Theory]
	[InlineData("DoubleDmg")]
	[InlineData("DmgFromMp")]
	[InlineData("DmgFromMissingSp")]
	[InlineData("OnlyStaminaOrbs")]
	[InlineData("OnlyMagicOrbs")]
	[InlineData("ExtraSpell")]
	[InlineData("ExtraPassive")]
	public void EachDealTakesEffect(string deal)
	{
		Dungeon("Rat", "TrapTrigger");
		// The extra-spell and extra-passive deals are tested after a pickup of the matching kind,
		// so there is a spell or passive already held.
		if (deal == "ExtraSpell" || deal == "ExtraPassive") TakePickup(deal == "ExtraSpell");
		// Trimming the pool forces ShowDeal to offer the deal under test.
		Deals.dealPool.RemoveAll(d => d != deal); // the dealer has only this one to offer
		Do("call DealCanvas DealManager ShowDeal", "call DealCanvas DealManager TakeDeal", "wait 0.1");
		Assert.Equal(deal, Deals.offeredDeal);
		Assert.Contains(deal + "Icon(Clone)", Tagged("DealIcon"));
		switch (deal)
		{
			case "DoubleDmg":
				Assert.Equal(2 * Vitals.curHP, Sword.damage);
				// The trap normally costs 1, as in the light-legged test, and costs 2 with doubled
				// damage. This assumes the boy starts at full stamina.
				Cheat("ww");
				Do("key Alpha0", "key Alpha1");
				CrossTrap();
				Assert.Equal(Vitals.maxHP - 2, Vitals.curHP);
				break;
			case "DmgFromMp":
				// With this deal the sword's damage follows current magic, for example 1 and then
				// 3.
				Do("set Boy VitalManager curMP 1", "wait 0.1");
				Assert.Equal(1, Sword.damage);
				Do("set Boy VitalManager curMP 3", "wait 0.1");
				Assert.Equal(3, Sword.damage);
				break;
			case "DmgFromMissingSp":
				Do("set Boy VitalManager maxHP 6", "set Boy VitalManager curHP 2", "set Rat VitalManager maxHP 5", "set Rat VitalManager curHP 5", "wait 0.1");
				// Missing stamina is 6 − 2 = 4, so the rat goes from 5 to 1.
				Assert.Equal(4, Sword.damage);
				var rat = Get<VitalManager>("Rat");
				Stand(West(rat.gameObject, 2.5f));
				Do("click 1 " + XZ(rat.transform.position));
				WaitFor(() => rat.curHP < 5, 3f);
				Assert.Equal(1, rat.curHP);
				break;
			case "OnlyStaminaOrbs":
			case "OnlyMagicOrbs":
				OpenContainers();
				Orb[] orbs = All<Orb>();
				Assert.NotEmpty(orbs);
				// Every orb dropped must be of the kind the deal allows.
				Assert.All(orbs, o => Assert.Equal(deal == "OnlyStaminaOrbs", o.thisIsStaminaOrb));
				break;
			case "ExtraSpell":
				Assert.Equal(2, Spells.currentSpellNames.Distinct().Count());
				Assert.True(Spells.spellPool.Count == 4 && Vitals.maxMP == 3); // +1 for the book, -1 for the deal
				break;
			case "ExtraPassive":
				Assert.Equal(2, Passives.currentPassiveNames.Distinct().Count());
				// The pickup takes the passive pool to 6 and this deal to 5. maxHP goes 4 after
				// the pickup, then 3 after the deal.
				Assert.True(Passives.passivePool.Count == 5 && Vitals.maxHP == 3);
				break;
		}
	}

	[Fact]
	public void AnOrbFromABoxGivesOnePointAndCounts()
	{
		Dungeon();
		Orb orb = null;
		// The three containers nearest the boy are hit in turn until one of them drops an orb.
		foreach (Barrel box in Containers().OrderBy(b => Flat(b.transform.position, Boy.transform.position)).Take(3))
		{
			Do("click 1 " + XZ(box.transform.position)); // walk up and hit it
			WaitFor(() => box.opened, 6f);
			Do("wait 1");
			orb = All<Orb>().FirstOrDefault();
			if (orb != null) break;
		}
		Assert.NotNull(orb);
		// A stamina orb is measured against curHP, and any other orb against curMP.
		Func<int> vital = orb.thisIsStaminaOrb ? (Func<int>)(() => Vitals.curHP) : () => Vitals.curMP;
		int before = vital();
		WalkTo(orb.transform.position);
		Assert.Equal(before + 1, vital());
		Assert.Equal(1, Stats.orbsCollected);
		Do("wait 1.1");
		Assert.False(orb);
	}

	[Fact]
	public void AMegaOrbFromAChestRefillsButAFullBoyLeavesIt()
	{
		Dungeon();
		OpenContainers("Chest");
		Orb orb = All<Orb>().First(o => o.thisIsMegaOrb);
		string vital = orb.thisIsStaminaOrb ? "HP" : "MP";
		Func<int> cur = orb.thisIsStaminaOrb ? (Func<int>)(() => Vitals.curHP) : () => Vitals.curMP;
		// Setting the vital to 6 of 6 makes the boy full, so the first touch must leave the mega
		// orb where it is.
		Do("set Boy VitalManager max" + vital + " 6", "set Boy VitalManager cur" + vital + " 6");
		StepOnto(orb.transform.position);
		Do("wait 0.5");
		Assert.False(orb.gaveVitality); // full: it stays
		Stand(West(orb.gameObject, 2f));
		Do("set Boy VitalManager cur" + vital + " 1");
		WalkTo(orb.transform.position);
		// Stepping onto the orb at 1 point refills the vital straight back to 6.
		Assert.Equal(6, cur());
		Do("wait 3.6");
		Assert.False(orb);
	}

	[Fact]
	public void ShieldersOrbitHitAnEnemyOnceAndAreFourAtMost()
	{
		Dungeon("Rat");
		OpenContainers();
		var pickup = All<ShielderPickup>().First();
		var parent = Get<ShielderParent>("ShielderParent");
		// With four shielders already active, the pickup is refused.
		Do("set ShielderParent ShielderParent shielderAmount 4", "call ShielderParent ShielderParent UpdateShielders");
		Assert.True(parent.shielder4.activeSelf);
		StepOnto(pickup.transform.position);
		Assert.False(pickup.pickedUp); // four already
		Do("set ShielderParent ShielderParent shielderAmount 0", "call ShielderParent ShielderParent UpdateShielders");
		StepOnto(pickup.transform.position);
		Assert.True(pickup.pickedUp);
		Assert.True(parent.shielderAmount == 1 && parent.shielder1.activeSelf && !parent.shielder2.activeSelf);
		Vector3 a = parent.shielder1.transform.position - Boy.transform.position;
		Do("wait 0.25");
		Vector3 b = parent.shielder1.transform.position - Boy.transform.position;
		// The shielder stays at distance 1 from the boy, within 0.01, yet moves more than 0.3 in a
		// quarter second. That shows it circling him.
		Assert.True(Math.Abs(Flat(a, Vector3.zero) - 1f) < 0.01f && Math.Abs(Flat(b, Vector3.zero) - 1f) < 0.01f && Flat(a, b) > 0.3f); // round the boy
		Do("wait 3.5");
		Assert.False(pickup);

		var rat = Get<VitalManager>("Rat");
		int ratHP = rat.curHP;
		Stand(West(rat.gameObject, 1.2f));
		// Standing next to the rat lets the shielder strike it once, for 1. The shielder is then
		// spent, leaving none.
		WaitFor(() => rat.curHP < ratHP, 3f);
		Assert.Equal(ratHP - 1, rat.curHP);
		Assert.False(parent.shielderAmount != 0 || parent.shielder1.activeSelf);
	}
}
