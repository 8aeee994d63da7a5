/*
 * Turns this object each frame to face target at up to 10 radians per second. Its position never
 * changes, and target must be assigned.
 */
using UnityEngine;

public class TranslateParticle : MonoBehaviour
{
    public GameObject target;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

        Vector3 targetDir = target.transform.position - this.transform.position;
        float step = 10 * Time.deltaTime;

        // A magnitude delta of 0 keeps newDir at the length of forward.
        Vector3 newDir = Vector3.RotateTowards(this.transform.forward, targetDir, step, 0.0F);
        Debug.DrawRay(transform.position, newDir, Color.red);

        this.transform.rotation = Quaternion.LookRotation(newDir);



    }
}
