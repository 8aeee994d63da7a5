using UnityEngine;

public class SWSWheelRotation : MonoBehaviour {

    private float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Spins the object about local x at roughly 500 degrees per second. rotation.x is a
        // quaternion component, not an angle.
        this.gameObject.transform.Rotate(this.transform.rotation.x+Time.deltaTime * 500, 0, 0);

    }
}
