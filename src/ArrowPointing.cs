using Invector.CharacterController;
using UnityEngine;

public class ArrowPointing : MonoBehaviour
{
    private float elapsed;
    private bool flag = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the arrow down at one unit per second for the first second only, then stops.
        elapsed+= Time.deltaTime;
        if (elapsed < 1)
        {
            transform.Translate(-transform.up * Time.deltaTime);
        }
        
    }

}
