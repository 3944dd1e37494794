// Stand-in for the waypoint asset's SWS.splineMove, which is not here: it follows no path, and
// StartMove only marks the passenger as moving, so that the host can read it.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool moving { get; private set; }

		public void StartMove()
		{
			moving = true;
		}
	}
}
