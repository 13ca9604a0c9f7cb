// Stand-in for the screen fade: fading is rendering, so nothing is drawn.
using UnityEngine;

public static class CameraFade
{
	public static void StartAlphaFade(Color color, bool isFadeIn, float time, float delay)
	{
	}
}
