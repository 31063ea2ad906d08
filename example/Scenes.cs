using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene data that the engine would load: scene 1 is the level list, scene 2 the game.
/// Missing art is a blank placeholder.
/// </summary>
public static class Scenes
{
	static GameObject Make (string name, Vector3 position, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject (name) { tag = tag, layer = layer };
		go.transform.position = position;
		return go;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Solid (GameObject go, float size)
	{
		go.AddComponent<BoxCollider> ().size = new Vector3 (size, size, size);
		return go;
	}

	static Transform Cell (string name)
	{
		GameObject cell = Solid (Make (name, Vector3.zero), 1.8f);
		cell.AddComponent<Renderer> ();
		LevelMenuController menu = cell.AddComponent<LevelMenuController> ();
		menu.TextLevel = Child (cell, "TextLevel").AddComponent<TextMesh> ().transform;
		menu.TextMaxScore = Child (cell, "TextMaxScore").AddComponent<TextMesh> ().transform;
		return Host.Prefab (cell).transform;
	}

	public static void LevelList ()
	{
		Make ("Main Camera", new Vector3 (0, 0, -10), "MainCamera").AddComponent<Camera> ();
		ListLevel list = Make ("ListLevel", Vector3.zero).AddComponent<ListLevel> ();
		list.LevelMenuPrefab = Cell ("LevelMenu");
		list.LevelMenuLockPrefab = Cell ("LevelMenuLock");
		// ListLevel lays the cells out from below the screen's left corner; this brings its 3 rows
		// of 7 to the middle of the screen.
		list.MenuContainer = Make ("MenuContainer", new Vector3 (4.625f, 8.39f, 0f)).transform;
		MenuClick click = Make ("MenuClick", Vector3.zero).AddComponent<MenuClick> ();
		click.MenuHighlightMaterial = new Material { name = "MenuHighlight" };
		click.MenuOriginalMaterial = new Material { name = "MenuOriginal" };
	}

	// An effect: CFX_ShurikenThreadFix over a particle system.
	static Transform Effect ()
	{
		GameObject effect = Make ("Effect", Vector3.zero);
		Child (effect, "Particles").AddComponent<ParticleSystem> ();
		effect.AddComponent<CFX_ShurikenThreadFix> ();
		return Host.Prefab (effect).transform;
	}

	static Transform Item (Vector3 position)
	{
		GameObject item = Make ("Item", position, "item");
		item.SetActive (false);
		return item.transform;
	}

	static void Brick (Vector3 position, Transform effect, Transform item)
	{
		BrickController brick = Solid (Make ("Brick", position, "brick", 8), 1f).AddComponent<BrickController> ();
		brick.effectDead = effect;
		brick.model = Child (brick.gameObject, "Model").transform;
		brick.item = item;
	}

	static void Enemy (Vector3 position)
	{
		GameObject enemy = Make ("Enemy", position, "enemy", 10);
		enemy.AddComponent<Rigidbody> ();
		Solid (enemy, 0.8f).AddComponent<EnemyController> ().speed = 1f;
		Child (enemy, "Model").AddComponent<Animation> ();
	}

	/// <summary>
	/// The map runs from x -8 to 8 and z -5 to 5 on whole-unit cells at y 1: stones on the border
	/// and on the cells of even x and odd z inside it.
	/// </summary>
	public static void Game ()
	{
		GameObject camera = Make ("Main Camera", new Vector3 (0, 12, -9), "MainCamera");
		camera.AddComponent<Camera> ();
		camera.transform.rotation = Quaternion.AngleAxis (55, Vector3.right);

		for (int x = -8; x <= 8; x++)
			for (int z = -5; z <= 5; z++)
				if (x == -8 || x == 8 || z == -5 || z == 5 || (x % 2 == 0 && z % 2 != 0))
					Solid (Make ("Stone", new Vector3 (x, 1, z), "stone", 9), 1f);

		Transform effect = Effect ();
		Brick (new Vector3 (-6, 1, 4), effect, Item (new Vector3 (-6, 1, 4)));
		Brick (new Vector3 (-3, 1, 2), effect, null);
		Brick (new Vector3 (0, 1, 4), effect, null);
		Brick (new Vector3 (3, 1, 0), effect, Item (new Vector3 (3, 1, 0)));
		Brick (new Vector3 (5, 1, -2), effect, null);
		Brick (new Vector3 (-1, 1, -4), effect, null);

		GameManager manager = Make ("GameManager", Vector3.zero).AddComponent<GameManager> ();
		manager.keyItem = Make ("Key", new Vector3 (5, 1, -2), "key").transform;
		manager.lookUpPos = Vector3.zero;
		manager.bombTimeToDistroy = 3f;

		GameObject player = Make ("Player", new Vector3 (-7, 1, 4), "player", 11);
		player.AddComponent<Rigidbody> ();
		Solid (player, 0.8f).AddComponent<PlayerController> ();
		Enemy (new Vector3 (7, 1, -4));
		Enemy (new Vector3 (1, 1, 0));

		GameObject bomb = Solid (Make ("Bomb", Vector3.zero), 1f);
		bomb.AddComponent<AudioSource> ();
		BombController bombCtrl = bomb.AddComponent<BombController> ();
		bombCtrl.Model = Child (bomb, "Model").transform;
		bombCtrl.fireEffect = Child (bomb, "FireEffect").transform;
		bombCtrl.effect = effect;
		bombCtrl.audioClip = new AudioClip { name = "Explosion" };
		bombCtrl.FireBallEffect = new Transform[7];
		for (int i = 0; i < 7; i++)
			bombCtrl.FireBallEffect [i] = Host.Prefab (Make ("FireBall" + (i + 1), Vector3.zero)).transform;
		Host.Prefab (bomb);

		GameObject pause = Make ("PauseMenu", Vector3.zero);
		pause.AddComponent<PauseMenu> ().textResume = new Texture { name = "textResume" };
		pause.SetActive (false);

		InputController hud = Make ("HUD", Vector3.zero).AddComponent<InputController> ();
		hud.MainSkin = new GUISkin { customStyles = new GUIStyle[] { new GUIStyle { name = "ItemText" } } };
		hud.MainCamera = camera.transform;
		hud.Player = player.transform;
		hud.Bomb = bomb;
		hud.MenuControll = pause;
		foreach (FieldInfo f in typeof(InputController).GetFields ())
			if (f.FieldType == typeof(Texture))
				f.SetValue (hud, new Texture { name = f.Name });
		hud.maxBombNumber = hud.numberBomb = 1;
		hud.numberShoe = 1;
		hud.numberFire = 1;
		hud.numberHeart = 3;
	}
}
