using UnityEngine;

/* Make the attached asset always face the players face - for sprite 3d text
 */
public class CameraFacing : MonoBehaviour
{

    public enum Axis { up, down, left, right, forward, back };
    public bool reverseFace = false;
    public Axis axis = Axis.up;


    Camera referenceCamera;

    /// <summary>
    /// Unknown and Axis.up both fall back to Vector3.up.
    /// </summary>
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
            default:
                return Vector3.up;
        }
    }

    /// <summary>
    /// Caches Camera.main once; a camera switched in later is not picked up.
    /// </summary>
    void Awake()
    {
        // Make the given camera the one to use for operations if any, else grab
        // the first camera tagged "MainCamera".
        if (!referenceCamera)
            referenceCamera = Camera.main;
    }

    void Update()
    {

        // Turn to face away from the camera
        Vector3 targetPos =
               transform.position + referenceCamera.transform.rotation *
                   (reverseFace ? Vector3.forward : Vector3.back);

        // For both of these the up vector cannot be the same as the vector from objectPos
        // to lookAtPosition. What is the preferred up is our axis vector transformed to the
        // world space reference.
        Vector3 preferredUp = referenceCamera.transform.rotation * GetAxis(axis);

        // Points forward away from the camera so sprites and text read the right way, using the
        // chosen axis as up.
        transform.LookAt(targetPos, preferredUp);
    }
}
