/*
 * Holds static fields that scripts use as shared game state, such as GameIsOver, set by GameMan
 * and read by GameCompleteScript, along with the progress and drift values. Statics keep their
 * values across scene loads, so scripts reset them themselves. Two helpers convert between Color32
 * and hex strings.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{	
	public static Color32 BasicColor;
	public static bool GameIsOver;
	public static Color32 color;
	public static bool GameFail;

	public static Transform Target;
	public static bool targetEmpty = true;
	public static bool reset;
	public static bool Repair;
    public static bool cam=false;
    public static bool pickedPassenger;
    public static bool Sound_On = true;
	public static float time;
	public static int TotalPassengers;
	public static float CircularProgress;
	public static bool InGarage;
    public static bool Hit_Target;
    public static bool TimeUp = false;
    public static bool HitPassenger = false;
    public static bool HealthOver = false;
    public static int DriftAmount;
    public static float SloMo_Time;
    public static float GameTime;
    public static bool Slo_Mo_Clicked;
    public static int FinalDriftAmount;
    public static float levelTime;
	public static bool Empty ;
	public static Transform NextCostumer;
	public static float steering;

	// Use this for initialization
	void Start () {
		GameIsOver = false;
	}
	public static string Color32ToHex(Color32 color)
	{
		// Alpha is dropped, so (255, 128, 0) becomes FF8000.
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		hexToColor(hex);
		return hex;
	}
	public static Color hexToColor(string hex)
	{
		hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF
		byte a = 255;//assume fully visible unless specified in hex
		// Fewer than six characters after stripping makes Substring throw, and non-hex digits make
		// byte.Parse throw.
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		//Only use alpha if the string has enough characters
		if(hex.Length == 8){
			// #FF800080 gives alpha 128; any length other than 8 keeps 255.
			a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r,g,b,a);
	}
}
