// Stand-in for the traffic cars' AI driver: it only knows whether it is paused.
using UnityEngine;

public class VehicleAI : MonoBehaviour
{
	public bool paused;

	public void pause()
	{
		paused = true;
		Debug.Log(name + " paused");
	}
}
