// Stand-in for the Edy's Vehicle Physics damage component: only its static repairing flag.
using UnityEngine;

namespace EVP
{
	public class VehicleDamage : MonoBehaviour
	{
		static bool repairing;

		public static bool m_repairing
		{
			get { return repairing; }
			set { repairing = value; Debug.Log("VehicleDamage repairing: " + value); }
		}
	}
}
