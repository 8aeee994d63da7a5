using Invector.CharacterController;
using UnityEngine;


/// <summary>
/// Puts the victim in the treading-water animation as soon as it spawns.
/// </summary>
public class RescueHuman : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
		GetComponent<Animator> ().SetBool ("isTreadingWater", true);
    }

    // Update is called once per frame
    void Update()
    {

    }



}
