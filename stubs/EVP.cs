// Stand-in for the vehicle-physics package: the two scripts the level turns on and off, doing nothing else.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour { }

	public class VehicleAudio : MonoBehaviour { }
}
