/// <summary>
/// Draws the fire and reload buttons and the current weapon icon, scaled from a 1280x800 layout.
/// Start finds the PowerBar on the object tagged GameController. OnGUI hides every control while
/// its pause or game-over flag is set. WeaponChange picks the icon from guns by weapon name.
/// </summary>
[System.Serializable]
public class Player_UI : UnityEngine.MonoBehaviour
	{
		public UnityEngine.GUIStyle reload_;
		public UnityEngine.Texture switch_;
		public UnityEngine.GUIStyle fire_;
		public UnityEngine.Rect touchZone;
		public UnityEngine.Rect touchZone1;
		public UnityEngine.Rect touchZone2;
		public UnityEngine.GUIStyle Lab;
		public PowerBar powerBar;
		public float Swidth;
		public float Sheight;
		public UnityEngine.Vector2 ratio;
		public UnityEngine.Texture[] guns;
		public void Start ()
			{
			Swidth = 1280;
			Sheight= 800;
			powerBar = UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent("PowerBar") as PowerBar;
		}

		public void Update ()
			{
		}

		public void OnGUI ()
			{
			// On a 1920x1200 screen both ratios are 1.5.
			ratio.x = UnityEngine.Screen.width/Swidth;
			ratio.y = UnityEngine.Screen.height/Sheight;
			if(!powerBar.pause_bool&&!powerBar.game_Over)
				{
				
				// The fire button sits 20 pixels plus a scaled 244 from the right edge.
				touchZone = new UnityEngine.Rect(UnityEngine.Screen.width-244*ratio.x-20, UnityEngine.Screen.height-243*ratio.y, 230*ratio.x, 230*ratio.y);
				touchZone1= new UnityEngine.Rect(0, UnityEngine.Screen.height-(170*ratio.y+30)*2, 187*ratio.x, 170*ratio.y);
				touchZone2= new UnityEngine.Rect(0, UnityEngine.Screen.height-198*ratio.y-10, 220*ratio.x, 198*ratio.y);				
				
				UnityEngine.GUI.DrawTexture(touchZone2, switch_);
				UnityEngine.GUI.Button(touchZone, string.Empty, fire_);
				UnityEngine.GUI.Button(touchZone1, string.Empty, reload_);
				}			
			}

		public void WeaponChange (string obj)
			{
			// Any other name leaves the current icon unchanged.
			switch (obj)
				{
				case "Deagle":
				switch_ = guns[0];

				break;

				case "MP5KA4":
switch_ = guns[1];

				break;

				case "M87T":
switch_ = guns[2];

				break;
			}
		}
	}
