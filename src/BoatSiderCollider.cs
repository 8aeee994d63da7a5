using UnityEngine;

public class BoatSiderCollider : MonoBehaviour
{
    public GameObject sideColliders;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Side walls are on only while the boat is kinematic, i.e. parked or not driven.
        if (gameObject.GetComponent<Rigidbody>().isKinematic)
        {
            sideColliders.SetActive(true);
        }
        else
        {
            sideColliders.SetActive(false);
        }
    }
}
