// Stand-in for the car controller and car camera plug-in (RCC): they hold the values the game
// sets and reads.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}
