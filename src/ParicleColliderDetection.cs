/*
 * Shrinks a fire effect as water particles hit it, and once it is out, points the guide at the
 * next objective. Each collision takes 0.005 off the start size, so a size of 0.5 goes out after
 * about 100 hits. Levels 3 and 6 then target the "pickpoint" object. Other levels target the next
 * "fire" object, or start the levelComplete coroutine when none is left.
 */
using UnityEngine;

public class ParicleColliderDetection : MonoBehaviour
{
    private ParticleSystem ps;

    public bool isfireExtinguished;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnParticleCollision(GameObject other)
    {

        ParticleSystem.MainModule main = gameObject.GetComponent<ParticleSystem>().main;
        if (main.startSize.constant >= 0)
        {
            main.startSize = main.startSize.constant - .005f;

        }
        if (main.startSize.constant < 0)
        {
            // Retagging first means FindGameObjectWithTag below no longer returns this object.
            this.gameObject.tag = "Untagged";
            isfireExtinguished = true;
            if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 6)
            {

                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("pickpoint");
            }
            else
            {

                LookingTarget._instance.target = GameObject.FindGameObjectWithTag("fire");

                // Switches the Animators on the first two children to idle, so this object needs
                // at least two children, each with an Animator.
                this.gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isIdle", true);
                this.gameObject.transform.GetChild(1).GetComponent<Animator>().SetBool("isIdle", true);

                if (GameObject.FindGameObjectWithTag("fire") == null)
                {

                    LookingTarget._instance.target = null;
                    GamePlaymanager._instance.StartCoroutine("levelComplete");

                }
            }

            // Removing the BoxCollider leaves later hits with nothing to strike on this object.
            Destroy(this.gameObject.GetComponent<BoxCollider>());
        }
    }
}
