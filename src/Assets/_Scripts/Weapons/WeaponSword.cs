using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sword on the boy's SwordCone trigger. It keeps track of the targets in the cone and hits
/// each of them once per swing.
/// </summary>
public class WeaponSword : MonoBehaviour {

	public bool enemyInRange;
	public bool canHit = true;
	public int damage = 1;

	//how long one swing takes: the sword hits once per swing
	public float hitCooldown = 0.7f;

	public GameObject player;
	public GameObject areaAttackEffect;

	//the enemies, containers, bosses and shrines in the cone
	public List<Collider> inCone = new List<Collider>();

	private PlayerAnimations playerAnimScript;
	private VitalManager playerVitalScript;
	private SpellManager spellScript;
	private PassiveManager passiveScript;
	private DealManager dealScript;
	private SwordAudio swordAudioScript;

	// Use this for initialization
	void Start () {
		// The player is the parent, so the cone must be a direct child of the boy.
		player = transform.parent.gameObject;

		playerAnimScript = player.GetComponent<PlayerAnimations>();
		playerVitalScript = player.GetComponent<VitalManager>();
		spellScript = player.GetComponent<SpellManager>();
		passiveScript = player.GetComponent<PassiveManager>();

		dealScript = GameObject.Find("DealCanvas").GetComponent<DealManager>();
		swordAudioScript = GetComponent<SwordAudio>();

		areaAttackEffect = (GameObject)Resources.Load("effects/AreaAttack", typeof(GameObject));
	}
	
	// Update is called once per frame
	void Update () {
		//forget what is gone, switched off, opened or fainted
		for(int i = inCone.Count - 1; i >= 0; i--)
		{
			if(!IsTarget(inCone[i]))
			{
				inCone.RemoveAt(i);
			}
		}

		enemyInRange = inCone.Count > 0;

		// The public damage shows the base value, without any bonus against a kind of enemy.
		damage = DamageAgainst(null);

		// canHit turns false in Swing and back after hitCooldown, so there is at most one swing
		// per 0.7 seconds.
		if(playerAnimScript.attacking && canHit && !playerAnimScript.fainted)
		{
			Swing();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(IsTarget(other) && !inCone.Contains(other))
		{
			inCone.Add(other);
			enemyInRange = true;
		}
	}

	/// <summary>
	/// Stay also adds something that was already inside when it became a target, such as an enemy
	/// that was fainted or waking when it entered.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(IsTarget(other) && !inCone.Contains(other))
		{
			inCone.Add(other);
			enemyInRange = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		inCone.Remove(other);
		enemyInRange = inCone.Count > 0;
	}

	//is this object in the cone?
	public bool InReach(GameObject obj)
	{
		foreach(Collider col in inCone)
		{
			if(IsTarget(col) && col.gameObject == obj)
			{
				return true;
			}
		}
		return false;
	}

	//the sword's damage against an enemy of that name (null: no enemy bonus)
	//stamina (curSP, the player's HP) normally; the magic (curMP) with the DmgFromMp deal; the missing stamina
	//(maxSP - curSP) with the DmgFromMissingSp deal; full stamina (maxSP) with a loaded Barbaric Blow;
	//doubled with the DoubleDmg deal; then +1 against knights (CastleGuard) with Swordsman (Guardsx2),
	//against rats (Rat) with Exterminator (Ratsx2), against ghosts (Ghost, Ghost2) with Vanquisher (Ghostsx2)
	public int DamageAgainst(string targetName)
	{
		// For example, curHP 3 of maxHP 5 with DmgFromMissingSp gives 2, DoubleDmg makes it 4, and
		// Exterminator against a Rat makes it 5. Later rules replace earlier ones, and a negative
		// value is raised to 0 before doubling.
		int dmg = playerVitalScript.curHP;

		if(dealScript.hasDmgFromMp)
		{
			dmg = playerVitalScript.curMP;
		}
		if(dealScript.hasDmgFromMissingSp)
		{
			dmg = playerVitalScript.maxHP - playerVitalScript.curHP;
		}
		if(spellScript.bbLoaded)
		{
			dmg = playerVitalScript.maxHP;
		}
		if(dmg < 0)
		{
			dmg = 0;
		}
		if(dealScript.hasDoubleDmg)
		{
			dmg = dmg * 2;
		}

		if(targetName != null)
		{
			if(passiveScript.hasGuardsx2 && targetName.StartsWith("CastleGuard"))
			{
				dmg += 1;
			}
			if(passiveScript.hasRatsx2 && targetName == "Rat")
			{
				dmg += 1;
			}
			if(passiveScript.hasGhostsx2 && (targetName == "Ghost" || targetName == "Ghost2"))
			{
				dmg += 1;
			}
		}

		return dmg;
	}

	//one swing: hits everything in the cone once
	private void Swing()
	{
		// canHit goes false first, so the next Update can't swing again before HitWait ends.
		canHit = false;
		StartCoroutine("HitWait");

		bool hurtSomeone = false;
		List<GameObject> hitObjects = new List<GameObject>();

		// The loop runs over a copy, so hits that change inCone don't break it.
		foreach(Collider col in inCone.ToArray())
		{
			// An object with several colliders in the cone is hit only once.
			if(!IsTarget(col) || hitObjects.Contains(col.gameObject))
			{
				continue;
			}

			GameObject obj = col.gameObject;
			hitObjects.Add(obj);

			if(obj.tag == "Enemy")
			{
				HitEnemy(obj);
				hurtSomeone = true;
			}
			else if(obj.tag == "Boss")
			{
				if(HitBoss(obj))
				{
					hurtSomeone = true;
				}
			}
			else if(obj.name == "Businessman(Clone)" || obj.name == "LoreItem")
			{
				//the dealer is talked to and the lore is read, not broken
				if(obj.name == "LoreItem")
				{
					// A LoreItem must also carry a Barrel, which holds the lore indexes.
					FindObjectOfType<LoreManager>().ShowLore(obj.GetComponent<Barrel>().loreTitleIndex, obj.GetComponent<Barrel>().loreIndex);
				}
				else
				{
					dealScript.ShowDeal();
				}
				if(player.GetComponent<PlayerPath>().attackTarget == obj)
				{
					player.GetComponent<PlayerPath>().ClearAttackTarget();
				}
			}
			else if(obj.GetComponent<Shrine>() != null)
			{
				obj.GetComponent<Shrine>().Shrining();
			}
			else if(obj.GetComponent<Barrel>() != null)
			{
				obj.GetComponent<Barrel>().OpenContainer();
			}
		}

		//a loaded Barbaric Blow is spent on the first hit
		if(hurtSomeone && spellScript.bbLoaded)
		{
			spellScript.bbLoaded = false;
			if(spellScript.BBEffect != null)
			{
				Destroy(spellScript.BBEffect);
			}
			swordAudioScript.StartCoroutine("BBHitAudio");
		}

		//the Area Attack passive: the effect hurts the enemies around (AreaAttack.cs)
		if(passiveScript.hasAreaAttack)
		{
			Instantiate(areaAttackEffect, player.transform.position, player.transform.rotation);
		}
	}

	private void HitEnemy(GameObject enemy)
	{
		VitalManager enemyVitalScript = enemy.GetComponent<VitalManager>();
		EnemyMain enemyScript = enemy.GetComponent<EnemyMain>();

		// A flashing enemy takes no damage, but it still flashes and plays its sounds.
		if(!enemyVitalScript.flashing)
		{
			enemyVitalScript.curHP -= DamageAgainst(enemy.name);
		}

		enemyVitalScript.StartCoroutine("Flash");

		if(enemy.GetComponent<EnemyAudio>() != null)
		{
			enemy.GetComponent<EnemyAudio>().StartCoroutine("HurtAudio");
		}

		if(enemy.name.StartsWith("CastleGuard"))
		{
			swordAudioScript.StartCoroutine("MetalHitAudio");
		}
		else if(enemy.name == "Rat" || enemy.name == "Ghost" || enemy.name == "Ghost2")
		{
			swordAudioScript.StartCoroutine("SoftHitAudio");
		}
		else
		{
			swordAudioScript.StartCoroutine("SwordHitAudio");
		}

		if(!enemyScript.fainted)
		{
			enemyScript.playerNoticed = true;
		}

		enemyScript.circle.GetComponent<VitalCircle>().UpdateVitalCircle();
	}

	//bosses lose 1 HP a hit, only while staggering (as AreaAttack.cs and SoulShock.cs hurt them)
	private bool HitBoss(GameObject boss)
	{
		// A hit on a boss that isn't staggering doesn't count as hurting it, so a loaded Barbaric
		// Blow stays loaded.
		if(!BossStaggering(boss))
		{
			return false;
		}

		VitalManager bossVitalScript = boss.GetComponent<VitalManager>();
		bossVitalScript.curHP = bossVitalScript.curHP - 1;

		BossScript(boss).StartCoroutine("Flash");
		swordAudioScript.StartCoroutine("BossHitAudio");

		BossCircle(boss).GetComponent<VitalCircle>().UpdateVitalCircle();

		return true;
	}

	IEnumerator HitWait()
	{
		yield return new WaitForSeconds(hitCooldown);
		canHit = true;
	}

	//something the sword can hit: an enemy, container, boss or shrine that is there and not down or used
	private bool IsTarget(Collider other)
	{
		if(other == null || !other.enabled || !other.gameObject.activeInHierarchy)
		{
			return false;
		}

		GameObject obj = other.gameObject;

		if(obj.tag == "Enemy")
		{
			EnemyMain enemyScript = obj.GetComponent<EnemyMain>();
			return enemyScript != null && obj.GetComponent<VitalManager>() != null && !enemyScript.fainted && !enemyScript.waking;
		}

		if(obj.tag == "Boss")
		{
			return IsBoss(obj) && obj.GetComponent<VitalManager>() != null && !BossFainted(obj);
		}

		if(obj.GetComponent<Shrine>() != null)
		{
			return !obj.GetComponent<Shrine>().shrineActivated;
		}

		if(obj.tag == "Container" && obj.GetComponent<Barrel>() != null)
		{
			string n = obj.name;
			// The dealer and lore items stay targets even when opened; the two End containers
			// never are.
			return n == "Businessman(Clone)" || n == "LoreItem" || (!obj.GetComponent<Barrel>().opened && n != "!EndMagic" && n != "!EndStamina");
		}

		return false;
	}

	//the five bosses' scripts
	public static MonoBehaviour BossScript(GameObject boss)
	{
		// The first boss script found wins, and the result is null when there is none.
		if(boss.GetComponent<BossSpinner>() != null)
		{
			return boss.GetComponent<BossSpinner>();
		}
		if(boss.GetComponent<BossBoomer>() != null)
		{
			return boss.GetComponent<BossBoomer>();
		}
		if(boss.GetComponent<BossGasser>() != null)
		{
			return boss.GetComponent<BossGasser>();
		}
		if(boss.GetComponent<BossDriller>() != null)
		{
			return boss.GetComponent<BossDriller>();
		}
		if(boss.GetComponent<BossFinalHat>() != null)
		{
			return boss.GetComponent<BossFinalHat>();
		}
		return null;
	}

	public static bool IsBoss(GameObject boss)
	{
		return BossScript(boss) != null;
	}

	//the five boss scripts share these fields: staggering, fainted, circle, mouseOver
	private static object BossField(GameObject boss, string field)
	{
		MonoBehaviour b = BossScript(boss);
		return b.GetType().GetField(field).GetValue(b);
	}

	public static bool BossStaggering(GameObject boss)
	{
		return IsBoss(boss) && (bool)BossField(boss, "staggering");
	}

	public static bool BossFainted(GameObject boss)
	{
		// Anything that isn't a boss counts as fainted, so it is never a live boss target.
		return !IsBoss(boss) || (bool)BossField(boss, "fainted");
	}

	private static GameObject BossCircle(GameObject boss)
	{
		return (GameObject)BossField(boss, "circle");
	}
}
