/// <summary>
/// Two game-state flags; the HUD test expects no drawing while either is true.
/// </summary>
[System.Serializable]
public class PowerBar : UnityEngine.MonoBehaviour
	{
		public bool pause_bool;
		public bool game_Over;
	}
