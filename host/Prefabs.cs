// The host's prefab table: the Resources paths whose prefabs must carry the game's components (enemies, bosses,
// drops, containers, power-ups, traps, hazards, walls and the rooms of every level folder), plus the tutorial room
// that Generator.tutorialRoom holds. Each prefab is built the first time the game loads its path; every other path
// stays a blank placeholder. Art is blank (Build.Blanks); what the scripts look up or reach through a field is here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
	/// <summary>Rooms per "rooms" folder and normal siderooms per folder: enough for a roomNumber up to 4
	/// (RoomInstantiator draws n rooms and 2n siderooms without replacement); the scene uses 3.</summary>
	const int RoomsPerLevel = 4, SideroomsPerLevel = 8;

	sealed class Level
	{
		public string Name, Rooms, Normal, Combat, Magic, Deal, Weather;
		public string[] Enemies;       // EnemySpawner flags, in order of use
		public Action<GameObject> Boss; // what the boss room holds besides door, lock and stairs
		public bool Bars;               // LockTrigger.thisRoomHasBars: only for bosses that lower the bars again
	}

	static readonly Level[] levels =
	{
		new Level { Name = "Dungeon", Rooms = "rooms", Normal = "normalSiderooms", Combat = "combatSiderooms", Magic = "magicSiderooms",
			Deal = "dealSiderooms", Enemies = new[] { "spawnsRats", "spawnsStumpers", "spawnsGhosts" },
			Boss = r => BossAt(r, 1, 0, "spawnSpinner") },
		new Level { Name = "Castle", Rooms = "roomscastle", Normal = "normalSideroomsCastle", Deal = "dealSideroomsCastle", Weather = "spawnInsideRain",
			Enemies = new[] { "spawnsGuards", "spawnsKings", "spawnsGuards2", "spawnsGhosts2", "spawnsGuards3" },
			Boss = r => BossAt(r, 1, 0, "spawnBoomer") },
		new Level { Name = "Woods", Rooms = "roomswoods", Normal = "normalSideroomsWoods", Combat = "combatSideroomsWoods", Magic = "magicSideroomsWoods",
			Deal = "dealSideroomsWoods", Weather = "spawnsRain", Enemies = new[] { "spawnsRabbits", "spawnsLurkers", "spawnsGhosts2" },
			Boss = r => { BossAt(r, 1, 0, "spawnGasser"); Ring(r, "DropBombLoc", 8, 3f); }, Bars = true },
		new Level { Name = "Mines", Rooms = "roomsmines", Normal = "normalSideroomsMines", Combat = "combatSideroomsMines", Magic = "magicSideroomsMines",
			Deal = "dealSideroomsMines", Weather = "spawnSandEffect", Enemies = new[] { "spawnsLurkers", "spawnsStumpers", "spawnsRats" },
			Boss = r => { BossAt(r, 1, -2, "spawnDriller"); BossAt(r, 1, 2, "spawnDrillerB"); Ring(r, "DrillerWaypoint", 12, 3.5f); }, Bars = true },
		new Level { Name = "Snow", Rooms = "roomssnow", Normal = "normalSideroomsSnow", Combat = "combatSideroomsSnow", Magic = "magicSideroomsSnow",
			Deal = "dealSideroomsSnow", Weather = "spawnsSnowFall", Enemies = new[] { "spawnsRabbits", "spawnsGhosts", "spawnsGuards3" },
			Boss = r => { BossAt(r, 1, 0, "spawnFinalBossHat"); Ring(r, "DropBombLoc", 8, 3f); Weather(r, "spawnsSnowFallFinalBoss"); }, Bars = true },
	};

	// shared assets: the pips VitalUI copies, and the sphere each enemy drops to find its two waypoints
	static Image[] pips;
	static GameObject waypointFinder;
	static Text unboundText; // PowerUp finds the HUD's bindText1-6 in Start; a filler must not be named like them

	public static void Register()
	{
		bool loading = World.Loading;
		World.Loading = true;
		pips = new[] { "HP", "HPEmpty", "MP", "MPEmpty" }.Select(n => Build.UI<Image>(null, n)).ToArray();
		foreach (Image pip in pips) Build.Asset(pip.gameObject);
		unboundText = Build.UI<Text>(null, "UnboundText");
		Build.Asset(unboundText.gameObject);
		waypointFinder = Build.Obj("WaypointFinder", null, "EnemyParent"); // tagged so a level reset clears the copies
		waypointFinder.Add<SphereCollider>(s => { s.isTrigger = true; s.radius = 2.5f; });
		waypointFinder.Add<Animator>();
		waypointFinder.Add<WaypointFinderScript>();
		Build.Asset(waypointFinder);
		World.Loading = loading;

		// enemies: path name, child name (every name check is on the child), HP, speed
		foreach (var e in new[] {
			("Rat", "Rat", 2, 3f), ("CastleGuard", "CastleGuard", 3, 2.5f), ("CastleGuard2", "CastleGuard", 3, 2.5f),
			("CastleGuard3", "CastleGuard", 4, 2.5f), ("Ghost", "Ghost", 2, 3f), ("Ghost2", "Ghost2", 2, 3f), ("Lurker", "Lurker", 3, 2f),
			("CastleKing", "CastleKing", 5, 2f), ("RabbitThing", "RabbitThing", 3, 3.5f), ("Stumper", "Stumper", 2, 2f) })
			Build.Prefab("enemies/" + e.Item1 + "(Parent)", () => Enemy(e.Item1, e.Item2, e.Item3, e.Item4));
		foreach (string fx in new[] { "effects/lurkerAttack_Effect", "effects/KingAttack_Effect" })
			Build.Prefab(fx, () => { var g = Build.Obj(Last(fx), null, "Trap"); Hit<LurkerAttackDmg>(g.Child("Hit"), 3f, 0.5f); return Spent(g, 3f); });

		// bosses (child names are what the code checks)
		Build.Prefab("enemies/Guardian_Spinner(Parent)", () => Boss<BossSpinner>("Guardian_Spinner", "Guardian_Spinner1", "spinnerModel",
			(b, s) => { b.Add<SpinnerAudio>(); s.rotateSpeed = 120; }));
		Build.Prefab("enemies/Guardian_Boomer(Parent)", () => Boss<BossBoomer>("Guardian_Boomer", "Guardian_Boomer", "boomerModel",
			(b, s) => b.Add<BoomerAudio>()));
		Build.Prefab("enemies/Guardian_Gasser(Parent)", () => Boss<BossGasser>("Guardian_Gasser", "Guardian_Gasser1", "gasserModel", (b, s) =>
		{
			b.Add<GasserAudio>();
			s.rotateSpeed = 90;
			s.dropBomblocs = new GameObject[9];
			s.shooter = Shooter(b, 0);
		}));
		foreach (bool second in new[] { false, true })
		{
			string name = second ? "Guardian_DrillerB" : "Guardian_Driller";
			Build.Prefab("enemies/" + name + "(Parent)", () => Boss<BossDriller>(name, name, "drillerModel", (b, s) =>
			{
				b.Add<DrillerAudio>();
				b.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 1.2f; c.center = new Vector3(0, 1, 0); });
				b.Add<DmgTrigger>(); // contact damage, switched off while staggering
				s.thisIsDrillerB = second;
				s.drillerWaypoints = new GameObject[7];
			}));
		}
		Build.Prefab("enemies/Guardian_Final_Hat(Parent)", () => Boss<BossFinalHat>("Guardian_Final_Hat", "Guardian_Final_Hat", "finalHatModel", (b, s) =>
		{
			s.rotateSpeed = 90;
			s.dropBomblocs = new GameObject[9];
			s.bottom = b.Child("Bottom");
			s.bottom.Add<Animator>();
			s.shooter = Shooter(b, 0); s.shooter2 = Shooter(b, 90); s.shooter3 = Shooter(b, 180); s.shooter4 = Shooter(b, 270);
		}));
		Build.Prefab("enemies/Guardian_Final_Eye(Parent)", Eye);

		// hazards: boss attacks, bombs and their blasts hurt the player through DmgTrigger ("GuardianEffect" counts guardian deaths)
		foreach (var h in new[] {
			("SpinnerEffect1", 3f, 2f, 0f), ("SpinnerWhirlwind", 6f, 0f, 0f), ("SpinnerEffect3", 4f, 0f, 0f), ("Boom_Effect", 5f, 0f, 0f),
			("Boom2_Effect", 7f, 0f, 0f), ("GasDropBomb1", 2f, 0f, 1f), ("FireDropBomb1", 2f, 0f, 1f), ("EyeEffect1", 2f, 0f, 0f),
			("GasExplosion_Small", 2f, 0f, 0f), ("FireExplosion_Small", 2f, 0f, 0f) })
			Build.Prefab("effects/" + h.Item1, () => Hazard(h.Item1, h.Item2, h.Item3, h.Item4));
		foreach (var b in new[] { ("GasBomb1", true), ("GasBomb2", true), ("GasBomb3", true), ("FireBomb1", false) })
			Build.Prefab("effects/" + b.Item1, () => Bomb(b.Item1, b.Item2));
		Build.Prefab("effects/AreaAttack", () =>
		{
			var g = Build.Obj("AreaAttack", null, "Spell");
			g.Add<SphereCollider>(s => { s.isTrigger = true; s.radius = 3f; });
			g.Add<AreaAttack>();
			return g;
		});

		// weather with the small screen and sound helpers: lightning blinking in the woods' rain (OnOff), drips under the
		// castle's inside rain (AmbientAudio), the mines' sand starting to fall a moment after it appears (WaitAndEmit)
		Build.Prefab("effects/Rain", () =>
		{
			var g = Build.Obj("Rain");
			var flash = g.Child("Lightning");
			flash.Add<Light>();
			g.Add<OnOff>(o => { o.objectToTurnOnAndOff = flash; o.effectDuration = 0.2f; });
			return g;
		});
		Build.Prefab("effects/InsideRain", () => { var g = Build.Obj("InsideRain"); g.Add<AmbientAudio>(a => a.drip = true); return g; });
		Build.Prefab("effects/Falling_Sand_Effect_Parent", () =>
		{
			var g = Build.Obj("Falling_Sand_Effect_Parent");
			g.Child("Falling_Sand_Effect").Add<ParticleSystem>().gameObject.Add<WaitAndEmit>(w => w.waitTime = 1f);
			return g;
		});

		// drops (Barrel.cs loads "Drops/...", the bosses "drops/Key": the stand-in's paths ignore case, as Unity's)
		foreach (var o in new[] { ("SPOrb", true, false), ("MPOrb", false, false), ("SPOrbMega", true, true), ("MPOrbMega", false, true) })
			Build.Prefab("Drops/" + o.Item1, () => Orb(o.Item1, o.Item2, o.Item3));
		Build.Prefab("Drops/ShielderPickup", () =>
		{
			var root = Build.Obj("ShielderPickup", null, "PickUp");
			var s = root.Child("Shielder").At(0, 0.5f, 0);
			s.Add<MeshRenderer>();
			s.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.5f; });
			s.Add<ShielderPickup>(p => p.effect = s.Child("Effect"));
			return root;
		});
		Build.Prefab("drops/Key", () => { var k = Build.Obj("Key", null, "Key"); k.Child("KeyModel").Add<MeshRenderer>(); return k; });

		// containers and the shrine (the player clicks their root collider on layer 10)
		Build.Prefab("containers/BarrelA", () => Container("BarrelA", "Barrel_Model", true));
		Build.Prefab("containers/BarrelB", () => Container("BarrelB", "Barrel_Model", false));
		Build.Prefab("containers/Box", () => Container("Box", "Box_001_Animated", true));
		Build.Prefab("containers/Chest", () => Container("Chest", "Chest_Model", true));
		Build.Prefab("containers/Businessman", () => Container("Businessman", "Businessman_Model", true));
		Build.Prefab("containers/LoreItem", () =>
		{
			var g = Container("LoreItem", "Poster", true);
			g.Child("Book").Add<MeshRenderer>();
			return g;
		});
		Build.Prefab("effects/ShrineParent", () =>
		{
			var g = Container("ShrineParent", "ShrineStone", true);
			g.Add<Shrine>(s =>
			{
				s.myLight1 = g.Child("Light1"); s.myLight1.Add<Light>();
				s.myLight2 = g.Child("Light2"); s.myLight2.Add<Light>();
				s.shrineObject = g.GetComponent<Barrel>().thisBarrel;
				s.objectWithAnimator = s.shrineObject;
				s.shrineObject.Add<Animator>();
			});
			return g;
		});

		// weapons (WeaponSpawner, unparented): nothing picks them up; tagged PickUp, a level reset clears them
		foreach (string w in new[] { "Blowpipe", "Drum", "Hammer", "QuarterStaff", "Slingshot", "Sword" })
			Build.Prefab("pickUpsWeapon/WeaponPickUp_" + w, () => { var g = Build.Obj("WeaponPickUp_" + w, null, "PickUp"); g.Child(w).Add<MeshRenderer>(); return g; });

		// power-ups: the scripted child is named like the prefab (PowerUp compares its name)
		foreach (var p in new[] { ("powerUpsMagic", "PowerUp_SpellBook"), ("powerUpsMagic", "PowerUp_SpellScroll"),
			("powerUpsCombat", "PowerUp_Totem"), ("powerUpsCombat", "PowerUp_Talisman") })
			Build.Prefab(p.Item1 + "/" + p.Item2, () => PowerUp(p.Item2, p.Item1 == "powerUpsMagic"));

		// traps: a "TrapTrigger" that hurts and a "Detection" particle system that the DetectTraps passive shows
		foreach (var t in new[] { ("Trap1", 1.5f, 1.5f), ("trap1C", 1.5f, 1.5f), ("trap1Double", 3f, 1.5f), ("trap1DoubleC", 3f, 1.5f),
			("Trap_WallSpikes", 1f, 3f), ("Trap_WallSpikesB", 1f, 3f) })
			Build.Prefab("traps/" + t.Item1, () => Trap(t.Item1, t.Item2, t.Item3));

		// walls and door gaps of each level's set
		foreach (string set in new[] { "xWall_{0}10", "xWoodsWall_{0}", "xMinesWall_{0}", "xSnowWall_{0}" })
			foreach (string kind in new[] { "Single", "Plus", "Corner", "T" })
			{
				string name = string.Format(set, kind);
				Build.Prefab("walls/" + name, () =>
				{
					var w = Build.Obj(name, null, "Wall");
					w.Box(kind == "Single" ? 10f : 1f, 3f, 1f).center = new Vector3(0, 1.5f, 0);
					return w;
				});
			}
		foreach (string gap in new[] { "xDoor10", "Empty" }) Build.Prefab("walls/" + gap, () => Build.Obj(gap, null, "DoorCol"));

		// the rooms of every level folder
		foreach (Level l in levels)
		{
			Level level = l;
			Build.Prefab("startrooms/x" + level.Name + "RoomBareStart", () => Room("x" + level.Name + "RoomBareStart", r =>
			{
				r.Spot("PlayerSpawn", 0, 0, "PlayerSpawn");
				Barrels(r, 3, 3);
				Weather(r, level.Weather);
			}));
			Build.Prefab("bossrooms/x" + level.Name + "RoomBareBoss", () => Room("x" + level.Name + "RoomBareBoss", r =>
			{
				// the boss room sits on the +x side of the last room: the way in is at -x
				DoorAt(r, "BossRoomDoor", -4.5f, 0);
				var lockZone = r.Spot("LockTrigger", -2.5f, 0);
				Zone(lockZone, 1f, 2f, 8f);
				lockZone.Add<LockTrigger>(t => t.thisRoomHasBars = level.Bars);
				level.Boss(r);
				var stairs = r.Spot("Stairs", 4f, 3.5f);
				Zone(stairs, 1.5f, 2f, 1.5f);
				stairs.Add<Stairs>();
			}, false));
			for (int i = 0; i < RoomsPerLevel; i++)
			{
				int n = i;
				Build.Prefab(level.Rooms + "/x" + level.Name + "Room" + (n + 1), () => Room("x" + level.Name + "Room" + (n + 1), r => FillRoom(r, level, n)));
			}
			for (int i = 0; i < SideroomsPerLevel; i++)
			{
				int n = i;
				Build.Prefab(level.Normal + "/x" + level.Name + "Sideroom" + (n + 1), () => Room("x" + level.Name + "Sideroom" + (n + 1), r => FillSideroom(r, n), false));
			}
			if (level.Combat != null)
				Build.Prefab(level.Combat + "/x" + level.Name + "CombatRoom", () => Room("x" + level.Name + "CombatRoom", r => r.Spot("CombatSpawner", 0, 0).Add<CombatSpawner>(), false));
			if (level.Magic != null)
				Build.Prefab(level.Magic + "/x" + level.Name + "MagicRoom", () => Room("x" + level.Name + "MagicRoom", r => r.Spot("MagicSpawner", 0, 0).Add<MagicSpawner>(), false));
			Build.Prefab(level.Deal + "/x" + level.Name + "DealRoom", () => Room("x" + level.Name + "DealRoom", r => Barrels(r, 0, 0, "spawnBusinessman"), false));
		}
	}

	/// <summary>Generator.tutorialRoom: the dream's corridor, walked along +x from the cell (instantiated at xManager).</summary>
	public static GameObject TutorialRoom()
	{
		bool loading = World.Loading;
		World.Loading = true;
		var room = Room("TutorialRoom", r =>
		{
			r.Spot("PlayerSpawn", 0, 0, "PlayerSpawn");
			r.Spot("DungeonCellBars", 1.5f, 0).Add<Animation>().gameObject.Add<DungeonCellBars>();
			Narration(r, 1, 3f);                       // "clear a path": containers ahead
			Barrels(r, 4.5f, -1.5f); Barrels(r, 4.5f, 1.5f);
			Narration(r, 2, 6f);                       // "traps up ahead: roll"
			TrapAt(r, 7.5f, 2.5f, "spawnTrap1");
			Narration(r, 3, 9f);                       // "step lightly: sneak"
			TrapAt(r, 10.5f, -2.5f, "spawnTrap1Double");
			r.Spot("MagicSpawner", 12f, 0).Add<MagicSpawner>(); // gives Ancient Armor in the tutorial
			Narration(r, 4, 13.5f);                    // "cast your first spell": lowers the bars
			var lockZone = r.Spot("LockTrigger", 15f, 0);
			Zone(lockZone, 1f, 2f, 8f);
			lockZone.Add<LockTrigger>(t => t.thisRoomHasBars = true);
			Narration(r, 5, 16.5f);                    // before the guard
			Enemies(r, 19f, 0, "spawnsStumpers");
			var gate = r.Spot("LevelGate", 21f, 0, "LevelGate");
			gate.Box(1f, 2f, 4f).center = new Vector3(0, 1, 0);
			gate.Add<LevelGate>();
			DoorAt(r, "Door", 22.5f, 0);
			var stairs = r.Spot("Stairs", 24f, 0);
			Zone(stairs, 1.5f, 2f, 1.5f);
			stairs.Add<Stairs>();
		}, false);
		World.Loading = loading;
		return Build.Asset(room);
	}

	// ---------------------------------------------------------------------------------------------------------
	// rooms

	static GameObject Room(string name, Action<GameObject> fill, bool doors = true)
	{
		var room = Build.Obj(name, null, "Room");
		fill(room);
		if (doors) { DoorAt(room, "Door", -4.5f, 0); DoorAt(room, "Door", 4.5f, 0); }
		return room;
	}

	/// <summary>A normal room: enemies patrolling between their waypoints, containers, traps, weather; the
	/// dungeon's fourth room holds a secret room and a plate puzzle.</summary>
	static void FillRoom(GameObject r, Level level, int i)
	{
		string[] e = level.Enemies;
		Enemies(r, -2, -2, e[i % e.Length]);
		Weather(r, level.Weather);
		switch (i)
		{
			case 0: Barrels(r, 2.5f, 2.5f); Barrels(r, 3, -3); Chest(r, -3, 3); break;
			case 1: Enemies(r, 2, 2, e[(i + 1) % e.Length]); TrapAt(r, 3, -3, "spawnTrap1"); Barrels(r, -3, 3.5f); break;
			case 2: TrapAt(r, 2, 2, "spawnTrap1Double"); TrapAt(r, 3.5f, -3, "spawnTrapSpikes"); Chest(r, -3, 3); Barrels(r, 3.5f, 3.5f); break;
			default:
				Barrels(r, 3, -3);
				if (level.Name == "Dungeon") { Secret(r, -3.5f, 3.5f, "A"); Puzzle(r); }
				else { Chest(r, -3, 3); TrapAt(r, 2, 2, "spawnTrap1C"); }
				break;
		}
	}

	static void FillSideroom(GameObject r, int i)
	{
		switch (i % 4)
		{
			case 0: Barrels(r, -1.5f, 0); Barrels(r, 1.5f, 0); Chest(r, 0, 1.5f); break;
			case 1: Barrels(r, 0, 0, "spawnShrine"); break;
			case 2: Barrels(r, -1.5f, -1); Barrels(r, 0, 1); Barrels(r, 1.5f, -1); break;
			default:
				Barrels(r, -1, 0, "spawnLoreItem", "loreBook");
				Barrels(r, 1.5f, 0);
				r.Spot("WeaponSpawner", 0, 1.5f).Add<WeaponSpawner>();
				break;
		}
	}

	static GameObject Spot(this GameObject room, string name, float x, float z, string tag = null) { return Build.Obj(name, room, tag).At(x, 0, z); }

	/// <summary>A trigger box standing on the floor.</summary>
	static BoxCollider Zone(GameObject g, float x, float y, float z)
	{
		return g.Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(x, y, z); b.center = new Vector3(0, y / 2, 0); });
	}

	/// <summary>Sets bool flags on a component by their field names (the spawners' inspector ticks).</summary>
	static T Flag<T>(T c, params string[] fields) where T : Component
	{
		foreach (string f in fields.Where(f => f != null))
		{
			FieldInfo fi = c.GetType().GetField(f);
			if (fi == null) throw new ArgumentException(c.GetType().Name + " has no field " + f);
			fi.SetValue(c, true);
		}
		return c;
	}

	/// <summary>An EnemySpawner between its two MyWaypoint markers (inside the dropped WaypointFinder sphere).</summary>
	static void Enemies(GameObject r, float x, float z, string flag)
	{
		Flag(r.Spot("EnemySpawner", x, z).Add<EnemySpawner>(), flag);
		foreach (float dx in new[] { -2f, 2f }) r.Spot("MyWaypoint", x + dx, z, "MyWaypoint").Box(0.5f, 2f, 0.5f);
	}

	static BarrelSpawner Barrels(GameObject r, float x, float z, params string[] flags) { return Flag(r.Spot("BarrelSpawner", x, z).Add<BarrelSpawner>(), flags); }
	static void Chest(GameObject r, float x, float z) { r.Spot("ChestSpawner", x, z).Add<ChestSpawner>(); }
	static void TrapAt(GameObject r, float x, float z, string flag) { Flag(r.Spot("TrapSpawner", x, z).Add<TrapSpawner>(), flag); }
	static void Weather(GameObject r, string flag) { if (flag != null) Flag(r.Spot("EffectSpawner", 0, 0).Add<EffectSpawner>(), flag); }
	static void BossAt(GameObject r, float x, float z, string flag) { Flag(r.Spot("BossSpawner", x, z).Add<BossSpawner>(), flag); }

	/// <summary>Named markers on a circle round the room's centre (DropBombLoc1-8, DrillerWaypoint1-12).</summary>
	static void Ring(GameObject r, string name, int count, float radius)
	{
		for (int i = 1; i <= count; i++)
		{
			float a = (float)(2 * Math.PI * i / count);
			r.Spot(name + i, radius * (float)Math.Sin(a), radius * (float)Math.Cos(a));
		}
	}

	static void DoorAt(GameObject r, string name, float x, float z)
	{
		var d = r.Spot(name, x, z, "Door");
		Zone(d, 1f, 2f, 3f);
		d.Add<Animator>();
		d.Add<Door>();
	}

	static void Narration(GameObject r, int line, float x)
	{
		var t = r.Spot("NarrationTrigger" + line, x, 0);
		Zone(t, 1f, 2f, 8f);
		t.Add<NarrationTrigger>(n => { n.tutorialTrigger = true; n.lineNumber = line; });
	}

	/// <summary>A wall that hides a small room with a chest until the player touches it.</summary>
	static void Secret(GameObject r, float x, float z, string letter)
	{
		var hidden = r.Spot("SecretRoom", x, z);
		Chest(hidden, 0, 0);
		var wall = r.Spot("SecretWall", x + 1, z);
		wall.Add<MeshRenderer>();
		Zone(wall, 1f, 2f, 1f);
		var detection = wall.Child("SecretDetection", "SDetection");
		detection.Add<ParticleSystem>();
		wall.Add<SecretRoom>(s => { s.actualRoom = hidden; s.revealEffect = wall.Child("RevealEffect"); s.secretHint = wall.Child("SecretHint"); s.secretLetter = letter; });
	}

	/// <summary>Two plates and two cubes beside them; P puts the cubes back.</summary>
	static void Puzzle(GameObject r)
	{
		var plates = new[] { 0f, 2f }.Select(x => r.Spot("PuzzlePlate", x, 3.5f)).ToArray();
		var cubes = new[] { 0f, 2f }.Select(x => r.Spot("PushableCube", x, 2f, "PuzzleCube")).ToArray();
		foreach (GameObject p in plates)
		{
			p.Add<MeshRenderer>();
			Zone(p, 1f, 0.4f, 1f);
			p.Add<PuzzlePlate>(s => { s.platesInRoom = plates; s.plateNumber = plates.Length; });
		}
		foreach (GameObject c in cubes) { c.Add<MeshRenderer>(); c.Box(0.8f, 0.8f, 0.8f).center = new Vector3(0, 0.4f, 0); c.Add<Rigidbody>(); c.Add<PushableCube>(); }
		r.Spot("PuzzleReset", 1f, 3f).Add<ResetPuzzle>(p => p.cubesInRoom = cubes);
	}

	// ---------------------------------------------------------------------------------------------------------
	// characters

	/// <summary>The ring over a character: a canvas with the HP ring image, VitalCircle and Rotate.</summary>
	static GameObject VitalRing(GameObject who, out Image ring)
	{
		var c = who.Child("Circle", "VitalCircle").At(0, 0.1f, 0);
		c.Add<Canvas>();
		c.Add<Rotate>();
		Image image = Build.UI<Image>(c, "Ring");
		c.Add<VitalCircle>(v => { v.thisCharacter = who; v.circle = image; });
		ring = image;
		return c;
	}

	/// <summary>VitalManager and the pip bar canvas (VitalUI) over it.</summary>
	static VitalManager Vitals(GameObject who, int hp, GameObject model, Image ring)
	{
		var canvas = who.Child("VitalCanvas");
		canvas.AddComponent<RectTransform>();
		canvas.Add<VitalUI>(u => { u.thisCharacter = who; u.circle = ring; u.HP = pips[0]; u.HPEmpty = pips[1]; u.MP = pips[2]; u.MPEmpty = pips[3]; });
		return who.Add<VitalManager>(v => { v.maxHP = v.curHP = hp; v.model = model; v.vitalCanvas = canvas; });
	}

	static GameObject Enemy(string path, string name, int hp, float speed)
	{
		bool ghost = name.StartsWith("Ghost");
		var root = Build.Obj(path + "(Parent)", null, "EnemyParent");
		var e = root.Child(name, "Enemy", Build.EnemyLayer);
		var body = e.Box(1f, 2f, 1f);            // the click target; a ghost touches the player with it
		body.center = new Vector3(0, 1, 0);
		body.isTrigger = ghost;
		if (name != "Ghost") e.Add<CharacterController>(c => c.center = new Vector3(0, 1, 0));
		e.Add<Animator>();
		e.Add<AIPath>(p => { p.speed = speed; p.moveSpeed = speed; });
		var model = e.Child("Model");
		model.Add<MeshRenderer>();
		model.Add<Animator>();
		Image ring;
		var circle = VitalRing(e, out ring);
		Vitals(e, hp, model, ring);
		var sleep = e.Child("SleepEffect");
		sleep.SetActive(false);
		var cone = e.Child("AttackCone").At(0, 0, 0.5f); // reaches a little behind too: the stand-in turns no one while attacking
		Zone(cone, 2f, 2f, 2.5f);
		cone.Add<AudioSource>();
		cone.Add<SwordAudio>(a => a.swordSwingSounds = new[] { Resources.Load<AudioClip>("sounds/Staffswing1_SOUND") });
		if (!ghost) cone.Add<EnemyMelee>(m => { m.thisEnemy = e; m.damage = 1; }); // ghosts hurt by touch (Ghost.cs), not with a swing
		var sight = e.Child("VisionCone").At(0, 0, 3f);
		Zone(sight, 3f, 2f, 4f);
		sight.Add<EnemyVisionCone>(v => v.thisEnemy = e);
		e.Add<EnemyAnimations>();
		e.Add<EnemyAudio>();
		e.Add<EnemyMain>(m =>
		{
			m.circle = circle; m.uiCircle = ring; m.sleepEffect = sleep; m.waypointFinderSphere = waypointFinder; m.attackCone = cone;
			m.baseNoticeRange = 4f; m.attackRange = 1.5f; m.wakeUpTime = 10f;
			m.patrolling = name != "Stumper"; // a stumper stands guard (EnemyMain starts and wakes only the others patrolling)
		});
		if (ghost)
		{
			e.Add<AudioSource>();
			e.Add<Ghost>(g => { g.model = model; g.circle = circle; g.uiCircle = ring; g.moveSpeed = speed; g.chargeSpeed = 8f; g.turnSpeed = 5f; g.attackRange = 6f; });
		}
		return root;
	}

	/// <summary>A boss: root "X(Parent)" and child tagged Boss on layer 11 with its script, ring, vitals (16 HP), model,
	/// shield, stun effect and lights; `more` adds what only that boss has.</summary>
	static GameObject Boss<T>(string root, string name, string modelField, Action<GameObject, T> more) where T : MonoBehaviour
	{
		var r = Build.Obj(root + "(Parent)", null, "EnemyParent");
		var b = r.Child(name, "Boss", Build.BossLayer);
		if (typeof(T) == typeof(BossGasser)) b.Add<CapsuleCollider>(c => { c.center = new Vector3(0, 1, 0); c.radius = 0.75f; });
		else b.Box(1.5f, 2f, 1.5f).center = new Vector3(0, 1, 0);
		b.Add<CharacterController>(c => c.center = new Vector3(0, 1, 0));
		b.Add<Animator>();
		var model = b.Child("Model");
		model.Add<MeshRenderer>();
		Image ring;
		var circle = VitalRing(b, out ring);
		Vitals(b, 16, model, ring);
		T s = b.Add<T>();
		var values = new Dictionary<string, object>
		{
			{ "circle", circle }, { "uiCircle", ring }, { modelField, model }, { "shield", b.Child("Shield") }, { "stunEffect", b.Child("StunEffect") },
			{ "noticeRange", 7f }, { "turnSpeed", 3f }, { "moveSpeed", 2f }, { "wakeUpTime", 5f },
		};
		foreach (var v in values) typeof(T).GetField(v.Key).SetValue(s, v.Value);
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Light))) f.SetValue(s, b.Child(f.Name).Add<Light>());
		more(b, s);
		return r;
	}

	/// <summary>Where a boss's bombs come out: ahead of it (clear of its own colliders), turned by `angle`.</summary>
	static Transform Shooter(GameObject boss, float angle)
	{
		float a = (float)(angle * Math.PI / 180);
		var s = boss.Child("Shooter" + (int)angle).At(2f * (float)Math.Sin(a), 1f, 2f * (float)Math.Cos(a));
		s.transform.localRotation = Quaternion.Euler(0, angle, 0);
		return s.transform;
	}

	/// <summary>The final boss's eye: chases the player and leaves hurting EyeEffect1s behind.</summary>
	static GameObject Eye()
	{
		var root = Build.Obj("Guardian_Final_Eye(Parent)", null, "EnemyParent");
		var eye = root.Child("Guardian_Final_Eye");
		var model = eye.Child("Model");
		model.Add<MeshRenderer>();
		model.Add<Animator>();
		var rotator = eye.Child("Rotator");
		rotator.Add<Rotate>();
		var rotating = rotator.Child("Rotating").At(0, 0, 1f);
		rotating.Add<MoveTowards>(m => m.moveTowardsThisObject = eye);
		eye.Add<BossFinalEye>(b =>
		{
			b.moveSpeed = 3f; b.animatedObject = model; b.rotator = rotator; b.rotating = rotating;
			b.myLight = eye.Child("Light"); b.myLight.Add<Light>();
			b.snowdust = eye.Child("Snowdust"); b.eyeEffect = eye.Child("EyeEffect");
		});
		return root;
	}

	// ---------------------------------------------------------------------------------------------------------
	// hazards, drops, containers, pickups, traps

	/// <summary>A short-lived hit box on `g` (a trigger standing on the floor, switched off after `life` seconds).</summary>
	static T Hit<T>(GameObject g, float size, float life) where T : MonoBehaviour
	{
		Zone(g, size, 2f, size);
		g.Add<DisableCollider>(d => d.timeBeforeDisable = life);
		return g.Add<T>();
	}

	/// <summary>A boss or bomb effect whose "GuardianEffect" child hurts, `ahead` units in front, after `delay` seconds.</summary>
	static GameObject Hazard(string name, float size, float ahead, float delay)
	{
		var root = Build.Obj(name, null, "Trap");
		var hit = root.Child("GuardianEffect").At(0, 0, ahead);
		Hit<DmgTrigger>(hit, size, 0.5f);
		if (delay > 0)
		{
			hit.SetActive(false);
			root.Add<WaitAndEnable>(w => { w.objectToEnable = hit; w.waitTime = delay; });
		}
		return Spent(root, delay + 2f);
	}

	/// <summary>Spent effects go away after `seconds` (a Unity particle prefab would end itself): a still, collider-less
	/// Bullet is the game's own timer that destroys its parent. Tagged Trap, a level reset clears them too.</summary>
	static GameObject Spent(GameObject effect, float seconds)
	{
		effect.Child("Timer").Add<Bullet>(b => { b.normalSpeed = 0f; b.destroyTime = seconds; });
		return effect;
	}

	static GameObject Bomb(string name, bool gas)
	{
		var root = Build.Obj(name);
		var b = root.Child("GuardianEffect");
		b.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.3f; });
		b.Add<Bullet>(x => { x.normalSpeed = 6f; x.destroyTime = 3f; x.thisIsGasBomb = gas; x.thisIsFireBomb = !gas; x.damage = 1; });
		b.Add<DmgTrigger>();
		return root;
	}

	static GameObject Orb(string name, bool stamina, bool mega)
	{
		var root = Build.Obj(name, null, "PickUp");
		var o = root.Child("Orb", "Orb").At(0, 0.5f, 0);
		o.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.5f; });
		o.Add<AudioSource>();
		o.Add<ParticleSystem>();
		o.Add<Orb>(x => { x.thisIsStaminaOrb = stamina; x.thisIsMagicOrb = !stamina; x.thisIsMegaOrb = mega; });
		return root;
	}

	/// <summary>A container root (tag Container, layer 10, click collider, Animation, Barrel) with its model child;
	/// Businessman, LoreItem and ShrineParent take Barrel's "neutral" branch (circle image instead of drops).</summary>
	static GameObject Container(string name, string modelName, bool standing)
	{
		var g = Build.Obj(name, null, "Container", Build.ContainerLayer);
		g.Box(1f, 1.5f, 1f).center = new Vector3(0, 0.75f, 0);
		g.Add<Animation>();
		var model = g.Child(modelName);
		model.Add<MeshRenderer>();
		var selection = g.Child("SelectionCircle");
		selection.SetActive(false);
		var dust = g.Child("Dust");
		dust.SetActive(false);
		var lid = g.Child("LidCol");
		lid.Box(1f, 0.2f, 1f);
		lid.SetActive(false);
		g.Add<Barrel>(b =>
		{
			b.standing = standing; b.dropsShielder = true; b.dropsHealth = true; b.dropsMana = true;
			b.thisBarrel = model; b.selectionCircle = selection; b.dust = dust; b.lidCol = lid;
		});
		return g;
	}

	static GameObject PowerUp(string name, bool magic)
	{
		var root = Build.Obj(name, null, "PickUp");
		var p = root.Child(name).At(0, 0.5f, 0);
		p.Add<MeshRenderer>();
		p.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.6f; });
		p.Add<PowerUp>(x =>
		{
			x.thisIsMagicUpgrade = magic; x.thisIsCombatUpgrade = !magic; x.ring = p.Child("Ring"); x.myLight = p.Child("Light"); x.myLight.Add<Light>();
			x.bindText1 = x.bindText2 = x.bindText3 = x.bindText4 = x.bindText5 = x.bindText6 = unboundText;
		});
		return root;
	}

	static GameObject Trap(string name, float width, float depth)
	{
		var root = Build.Obj(name, null, "Trap");
		var hit = root.Child("TrapTrigger");
		Zone(hit, width, 1f, depth);
		hit.Add<DmgTrigger>();
		root.Child("Detection", "Detection").Add<ParticleSystem>();
		return root;
	}

	static string Last(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
}
