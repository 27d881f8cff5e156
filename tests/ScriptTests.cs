/*
 * Checks the game scripts against the stub engine: each test builds a few objects, sets the
 * statics the scripts read, sends Start, Update or OnGUI by hand and asserts on GUI.drawn,
 * transforms, forces, material values or the loaded level. The scene, GUI.drawn and the input
 * lists are static and shared, so the constructor resets them before each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts from an empty scene.
public class ScriptTests
{
	/// <summary>
	/// xUnit builds a fresh instance per test, so this runs before each one and restores defaults
	/// that an earlier test may have changed, such as timeScale 0 or a 1920-wide screen.
	/// </summary>
	public ScriptTests()
	{
		GameObject.scene.Clear();
		GUI.drawn.Clear();
		Input.up.Clear();
		Application.loadedLevelName = null;
		Time.timeScale = 1;
		Screen.width = 1280;
		Screen.height = 800;
	}

	static Texture2D Art(int width, int height) { return new Texture2D { width = width, height = height }; }

	/// <summary>
	/// Only x and y are checked, to three decimal places; z is ignored.
	/// </summary>
	static void At(float x, float y, Vector3 p)
	{
		Assert.Equal(x, p.x, 3);
		Assert.Equal(y, p.y, 3);
	}

	static void At(float x, float y, Vector2 p) { At(x, y, new Vector3(p.x, p.y, 0)); }

	/// <summary>
	/// The matrix is expected to scale the 1280x800 layout by 1.5 and 1.35, so (20, 20) lands at
	/// (30, 27). A click at (1800, 100) maps back to (1200, about 74), inside the (1150, 60, 100,
	/// 50) rect, and loads Main. At x 100 it maps back to about 67 and misses.
	/// </summary>
	[Theory]
	[InlineData(12, 1800, "Main")]
	[InlineData(3, 100, null)]
	public void GuideScreenDrawsHintsAndSkips(int index, float clickX, string level)
	{
		Screen.width = 1920;
		Screen.height = 1080;
		GUIDE guide = new GameObject("Guide").AddComponent<GUIDE>();
		guide.HowToPlay = Art(400, 200);
		guide.B_Skip = Art(100, 50);
		guide.combo_Tex = Art(50, 50);
		guide.Hint_Tex = Enumerable.Range(0, 13).Select(i => (Texture)Art(300, 100)).ToArray();
		guide.index = index;
		GUI.click = new Vector3(clickX, 100, 0);
		guide.gameObject.SendMessage("OnGUI");
		Assert.Equal(level, Application.loadedLevelName);
		At(30, 27, GUI.drawn[0].matrix.MultiplyPoint(new Vector3(20, 20, 0)));
		Assert.Equal(new Rect(1150, 60, 100, 50), GUI.drawn[1].rect);
		Assert.Same(guide.Hint_Tex[index], GUI.drawn[2].what);
		Assert.Equal(new Rect(20, 250, 300, 100), GUI.drawn[2].rect);
		// A fourth draw, at (295, 350), is expected only for index 12, the last of the 13 hints.
		Assert.Equal(index == 12 ? 4 : 3, GUI.drawn.Count);
		if (index == 12)
			Assert.Equal(new Rect(295, 350, 50, 50), GUI.drawn[3].rect);

		// Update should load Main only once Escape is in Input.up, so the first call must leave
		// the level null.
		Application.loadedLevelName = null;
		guide.gameObject.SendMessage("Update");
		Assert.Null(Application.loadedLevelName);
		Input.up.Add(KeyCode.Escape);
		guide.gameObject.SendMessage("Update");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	/// <summary>
	/// For a 1920x1080 screen, AutoResize(1280, 800) scales x by 1.5 and y by 1.35. The Navigator
	/// version must give an equal matrix, and struct equality compares it field by field.
	/// </summary>
	[Fact]
	public void ScreenFitScalesTheDesignLayout()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		GUIDE.AutoResize(1280, 800);
		Matrix4x4 guide = GUI.matrix;
		At(1.5f, 1.35f, guide.MultiplyPoint(new Vector3(1, 1, 0)));
		GUI.matrix = Matrix4x4.identity;
		Navigator.AutoResize(1280, 800);
		Assert.Equal(guide, GUI.matrix);
	}

	/// <summary>
	/// The player faces yaw 90 at the origin; the enemies are 100 units along +x and 250 along +z.
	/// </summary>
	static Navigator Map()
	{
		GameObject player = new GameObject("Player", "Player");
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Navigator map = player.AddComponent<Navigator>();
		map.Scale = 2;
		map.PositionAlignment = Alignment.RightTop;
		map.EnemyTag = new[] { "Enemy" };
		map.Navtexture = new[] { Art(20, 20) };
		map.NavCompass = Art(32, 32);
		map.NavBG = Art(400, 400);
		new GameObject("Near", "Enemy").transform.position = new Vector3(100, 0, 0);
		new GameObject("Far", "Enemy").transform.position = new Vector3(0, 0, 250);
		return map;
	}

	/// <summary>
	/// The map background sits at x 1280 - 400 = 880, so its centre is (1080, 200). The enemy 100
	/// units away maps 50 px right of the centre, to (1130, 200), where the 10 px pin is centred.
	/// The enemy 250 away gets no pin.
	/// </summary>
	[Fact]
	public void MinimapPinsNearEnemies()
	{
		Navigator map = Map();
		map.gameObject.SendMessage("Update");
		map.gameObject.SendMessage("OnGUI");
		Assert.Equal(3, GUI.drawn.Count);
		Assert.Equal(new Rect(880, 0, 400, 400), GUI.drawn[0].rect);
		Assert.Equal(new Rect(1125, 195, 10, 10), GUI.drawn[1].rect);
		At(1130, 200, map.ConvertToNavPosition(new Vector3(100, 0, 0)));
		Assert.Equal(new Rect(1064, 184, 32, 32), GUI.drawn[2].rect);
	}

	/// <summary>
	/// Update is expected to raise a Scale below 1 to 1. LeftBot with offset (10, -5) places the
	/// map at x 10 and y 800 - 400 - 5 = 395.
	/// </summary>
	[Fact]
	public void MinimapRules()
	{
		Navigator map = Map();
		map.Scale = -3;
		map.PositionAlignment = Alignment.LeftBot;
		map.PositionOffset = new Vector2(10, -5);
		map.gameObject.SendMessage("Update");
		Assert.Equal(1, map.Scale);
		map.gameObject.SendMessage("OnGUI");
		Assert.Equal(new Rect(10, 395, 400, 400), GUI.drawn[0].rect);

		// Without MapRotation only the compass turns by the heading; with it all turn by minus it.
		// (1090, 200) lies 10 px right of the pivot (1080, 200).
		map.Scale = 2;
		map.PositionAlignment = Alignment.RightTop;
		map.PositionOffset = Vector2.zero;
		map.gameObject.SendMessage("Update");
		GUI.drawn.Clear();
		map.gameObject.SendMessage("OnGUI");
		Assert.Equal(Matrix4x4.identity, GUI.drawn[1].matrix);
		// The compass turns by +90, the player's yaw, so the point 10 px right of centre goes 10
		// px down.
		At(1080, 210, GUI.drawn[2].matrix.MultiplyPoint(new Vector3(1090, 200, 0)));
		GUI.drawn.Clear();
		map.MapRotation = true;
		map.gameObject.SendMessage("OnGUI");
		Assert.Equal(3, GUI.drawn.Count);
		foreach (Drawn d in GUI.drawn)
			At(1080, 190, d.matrix.MultiplyPoint(new Vector3(1090, 200, 0)));

		GUI.drawn.Clear();
		Time.timeScale = 0;
		map.gameObject.SendMessage("OnGUI");
		Assert.Empty(GUI.drawn);
	}

	/// <summary>
	/// The test below reads hud.powerBar, so Start is expected to find this tagged PowerBar, which
	/// has to exist before Start.
	/// </summary>
	static Player_UI Hud()
	{
		new GameObject("GameController", "GameController").AddComponent<PowerBar>();
		Player_UI hud = new GameObject("Player").AddComponent<Player_UI>();
		hud.guns = new Texture[] { Art(220, 198), Art(220, 198), Art(220, 198) };
		hud.gameObject.SendMessage("Start");
		return hud;
	}

	/// <summary>
	/// With either flag set GUI.drawn must stay empty; otherwise three draws are expected on a
	/// 1920x1600 screen.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void HudDrawsUnlessPausedOrOver(bool paused, bool over)
	{
		Screen.width = 1920;
		Screen.height = 1600;
		Player_UI hud = Hud();
		hud.powerBar.pause_bool = paused;
		hud.powerBar.game_Over = over;
		hud.gameObject.SendMessage("OnGUI");
		if (paused || over)
		{
			Assert.Empty(GUI.drawn);
			return;
		}
		Assert.Equal(new Rect(0, 1194, 330, 396), GUI.drawn[0].rect);
		Assert.Equal(new Rect(1534, 1114, 345, 460), GUI.drawn[1].rect);
		Assert.Equal(new Rect(0, 860, 280.5f, 340), GUI.drawn[2].rect);
	}

	[Fact]
	public void WeaponChangePicksKnownIcons()
	{
		Player_UI hud = Hud();
		hud.WeaponChange("MP5KA4");
		hud.gameObject.SendMessage("OnGUI");
		Assert.Same(hud.guns[1], GUI.drawn[0].what);
		// An unknown name such as Knife leaves switch_ on the last known icon.
		hud.WeaponChange("Knife");
		Assert.Same(hud.guns[1], hud.switch_);
	}

	[Fact]
	public void SpinnerTurnsADegreeAFrame()
	{
		GameObject spinner = new GameObject("Spinner");
		spinner.AddComponent<Rotate>();
		for (int i = 0; i < 3; i++)
			spinner.SendMessage("Update");
		Assert.Equal(3, spinner.transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// The scene holds only Gun, so no clone appears without Escape down. The clone then takes the
	/// gun's position and yaw, and its force is 3000 along the gun's forward, which is (1, 0, 0)
	/// for yaw 90.
	/// </summary>
	[Fact]
	public void BulletSpawnerFiresOnEscapeDown()
	{
		GameObject bullet = new GameObject("Bullet", "Untagged", false);
		bullet.AddComponent<Rigidbody>();
		GameObject point = new GameObject("Gun");
		point.transform.position = new Vector3(1, 2, 3);
		point.transform.eulerAngles = new Vector3(0, 90, 0);
		point.AddComponent<SpawnPoint>().obj = bullet;
		point.SendMessage("Update");
		Assert.Single(GameObject.scene);
		Input.down.Add(KeyCode.Escape);
		point.SendMessage("Update");
		GameObject clone = GameObject.scene[1];
		Assert.Equal(new Vector3(1, 2, 3), clone.transform.position);
		Assert.Equal(90, clone.transform.eulerAngles.y);
		At(3000, 0, clone.rigidbody.force);
	}

	/// <summary>
	/// In both rows the scale is one over the tile counts: 1/27 by 1, and 1/4 by 1/2.
	/// </summary>
	[Theory]
	[InlineData(27, 1, 3.5f, 8 / 27f, 0, 1 / 27f, 1)]
	[InlineData(4, 2, 0.65f, 0.5f, 0, 0.25f, 0.5f)]
	public void SpriteShowsTheTileForTheTime(int tilesX, int tilesY, float time, float offsetX, float offsetY, float scaleX, float scaleY)
	{
		GameObject sprite = new GameObject("Sprite");
		Material material = sprite.AddComponent<Renderer>().material;
		SpriteTexturesim animation = sprite.AddComponent<SpriteTexturesim>();
		animation.uvAnimationTileX = tilesX;
		animation.uvAnimationTileY = tilesY;
		Time.time = time;
		sprite.SendMessage("Update");
		At(offsetX, offsetY, material.GetTextureOffset("_MainTex"));
		At(scaleX, scaleY, material.GetTextureScale("_MainTex"));
	}

	/// <summary>
	/// Before Start the last scene object is P2 at (2, 0, 0), so Start is expected to add one at
	/// the spawner's own (7, 0, 7). With Delay 2 and deltaTime 1, clones then come every third
	/// Update, alternating B and A over points 0, 1 and 2.
	/// </summary>
	[Fact]
	public void ZombieSpawnerTakesTurnsUnderTheCap()
	{
		ZpmbieSpawnPoint spawner = new GameObject("Spawner").AddComponent<ZpmbieSpawnPoint>();
		spawner.transform.position = new Vector3(7, 0, 7);
		spawner.obj = new[] { new GameObject("A", "Enemy", false), new GameObject("B", "Enemy", false) };
		spawner.spawn_point = Enumerable.Range(0, 3).Select(i => new GameObject("P" + i)).ToArray();
		for (int i = 0; i < 3; i++)
			spawner.spawn_point[i].transform.position = new Vector3(i, 0, 0);
		spawner.Delay = 2;
		Time.deltaTime = 1;
		Random.seed = 0;
		spawner.gameObject.SendMessage("Start");
		Assert.Equal(new Vector3(7, 0, 7), GameObject.scene.Last().transform.position);
		string made = "";
		for (int frame = 1; frame <= 12; frame++)
		{
			int count = GameObject.scene.Count;
			spawner.gameObject.SendMessage("Update");
			if (GameObject.scene.Count > count)
				made += frame + ":" + GameObject.scene.Last().name[0] + GameObject.scene.Last().transform.position.x + " ";
		}
		Assert.Equal("3:B0 6:A1 9:B2 12:A0 ", made);

		// Z brings the scene to its cap, so five Updates are expected to spawn nothing. Once Z is
		// removed, the next Update resumes the turns with B at P1.
		GameObject sixth = new GameObject("Z", "Enemy");
		for (int frame = 0; frame < 5; frame++)
			spawner.gameObject.SendMessage("Update");
		Assert.Equal(6, GameObject.FindGameObjectsWithTag("Enemy").Length);
		GameObject.scene.Remove(sixth);
		spawner.gameObject.SendMessage("Update");
		Assert.Equal("B(Clone)", GameObject.scene.Last().name);
		At(1, 0, GameObject.scene.Last().transform.position);
	}
}
