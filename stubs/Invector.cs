// Stand-in for the third-person character controller plug-in (Invector): the controller, its
// camera and the swimming action hold the values the game sets.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float currentHealth = 100f;
    }

    public class vThirdPersonCamera : MonoBehaviour
    {
    }
}

namespace Invector.CharacterController.Actions
{
    public class vSwimming : MonoBehaviour
    {
        public static bool isswimUp;
        public static bool isswimDown;
    }
}
