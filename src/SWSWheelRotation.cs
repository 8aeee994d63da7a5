using UnityEngine;

public class SWSWheelRotation : MonoBehaviour {

    private float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Spins the object about local x at 500 degrees per second.
        this.gameObject.transform.Rotate(Time.deltaTime * 500, 0, 0);

    }
}
