using UnityEngine;

/// <summary>
/// Turns this object each frame to face the current target.
/// </summary>
public class LookingTarget : MonoBehaviour
{
    /**
     * Looking Target will be manipulated by 
     * various other classes to set and manage 
     * their respective active targets.
     */
    public static LookingTarget _instance;

    public GameObject target;

    // Use this for initialization
    void Awake() {

        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // A null target, such as a tag search that found nothing, leaves the current rotation as
        // it is.
        if (target != null)
        {
            transform.LookAt(target.transform.position);
        }
    }
}
