/*
 * Replaces the Animator's root motion with a world-space move along z, at the per-second rate held
 * in the "Running" float parameter.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RootMotionScript : MonoBehaviour
{
    void OnAnimatorMove()
    {
        Animator animator = GetComponent<Animator>();

        if (animator)
        {
            Vector3 newPosition = transform.position;
            newPosition.z += animator.GetFloat("Running") * Time.deltaTime;
            transform.position = newPosition;
        }
    }
}
