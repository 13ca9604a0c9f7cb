// Stand-in for the Simple Waypoint System's navMove: tracks whether the car is moving along its path.
using UnityEngine;

namespace SWS
{
	public class navMove : MonoBehaviour
	{
		public bool moveToPath = true;
		public bool moving = true;

		public void Stop()
		{
			moving = false;
			Debug.Log(name + " stopped");
		}

		public void StartMove()
		{
			moving = moveToPath;
			Debug.Log(name + (moving ? " moves on along its path" : " has no path to move on"));
		}
	}
}
