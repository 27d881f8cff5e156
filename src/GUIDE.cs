/*
 * Draws a help screen on a 1280x800 virtual canvas that is scaled to the real screen: a fixed
 * how-to-play image, one hint texture chosen by index, and an extra combo image when index is 12.
 * Escape or the skip button loads the "Main" scene.
 */
using System;

[Serializable]
public class GUIDE : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture[] Hint_Tex;
	public UnityEngine.Texture HowToPlay;
	public UnityEngine.GUIStyle gui_;
	public UnityEngine.GUIStyle gui_Skip;
	public UnityEngine.Texture B_Skip;
	public UnityEngine.Texture combo_Tex;
	public UnityEngine.Animator Anim;
	/// <summary>
	/// Values 0 to 12 pick a Hint_Tex entry; above 12, no hint is drawn.
	/// </summary>
	public int index;
	private int Swidth;
	private int Sheight;

	public GUIDE()
	{
		// These are the virtual canvas size, used by AutoResize and by the skip button's position.
		Swidth = 1280;
		Sheight = 800;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
			UnityEngine.Application.LoadLevel("Main");
	}

	public virtual void OnGUI()
	{
		AutoResize(Swidth, Sheight);
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(20, 20, HowToPlay.width, HowToPlay.height), HowToPlay);
		// The button's right edge sits 30 units inside the canvas edge, so a 100-wide skip texture
		// lands at x=1150.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(Swidth - 30 - B_Skip.width, 60, B_Skip.width, B_Skip.height), string.Empty, gui_Skip))
			UnityEngine.Application.LoadLevel("Main");
		if (index <= 12)
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(20, 250, Hint_Tex[index].width, Hint_Tex[index].height), Hint_Tex[index]);
		if (index == 12)
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(295, 350, combo_Tex.width, combo_Tex.height), combo_Tex);
	}

	public static void AutoResize(int screenWidth, int screenHeight)
		{
			// For example, a 1920x1200 screen gives a ratio of 1.5 on both axes, so all the GUI
			// coordinates are stretched by that much.
			UnityEngine.Vector2 ratio = new UnityEngine.Vector2(UnityEngine.Screen.width / (float)screenWidth, UnityEngine.Screen.height / (float)screenHeight);
			UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(ratio.x, ratio.y, 1.0f));
		}
	public virtual void Main()
	{
	}
}
