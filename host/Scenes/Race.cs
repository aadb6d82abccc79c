/*
 * Registers the dash and swim sprites at start and builds the six heat scenes. For each event and
 * level, the [Assets] method stores backgrounds, player parts, three competitors, a hit mark and
 * that level's projectile under one Resources folder. Each heat scene gets a GameController with
 * before and after displays, a HUD, a pause menu, movable prefabs and per-heat tuning arrays. Its
 * audio is filled by reflection: every public AudioSource or AudioSource[] field gets silent
 * sources named after the field.
 */
using System.Reflection;
using UnityEngine;

// The dash and swim heats (one GameController per scene) and the sprites they load from
// Resources under "<event>/level<n>/".
public static class Race
{
	const int VARIATIONS = 3;
	const float RUNNER_X = -250;
	// The IProjectile that each heat fires, dash01-03 then swim01-03.
	static readonly string[,] SHOTS = { { "BulletProjectile", "SpearProjectile", "BulletBurstProjectile" }, { "BulletProjectile", "SpearProjectile", "TorpedoProjectile" } };

	[Assets]
	static void Assets()
	{
		foreach (string eventName in new[] { "dash", "swim" })
		{
			for (int level = 1; level <= 3; level++)
			{
				string dir = eventName + "/level" + level + "/";
				for (int i = 1; i <= 3; i++)
				{
					// Backgrounds 01 to 03 sit at z 10, 20 and 30, and each has a ParallaxLayer.
					Build.Asset(dir + "Background0" + i, Art("Background0" + i, 0, 0, i * 10).AddComponent<ParallaxLayer>().gameObject);
				}
				Build.Asset(dir + "AladeenBody", Sprite("AladeenBody", 0, "move", "shoot:3"));
				Build.Asset(dir + "AladeenHead", Sprite("AladeenHead", 40, "move"));
				Build.Asset(dir + "AladeenArm", Sprite("AladeenArm", 10, "move"));
				Weapon weapon = Sprite("AladeenArmShoot", 10).AddComponent<Weapon>();
				weapon.weaponCoords = new Vector2(60, 12);
				Build.Asset(dir + "AladeenArmShoot", weapon.gameObject);
				Build.Asset(dir + "Shot", Art("Shot"));
				for (int i = 1; i <= VARIATIONS; i++)
				{
					Build.Asset(dir + "Competitor0" + i, Sprite("Competitor0" + i, 0, "start:6", "move", "die01", "die02"));
				}
				Build.Asset(dir + "Hit", Sprite("Hit", 0, "hit"));
				// Row 0 is dash and row 1 swim, and the column is level - 1, so swim level 3 gets
				// TorpedoProjectile.
				Build.Asset(dir + "Projectile", Projectile(SHOTS[eventName == "dash" ? 0 : 1, level - 1]));
			}
		}
	}

	[Scene("dash01"), Scene("dash02"), Scene("dash03"), Scene("swim01"), Scene("swim02"), Scene("swim03")]
	static void Heat(string scene)
	{
		string eventName = scene.Substring(0, 4);
		// Names are four letters, a 0, then the heat digit, so "swim03" gives swim and heat 2.
		int heat = scene[5] - '1';

		Build.MainCamera();
		Build.LanguageRoots();
		GameObject before = Display("BeforeRoundDisplay", "HEAT 0" + (heat + 1));
		GameObject after = Display("AfterRoundDisplay", "HEAT 0" + (heat + 1) + " OVER");
		GameObject root = Build.Obj("GameController");
		Build.Add<Background>(root, "Background");
		Aladeen aladeen = Build.Add<Aladeen>(root, "Aladeen");
		aladeen.gameObject.AddComponent<WaypointMovement>();
		GameObject hud = Build.Add<HUD>(root, "HUD", 0, 0, -40).gameObject;
		Build.Text("ScoreText", hud, -300, 288);
		Build.Text("HeatText", hud, 0, 288);
		Build.Text("CounterText", hud, 300, 288);
		Build.Sprite<PackedSprite>("CounterBackground", hud, 300, 288, 1);

		GameController game = root.AddComponent<GameController>();
		game.eventName = eventName;
		game.heat = heat;
		game.BeforeRoundDisplay = before;
		game.AfterRoundDisplay = after;
		if (heat == 0)
		{
			game.persistentData = EventParts.PersistentData(4, 3, 3);
		}
		game.m_PauseMenu = EventParts.PauseMenu(game);
		// Only the race pause button gets an 80x80 collider and a width set here.
		Build.Box(game.m_PauseMenu.m_PauseButton, 80, 80);
		game.m_PauseMenu.m_PauseButton.GetComponent<UIButton>().width = 80;

		GameObject competitor = Build.Obj("Competitor");
		competitor.AddComponent<Competitor>();
		Build.Box(competitor, 80, 60);
		// The competitor gets its 80x60 box before becoming the prefab, so each copy carries the
		// same box.
		game.competitorReference = Mover(competitor);
		GameObject official = Art("Official");
		official.AddComponent<Official>().signText = Build.Text("Sign", official, 0, 60);
		game.officialReference = Mover(official);
		// Dash heats set the ribbon references and swim heats set the pool end; the other
		// references stay unset.
		if (eventName == "dash")
		{
			game.ribbonGuyReference = Mover(Sprite("RibbonGuy", 0, "walk:8"));
			game.ribbonReference = Mover(Sprite("Ribbon", 0, "walk:8", "break"));
		}
		else
		{
			game.poolEndReference = Mover(Art("PoolEnd"));
		}
		game.bonusTarget = BonusTarget();

		game.competitorVariations = VARIATIONS;
		game.totalLanes = 5;
		game.laneY = new float[] { 150, 90, 30, -30, -90, -150 };
		// Each array below holds one value per heat: dash02 (heat 1) gets 5 competitors and a
		// heatTimes entry of 25.
		game.competitorsNum = new[] { 4, 5, 7 };
		game.heatTimes = new float[] { 20, 25, 30 };
		game.aladeenLane = new[] { 2, 2, 2 };
		game.aladeenYOffset = new[] { 0, 0, 0 };
		game.aladeenStartPos = new[] { RUNNER_X, RUNNER_X, RUNNER_X };
		game.aladeenStartWaypoint = new[] { RUNNER_X, RUNNER_X, RUNNER_X };
		game.aladeenFinishingWaypoint = new float[] { -100, -100, -100 };
		game.competitorStartPos = new float[] { -200, -200, -200 };
		game.competitorTopLane = new[] { 0, 1, 2 };
		game.secondCompetitorTopLane = new[] { 1, 1, 1 };
		game.deathAnim = new[] { 1, 2, 1 };
		game.finalDeathAnim = new[] { 2, 1, 2 };
		game.maxRespawnTime = new float[] { 2, 1.5f, 1 };
		game.backgroundVelocity = new float[] { 10, 12, 14 };
		game.shootStart = new[] { false, true, false };
		game.competitorMinWaypoint = -100;
		game.competitorMaxWaypoint = 420;

		GameObject audio = Build.Obj("Audio", root);
		// GetFields with no flags returns public fields. Each AudioSource field gets a source
		// named after it, and each AudioSource[] field gets a one-source array, except
		// levelStartVO, which gets an empty one.
		foreach (FieldInfo field in typeof(GameController).GetFields())
		{
			if (field.FieldType == typeof(AudioSource))
			{
				field.SetValue(game, Build.Source(field.Name, audio));
			}
			else if (field.FieldType == typeof(AudioSource[]))
			{
				field.SetValue(game, field.Name == "levelStartVO" ? new AudioSource[0] : new[] { Build.Source(field.Name, audio) });
			}
		}
		game.weaponShotClip = Build.Clip("WeaponShot");
		// countdownSFX gets its source in the loop above, so this line must come after it; its
		// clip is replaced by one of length 3.
		game.countdownSFX.clip = new AudioClip("Countdown", 3);
	}

	// Active at load and added before the GameController: its Start hides it, the controller shows it.
	static GameObject Display(string name, string text)
	{
		GameObject go = Build.Obj(name, null, 0, 0, -30);
		go.AddComponent<RoundDisplay>().displayTime = 2;
		Build.Text("Text", go).Text = text;
		return go;
	}

	static GameObject BonusTarget()
	{
		GameObject go = Art("BonusTarget", 200, 500, -20);
		// Starts at (200, 500) with its renderer off; burst and burstText start inactive, and the
		// text has no parent.
		go.renderer.enabled = false;
		Target target = go.AddComponent<Target>();
		target.xPos = new float[] { 200, 300 };
		target.yPos = new float[] { 150 };
		target.burst = Art("Burst");
		target.burst.SetActive(false);
		target.burstText = Build.Text("BurstText", null).gameObject;
		target.burstText.SetActive(false);
		return go;
	}

	// A trigger box with a kinematic body: the bullet is scaled to 50x50 at the click and leaves its trail
	// and hit mark, the burst is a beam from the gun, the spear and torpedo are sprites that fly.
	static GameObject Projectile(string kind)
	{
		// Bullet kinds use a plain renderer object; spear and torpedo use a sprite whose
		// animations are fire, finish and explode.
		GameObject go = kind.StartsWith("Bullet") ? Art("Projectile") : Sprite("Projectile", 0, "fire", "finish", "explode");
		BoxCollider box = Build.Box(go, 1, 1, 1);
		box.isTrigger = true;
		// A kinematic body is not moved by physics, but its trigger box still reports contacts.
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<Projectile>().projectileType = kind;
		if (kind == "BulletProjectile")
		{
			go.renderer.enabled = false;
			BulletProjectile bullet = go.AddComponent<BulletProjectile>();
			bullet.bulletTrail = Art("BulletTrail");
			bullet.bulletTrail.renderer.enabled = false;
			bullet.bulletTrail.AddComponent<MeshFilter>();
			bullet.bulletTrail.AddComponent<BulletTrail>();
			// The trail and the hit mark become assets like the movers, not parts of the scene.
			Engine.MakeAsset(bullet.bulletTrail);
			bullet.bulletHit = Art("BulletHit");
			Engine.MakeAsset(bullet.bulletHit);
		}
		else if (kind == "BulletBurstProjectile")
		{
			go.AddComponent<MeshFilter>();
			go.AddComponent<BulletBurstProjectile>();
		}
		else if (kind == "SpearProjectile")
		{
			box.size = new Vector3(40, 20, 20);
			go.AddComponent<SpearProjectile>();
		}
		else
		{
			// Index 2 is explode, so the torpedo hides when its explosion ends.
			go.GetComponent<PackedSprite>().animations[2].onAnimEnd = UVAnimation.ANIM_END_ACTION.Hide;
			go.AddComponent<TorpedoProjectile>();
		}
		return go;
	}

	static GameObject Art(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Build.Obj(name, null, x, y, z);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static GameObject Sprite(string name, float y, params string[] anims)
	{
		return Build.Sprite<PackedSprite>(name, null, 0, y, 0, anims).gameObject;
	}

	// A prefab the controller copies and moves with a WaypointMovement.
	static GameObject Mover(GameObject go)
	{
		// Added before MakeAsset, so the asset already carries the component.
		go.AddComponent<WaypointMovement>();
		Engine.MakeAsset(go);
		return go;
	}
}
