// Plays Unity's part: builds a scene, runs frames and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;

class Program
{
	static Texture2D Art(string name, int width, int height) { return new Texture2D { name = name, width = width, height = height }; }

	/// <summary>
	/// Sends Start once to each scene object, then runs 40 frames of 0.1 s, each sending Update and
	/// then OnGUI to every object, and prints the last frame's draws, the loaded level, the clones,
	/// the sprite material and the spinner's yaw.
	/// </summary>
	static void Main()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		// The PowerBar object is made before Start is sent, as the tests' Hud helper also does
		// before Player_UI starts.
		new GameObject("GameController", "GameController").AddComponent<PowerBar>();
		Navigator map = new GameObject("Player").AddComponent<Navigator>();
		map.PositionAlignment = Alignment.RightTop;
		map.EnemyTag = new[] { "Enemy" };
		map.Navtexture = new[] { Art("pin", 20, 20) };
		map.NavCompass = Art("compass", 32, 32);
		map.NavBG = Art("map", 400, 400);
		Player_UI hud = map.gameObject.AddComponent<Player_UI>();
		hud.guns = new[] { "Deagle", "MP5KA4", "M87T" }.Select(n => (Texture)Art(n, 220, 198)).ToArray();
		hud.switch_ = hud.guns[0];
		hud.fire_ = new GUIStyle { name = "fire button" };
		hud.reload_ = new GUIStyle { name = "reload button" };
		GUIDE guide = new GameObject("Guide").AddComponent<GUIDE>();
		guide.HowToPlay = Art("how to play", 400, 200);
		guide.B_Skip = Art("skip", 100, 50);
		guide.gui_Skip = new GUIStyle { name = "skip button" };
		guide.combo_Tex = Art("combo", 50, 50);
		guide.Hint_Tex = Enumerable.Range(0, 13).Select(i => (Texture)Art("hint " + i, 300, 100)).ToArray();
		// At (30, 0, 40) this enemy is 50 units from the player at the origin; the far one is 500.
		new GameObject("Zombie near", "Enemy").transform.position = new Vector3(30, 0, 40);
		new GameObject("Zombie far", "Enemy").transform.position = new Vector3(0, 0, 500);
		Rotate spinner = new GameObject("Spinner").AddComponent<Rotate>();
		// With inScene false the bullet prefab stays out of GameObject.scene and gets no messages;
		// only clones made by Instantiate join the scene.
		GameObject bullet = new GameObject("Bullet", "Untagged", false);
		bullet.AddComponent<Rigidbody>();
		GameObject gun = new GameObject("Gun");
		gun.transform.eulerAngles = new Vector3(0, 90, 0);
		gun.AddComponent<SpawnPoint>().obj = bullet;
		GameObject sprite = new GameObject("Sprite");
		Material material = sprite.AddComponent<Renderer>().material;
		sprite.AddComponent<SpriteTexturesim>();
		ZpmbieSpawnPoint spawner = new GameObject("Spawner").AddComponent<ZpmbieSpawnPoint>();
		// Both enemy prefabs are out of the scene, so tag lookups count only their clones.
		spawner.obj = new[] { new GameObject("Walker", "Enemy", false), new GameObject("Runner", "Enemy", false) };
		spawner.spawn_point = Enumerable.Range(0, 3).Select(i => new GameObject("Spawn point " + i)).ToArray();
		for (int i = 0; i < 3; i++)
			spawner.spawn_point[i].transform.position = new Vector3(50 * i - 50, 0, -50);
		spawner.Delay = 1;

		// ToArray takes a snapshot because a script may Instantiate during a message, and adding
		// to the List during the foreach would throw.
		foreach (GameObject g in GameObject.scene.ToArray())
			g.SendMessage("Start");
		Time.deltaTime = 0.1f;
		for (int frame = 0; frame < 40; frame++)
		{
			// Time advances before Update, so the first frame already sees 0.1.
			Time.time += Time.deltaTime;
			// Escape goes down in frame 20 and up in frame 21; both lists are cleared after every
			// frame, so each event is seen by one Update and one OnGUI.
			if (frame == 20)
				Input.down.Add(KeyCode.Escape);
			if (frame == 21)
				Input.up.Add(KeyCode.Escape);
			if (frame == 30)
				hud.WeaponChange("MP5KA4");
			// Cleared at the start of each frame, so after the loop only the 40th frame's draws
			// remain to print.
			GUI.drawn.Clear();
			foreach (GameObject g in GameObject.scene.ToArray())
				g.SendMessage("Update");
			foreach (GameObject g in GameObject.scene.ToArray())
				g.SendMessage("OnGUI");
			Input.down.Clear();
			Input.up.Clear();
		}

		// Each entry holds a Texture or a GUIStyle; the rect's top-left corner goes through the
		// GUI.matrix in force when it was drawn to give its screen position.
		foreach (Drawn d in GUI.drawn)
			Console.WriteLine("GUI drew " + ((d.what as Texture)?.name ?? ((GUIStyle)d.what).name) + " at " + d.rect + ", on screen from " + d.matrix.MultiplyPoint(new Vector3(d.rect.x, d.rect.y, 0)));
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
		// Instantiate appends (Clone) to the name, which picks out the spawned objects.
		foreach (GameObject g in GameObject.scene.Where(g => g.name.EndsWith("(Clone)")))
			Console.WriteLine(g.name + " at " + g.transform.position + (g.rigidbody != null ? ", force " + g.rigidbody.force : ""));
		Console.WriteLine("Sprite offset " + material.GetTextureOffset("_MainTex") + ", scale " + material.GetTextureScale("_MainTex"));
		Console.WriteLine("Spinner at " + spinner.transform.eulerAngles.y + " degrees");
	}
}
