using Invector.CharacterController.Actions;
using UnityEngine;

public class SwimmingUpDown : MonoBehaviour {

    public SwimmingUpDown() { }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Sets a static flag on vSwimming, so it applies to every swimmer rather than one.
    /// </summary>
    public void swimUp()
    {
        vSwimming.isswimUp = true;

    }
    public void swimDown()
    {
        vSwimming.isswimDown = true;
    }
}
