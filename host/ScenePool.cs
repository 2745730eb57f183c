// Scene, run part: RunManager with its touch grid and pool, the pool's prefabs and the player prefabs.
// The map's frame (MapAnchor) has its x = 0 at the screen's left edge, where RunManager's bounds put it: it lays
// columns up to 1350 ahead of the distance travelled (just past the right edge) and returns them 110 behind it
// (just past the left edge); its y = 0 is 120 below the centre, so the player (Gamepanel, at playerStartPos
// y 150) stands on the ground row 2.
// A cell is 90 x 90 with its pivot at the bottom-left (the scripts place effects at +45, +45), so every
// cell object's box is centred at (45, 45). TouchManager's ray starts 36 units inside the pressed cell, so
// a cube in that cell is hit; the touch cells themselves have no collider.
using System;
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public static partial class Scene
{
	static void BuildRun()
	{
		// The pool is built as a top-level object so that it wakes first; Load puts it under RunManager.
		Top("MapView", typeof(SpawnPool)).GetComponent<SpawnPool>().poolName = "SpawnPool";
		Pool = C<SpawnPool>("MapView");
		Make("MapAnchor", -640, -120);
		Make("MapAnchor/RunManager", typeof(RunManager)).transform.localPosition = new Vector3(0, 0, 1700);
		Make("MapAnchor/RunManager/EditorMapView");
		Make("MapAnchor/RunManager/Play", Spr);
		Make("MapAnchor/RunManager/TouchManager", typeof(TouchManager));
		for (int c = 0; c < 14; c++)
			for (int r = 0; r < 8; r++)
			{
				string group = "MapAnchor/RunManager/TouchManager/TouchGroup" + c.ToString("D2");
				if (r == 0) Make(group, 90 * c, 0);
				Make(group + "/Touch" + r, 0, 90 * r, Spr);
			}
	}

	static void SetRunFields()
	{
		RunManager run = C<RunManager>("MapAnchor/RunManager");
		run.jiasuEffect = Node("Gamepanel/jiasuEffect");
		run.mapInfor = C<UILabel>("Gamepanel/MapInfo");
		run.BaseCube = Node("Prefabs/BaseCube");
		TouchManager touch = C<TouchManager>("MapAnchor/RunManager/TouchManager");
		touch.myCamera = C<Camera>("Camera");
		touch.mapView = Node("MapView");
		C<Cube>("Prefabs/BaseCube").MapView = Node("MapView");
		Pool.prefabs.AddRange(Node("Prefabs").transform.Cast<Transform>().Where(t => !t.name.StartsWith("Player") && Array.IndexOf(NotPooled, t.name) < 0));
	}

	static readonly string[] NotPooled = { "Good", "Great", "Perfect", "Bouns", "Atlas" };

	static void BuildPrefabs()
	{
		// Map cells: RunManager sets the tag (BaseCube serves every block, item and the added cubes).
		foreach (string n in new[] { "BaseCube", "GuidedCube1", "GuidedCube2" })
		{
			GameObject cube = Make("Prefabs/" + n);
			cube.tag = n;
			Box(cube, 45, 45, 90, 90, false);
			Make("Prefabs/" + n + "/Sprite", 45, 45, Spr);
		}
		Make("Prefabs/BaseCube/ItemEffect", 45, 45, Fx);
		Make("Prefabs/BaseCube/StarEffect", 45, 45, Fx);
		Node("Prefabs/BaseCube").AddComponent<DOTweenAnimation>().animationType = DOTweenAnimationType.Scale; // the star's shake
		Cube cubeScript = Node("Prefabs/BaseCube").AddComponent<Cube>();
		foreach (string n in new[] { "GuidedCube1", "GuidedCube2" }) Node("Prefabs/" + n).AddComponent<Guided>();

		// Spikes rise from their cube; missiles fly in along their row.
		foreach (string n in new[] { "SpikeCube1", "SpikeCube2" })
		{
			Make("Prefabs/" + n).tag = n;
			GameObject spike = Make("Prefabs/" + n + "/Spike", 0, -90, typeof(UISprite), typeof(Animation)); // down, where SpikeReset parks it
			spike.GetComponent<UISprite>().height = 90;
			Box(spike, 45, 45, 90, 90, true);
			spike.AddComponent<Spike>();
		}
		Make("Prefabs/MissileCube").tag = "MissileCube";
		GameObject missile = Make("Prefabs/MissileCube/Missile", typeof(Rigidbody), typeof(Animation), typeof(UISprite));
		Box(missile, 45, 45, 90, 60, true);
		Make("Prefabs/MissileCube/Missile/SparkParticle", Fx);
		Make("Prefabs/MissileCube/Missile/SmokeParticle", Fx);
		missile.AddComponent<Missile>();

		Box(Make("Prefabs/RockFall", typeof(UISprite), typeof(Rigidbody)), 0, 45, 80, 80, true).gameObject.AddComponent<RockFall>();
		foreach (string n in new[] { "StarParticle", "MagnetParticle", "ShieldParticle", "GodParticle", "zhuang", "jiasu", "Explosion", "ExplosionLand", "dici", "MissileWarning" })
			Make("Prefabs/" + n, Fx);
		Make("Prefabs/CubeCreate");
		for (int i = 1; i <= 8; i++) Make("Prefabs/CubeCreate/CubeCreate" + i, Fx).SetActive(false);
		Make("Prefabs/AudioShotGame", typeof(AudioSource), typeof(AudioShot));
		C<AudioShot>("Prefabs/AudioShotGame").audioSource = C<AudioSource>("Prefabs/AudioShotGame");

		cubeScript.ItemEffect = Node("Prefabs/BaseCube/ItemEffect");
		cubeScript.StarEffect = Node("Prefabs/BaseCube/StarEffect");
		cubeScript.RockPrefab = Node("Prefabs/RockFall");

		// Not pooled: the combo pop-ups (Instantiate), the bonus pop-up, the player's atlas and the five roles.
		foreach (var (n, sound) in new[] { ("Good", "combofx"), ("Great", "combofx"), ("Perfect", "combofx") })
		{
			Make("Prefabs/" + n, Spr);
			Make("Prefabs/" + n + "/Smoke", typeof(ParticleSystem), typeof(DestroyEffect)).GetComponent<DestroyEffect>().time = 0.5f;
			Node("Prefabs/" + n).AddComponent<CombeEffect>().SoundName = sound;
		}
		Make("Prefabs/Bouns");
		Make("Prefabs/Bouns/TextLabel", Lbl);
		Make("Prefabs/Atlas", typeof(UIAtlas));
		for (int i = 0; i < 5; i++) PlayerPrefab("Prefabs/Player" + i);
	}

	// The runner: MianTrigger and the BottomFence check are on the root (tag Player); the triggers keep the
	// cube-name cache; the effects start hidden.
	static readonly string[] Effects = { "SpeedUp", "MagnetEffect", "ShieldEffect", "RebirthEffect", "MarionetteSpeed", "SpeedUpBurst", "ShieldBurst", "DieStar" };

	static void PlayerPrefab(string p)
	{
		GameObject root = Make(p, typeof(Rigidbody));
		root.tag = "Player";
		Box(root, 0, 80, 60, 160, true);
		Make(p + "/GreenBoy", typeof(SkeletonAnimation));
		foreach (var (n, t, x, y) in new[] { ("FrontTrigger", typeof(FrontTrigger), 20f, 0f), ("AboveTrigger", typeof(AboveTrigger), 20f, 135f),
			("AboveTrigger1", typeof(AboveTrigger1), 20f, 225f), ("BottomTrigger", typeof(BottomTrigger), 0f, -10f) })
		{
			Box(Make(p + "/" + n, x, y), 0, 0, 1, 5, true);
			Node(p + "/" + n).AddComponent(t);
		}
		Box(Make(p + "/Magnet"), 0, 80, 400, 400, true).gameObject.AddComponent<Magnet>().mainTrigger = root;
		foreach (string e in Effects) Make(p + "/" + e, Fx).SetActive(false);

		PlayerController pc = root.AddComponent<PlayerController>();
		root.AddComponent<AnimatorController>().PlayerAnimation = Node(p + "/GreenBoy");
		root.AddComponent<MianTrigger>();
		GameObject[] fx = Effects.Select(e => Node(p + "/" + e)).ToArray();
		(pc.speedUpEffect, pc.MagnetEffect, pc.ShliedEffect, pc.rebirthEffect, pc.MarionetteSpeed, pc.speedUpEffectBurst, pc.ShliedEffectBurst, pc.DieStarEffect)
			= (fx[0], fx[1], fx[2], fx[3], fx[4], fx[5], fx[6], fx[7]);
		pc.aboveTrigger = Node(p + "/AboveTrigger");
		pc.bottomTrigger = Node(p + "/BottomTrigger");
		pc.atlsa = C<UIAtlas>("Prefabs/Atlas");
	}
}
