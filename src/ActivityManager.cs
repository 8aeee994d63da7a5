/*
 * Runs each level's rescue sequence from trigger contacts. OnTriggerEnter sends victim, firevictim
 * and pickpoint hits to LevelsActivityManager, which picks a handler from the saved levelno.
 * Handlers swap animator controllers, show and hide level child objects, point LookingTarget at
 * the next goal and finally start GamePlaymanager's levelComplete coroutine. Multi-step levels
 * advance the static activityCounter. Their coroutines hand control between the on-foot player and
 * a vehicle (players[2] or players[3]) by fading the screen, swapping UI panels and toggling the
 * two camera scripts.
 */
using System.Collections;
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;

public class ActivityManager : MonoBehaviour
{
    /// <summary>
    /// Step index shared by every instance. checkForCurrentPickupPoint uses it as a state, and the
    /// coroutines also use it as the level child index to show.
    /// </summary>
    public static int activityCounter = 0;

    private GameObject victim;
    private GameObject fireVictim;

    /// <summary>
    /// Static, so once set by one instance it blocks victim pickups in OnTriggerEnter for every
    /// instance until releaseReleventVictim clears it.
    /// </summary>
    public static bool isSwimmerOccupied;
    /// <summary>
    /// Per instance; chooses between girl and man in the carry and release branches.
    /// </summary>
    private bool isGirlCarrying;
    private bool isManCarrying;
    public AnimationClip[] carryvictimclips;
    public AnimationClip[] normalclips;
    protected Animator animator;
    protected AnimatorOverrideController animatorOverrideController;

    /// <summary>
    /// Per-instance count of victims put on the boat; reaching 2 ends the boat phase.
    /// </summary>
    private int totalrescued;

    // Start is called before the first frame update
    void Start()
    {
       // Every instance's Start resets the shared statics, so the step and flag begin at 0 and
       // false when the scene loads.
       activityCounter = 0;
        isSwimmerOccupied = false;
    }

    public void carriedVictimOutOfWater()
    {
        // Acts only on levels 1 and 7, and only while a victim is carried; other levels leave the
        // animator untouched.
        if ((isSwimmerOccupied && PlayerPrefs.GetInt("levelno") == 1) || (isSwimmerOccupied && PlayerPrefs.GetInt("levelno") == 7))
        {
            var animator =GamePlaymanager._instance.players[0].GetComponent<Animator>();
            // The as-cast yields null if the loaded asset is not a RuntimeAnimatorController.
            animator.runtimeAnimatorController = Resources.Load("fireman/FiremanModified") as RuntimeAnimatorController;
            if (isGirlCarrying)
            {
                GamePlaymanager._instance.victimGirl.GetComponent<Animator>().SetBool("isCarried", true);
                GamePlaymanager._instance.victimGirl.transform.position = GamePlaymanager._instance.bcpos.transform.position;
                GamePlaymanager._instance.victimGirl.transform.rotation = GamePlaymanager._instance.bcpos.transform.rotation;
            }
        }
    }

    /// <summary>
    /// Counterpart of carriedVictimOutOfWater on any level: clears isCarried and snaps the girl to
    /// the hbpos anchor instead of bcpos, without restoring the animator controller.
    /// </summary>
    public void carriedVictimInsideWater()
    {
        if (isSwimmerOccupied)
        {
            if (isGirlCarrying)
            {
                GamePlaymanager._instance.victimGirl.GetComponent<Animator>().SetBool("isCarried", false);
                GamePlaymanager._instance.victimGirl.transform.position = GamePlaymanager._instance.hbpos.transform.position;
                GamePlaymanager._instance.victimGirl.transform.rotation = GamePlaymanager._instance.hbpos.transform.rotation;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Touching a fire object whose ParicleColliderDetection says it is not extinguished sets this
    /// character's health to 0. Extinguished fire does nothing, and the fire object must carry that
    /// component.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("fire"))
        {
            if(!other.gameObject.GetComponent<ParicleColliderDetection>().isfireExtinguished)
            {
                GetComponent<vThirdPersonController>().currentHealth = 0;
                
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // && binds tighter than ||, so this reads (victim and nobody carried) or (pickpoint and
        // this component enabled). Victim hits are ignored while any instance carries someone.
        if (other.gameObject.CompareTag("victim") && !isSwimmerOccupied || other.gameObject.CompareTag("pickpoint") && enabled)
        {
            SoundManager.instance.playPickup();
            LevelsActivityManager(other);
        }

        // firevictim hits are routed whatever the carrying flag is.
        if (other.gameObject.CompareTag("firevictim"))
        {
            SoundManager.instance.playPickup();
            LevelsActivityManager(other);
        }

        // Ends a vehicle phase: hides the final point, freezes this body and starts level
        // completion on GamePlaymanager.
        if (other.gameObject.CompareTag("finalpickpoint"))
        {
            SoundManager.instance.playPickup();
            other.gameObject.SetActive(false);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            GamePlaymanager._instance.StartCoroutine("levelComplete");
        }

        // The first child of an ExitWater trigger is shown while inside it; OnTriggerExit hides it
        // again.
        if (other.gameObject.CompareTag("ExitWater"))
        {
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("ExitWater"))
        {
            other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Dispatches by the saved levelno. Levels 2, 4 and 10 share the boat flow, 5, 8 and 9 do
    /// nothing, and unlisted values match no case.
    /// </summary>
    private void LevelsActivityManager(Collider other)
    {
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
                firstLevelActivities(other);
                break;
            case 2:
                secondLevelActivities(other);
                break;
            case 3:
                thirdLevelActivities(other);
                break;
            case 4:
                secondLevelActivities(other);
                break;
            case 5:
                break;
            case 6:
                sixLevelActivities(other);
                break;
            case 7:
                seventhActivities(other);
                break;
            case 8:
                break;
            case 9:
                break;

            case 10:
                secondLevelActivities(other);
                break;
        }
    }

    /// <summary>
    /// Level 1: touching the swimmer swaps the trigger copy for the carried girl; touching the
    /// pickpoint drops her and completes the level.
    /// </summary>
    private void firstLevelActivities(Collider other)
    {
        if (other.gameObject.CompareTag("victim"))
        {
            GamePlaymanager._instance.victimGirl.SetActive(true);
            other.gameObject.SetActive(false);
            // Reveals the pickpoint under level 1's first child and makes it the look target.
            LevelsManager._instance.levels[0].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            LookingTarget._instance.target = LevelsManager._instance.levels[0].transform.GetChild(0).transform.GetChild(0).gameObject;

            isSwimmerOccupied = true;
            isGirlCarrying = true;
        }
        else if (other.gameObject.CompareTag("pickpoint"))
        {
            // Puts back the MeleeFireman controller in place of the FiremanModified one loaded by
            // carriedVictimOutOfWater.
            var animator = GamePlaymanager._instance.players[0].GetComponent<Animator>();
            animator.runtimeAnimatorController = Resources.Load("fireman/MeleeFireman") as RuntimeAnimatorController;

            other.gameObject.SetActive(false);

            GamePlaymanager._instance.victimGirl.transform.parent = null;
            GamePlaymanager._instance.victimGirl.GetComponent<Animator>().SetBool("isHumanRescued", true);
            GameObject girl = GamePlaymanager._instance.victimGirl;
             // Only y is forced to -36; x and z stay where she was carried.
             girl.transform.position = new Vector3(girl.transform.position.x, -36, girl.transform.position.z);
            // Zeroes the x tilt while keeping the y and z angles.
            girl.transform.rotation = Quaternion.Euler(0, girl.transform.eulerAngles.y, girl.transform.eulerAngles.z);
            GamePlaymanager._instance.StartCoroutine("levelComplete");
        }
    }

    /// <summary>
    /// Levels 2, 4 and 10: a victim counts only for the object named beachboy, while a pickpoint
    /// counts for any object.
    /// </summary>
    private void secondLevelActivities(Collider other)
    {
        if (other.gameObject.CompareTag("victim") && name.Equals("beachboy"))
        {
            checkForCurrentPickupPoint(other);
        }
        else if (other.gameObject.CompareTag("pickpoint"))
        {
            checkForCurrentPickupPoint(other);
        }
    }

    /// <summary>
    /// Chooses the step from activityCounter: 0 boards the boat, 1 parks it, and 2 or 3 pick up or
    /// release a victim by tag. Any other value ignores the hit.
    /// </summary>
    private void checkForCurrentPickupPoint(Collider other)
    {
        switch (activityCounter)
        {
            case 0:
                StartCoroutine(catchBoat(other));
                break;
            case 1:
                StartCoroutine(boatParking(other));
                break;
            case 2:
                if (other.gameObject.CompareTag("victim"))
                {
                    pickReleventVictim(other);
                }

                if (other.gameObject.CompareTag("pickpoint"))
                {
                    releaseReleventVictim(other);
                }

                break;
            case 3:
                if (other.gameObject.CompareTag("victim"))
                {
                    pickReleventVictim(other);
                }
                if (other.gameObject.CompareTag("pickpoint"))
                {
                    releaseReleventVictim(other);
                }
                break;
        }
    }

    /// <summary>
    /// Hands control from the on-foot player to the boat behind a screen fade.
    /// </summary>
    IEnumerator catchBoat(Collider other)
    {
        GamePlaymanager._instance.camera.GetComponent<CameraFade>().StartCoroutine("ScreenFadeInOut", 0.5f);
        // Raised before the yield; StartCoroutine runs up to the yield at once, so the caller
        // already sees the new step.
        activityCounter++;
        other.gameObject.SetActive(false);
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(1f);
       
        GamePlayUI._instance.characterPanel.SetActive(false);
        GamePlayUI._instance.vehiclePanel.SetActive(true);
      
        // Hides child counter-1 and shows child counter. The first boarding has counter 1, so
        // child 0 goes off and child 1 on; the replay from releaseReleventVictim forces 2, so
        // child 1 goes off and child 2 on.
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter - 1).gameObject.SetActive(false);
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).gameObject.SetActive(true);
        LookingTarget._instance.target = LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).transform.GetChild(0).gameObject;
        GamePlaymanager._instance.beachwall.SetActive(true);

        // As a non-trigger the water collider physically blocks bodies, so the boat rests on it;
        // boatParking turns it back into a trigger.
        GamePlaymanager._instance.waterCollider.isTrigger = false;

        GamePlaymanager._instance.boatDriver.SetActive(true);
        GamePlaymanager._instance.players[2].GetComponent<Rigidbody>().isKinematic = false;

        // Only one camera script runs at a time, and RCC_Camera follows the vehicle.
        GamePlaymanager._instance.camera.GetComponent<vThirdPersonCamera>().enabled = false;
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().enabled = true;

        GamePlaymanager._instance.target.GetComponent<bl_MiniMap>().m_Target = GamePlaymanager._instance.players[2];

        // Done last because deactivating this object also stops coroutines running on it.
        gameObject.SetActive(false);
        Debug.Log("pickup" + activityCounter);
    }


    /// <summary>
    /// Reverses catchBoat: moves the step from 1 to 2, returns control to players[0] at the
    /// driver's spot and restores the third-person camera.
    /// </summary>
    IEnumerator boatParking(Collider other)
    {
        activityCounter++;

        GamePlaymanager._instance.camera.GetComponent<CameraFade>().StartCoroutine("ScreenFadeInOut", 0.5f);

        // The parking point must have a bl_MiniMapItem; its marker is hidden before the point is
        // deactivated.
        other.GetComponent<bl_MiniMapItem>().HideItem();
        other.gameObject.SetActive(false);
        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(1f);

        GamePlayUI._instance.characterPanel.SetActive(true);
        GamePlayUI._instance.vehiclePanel.SetActive(false);

        // Targets the first active object tagged victim; picked victims are deactivated, so later
        // searches find a remaining one.
        LookingTarget._instance.target = GameObject.FindGameObjectWithTag("victim");
        GamePlaymanager._instance.waterCollider.isTrigger = true;

        // players[0] is moved to the driver before the driver is hidden and the player shown, so
        // the player appears where the boat stopped.
        GamePlaymanager._instance.players[0].transform.position = GamePlaymanager._instance.boatDriver.transform.position;
        GamePlaymanager._instance.boatDriver.SetActive(false);
        GamePlaymanager._instance.players[0].SetActive(true);
        GamePlaymanager._instance.players[0].GetComponent<Rigidbody>().isKinematic = false;

        GamePlaymanager._instance.camera.GetComponent<vThirdPersonCamera>().enabled = true;
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().enabled = false;

        GamePlaymanager._instance.target.GetComponent<bl_MiniMap>().m_Target = GamePlaymanager._instance.players[0];
    }
    /// <summary>
    /// Hides the touched victim, shows the matching carried model (name girl, else the man) and
    /// makes the boat pickpoint the goal.
    /// </summary>
    private void pickReleventVictim(Collider other)
    {
        other.gameObject.SetActive(false);
        if (other.gameObject.name.Equals("girl"))
        {
            GamePlaymanager._instance.victimGirl.SetActive(true);
            isGirlCarrying = true;
        }
        else
        {
            GamePlaymanager._instance.victimMan.SetActive(true);
            isGirlCarrying = false;

        }
        // Blocks further victim hits in OnTriggerEnter until this victim is released.
        isSwimmerOccupied = true;
        GamePlaymanager._instance.boatpickpoint.SetActive(true);
        LookingTarget._instance.target = GamePlaymanager._instance.boatpickpoint;
    }


    /// <summary>
    /// Seats the carried victim on the boat: parenting to players[2] makes it ride along, and it is
    /// placed at boatfvp or boatsvp with the rescued animation before the carrying flags are
    /// cleared.
    /// </summary>
    private void releaseReleventVictim(Collider other)
    {
        // Goes from 2 to 3 on the first release and from 3 to 4 on the second.
        activityCounter++;
        other.gameObject.SetActive(false);
        if (isGirlCarrying)
        {
            GamePlaymanager._instance.victimGirl.transform.parent = GamePlaymanager._instance.players[2].transform;
            GamePlaymanager._instance.victimGirl.GetComponent<Animator>().SetBool("isHumanRescued", true);
            GameObject girl = GamePlaymanager._instance.victimGirl;
            girl.transform.rotation = Quaternion.Euler(0, girl.transform.eulerAngles.y, girl.transform.eulerAngles.z);
            GamePlaymanager._instance.victimGirl.transform.position = GamePlaymanager._instance.boatfvp.transform.position;
            totalrescued += 1;
        }
        else
        {
            GamePlaymanager._instance.victimMan.transform.parent = GamePlaymanager._instance.players[2].transform;
            GamePlaymanager._instance.victimMan.GetComponent<Animator>().SetBool("isHumanRescued", true);
            GamePlaymanager._instance.victimMan.transform.position = GamePlaymanager._instance.boatsvp.transform.position;
            GameObject man = GamePlaymanager._instance.victimMan;
            man.transform.rotation = Quaternion.Euler(0, man.transform.eulerAngles.y, man.transform.eulerAngles.z);
            totalrescued += 1;
        }

        isSwimmerOccupied = false;
        isGirlCarrying = false;
        LookingTarget._instance.target = GameObject.FindGameObjectWithTag("victim");

        // After the second release, levels 4 and 10 board the boat again and every other level
        // finishes.
        if(totalrescued ==2)
        {
            if (PlayerPrefs.GetInt("levelno") == 4 || PlayerPrefs.GetInt("levelno") == 10)
            {
                
                StartCoroutine(catchBoat(other));
                // catchBoat has already raised the counter from 4 to 5 before yielding.
                // Overwriting it with 2 makes catchBoat's delayed part work on children 1 and 2.
                activityCounter = 2;
                Debug.Log("catchtheboat " + other.gameObject.name + " " + activityCounter);
            }
            else
            {
                LookingTarget._instance.target = null;
                GamePlaymanager._instance.StartCoroutine("levelComplete");
            }
        }
    }



    /// <summary>
    /// Level 3: players[1] picks up the fire victim, then dropping it at the pickpoint completes
    /// the level.
    /// </summary>
    private void thirdLevelActivities(Collider other)
    {
        if (other.gameObject.CompareTag("firevictim"))
        {
            other.gameObject.GetComponent<Animator>().SetBool("isCarried", true);
            var animator = GamePlaymanager._instance.players[1].GetComponent<Animator>();
            animator.runtimeAnimatorController = Resources.Load("fireman/FiremanModified") as RuntimeAnimatorController;
            // Parents the victim to the fifth ancestor of feAction so it moves with the carrying
            // rig.
            other.gameObject.transform.parent = GamePlaymanager._instance.feAction.transform.parent.parent.parent.parent.parent.transform;
            // The coroutine waits half a second before reading fireVictim, so the assignment on
            // the next line is in time.
            StartCoroutine(changeVictimPosition());
            fireVictim = other.gameObject;
            GamePlaymanager._instance.feCarrying.SetActive(false);
            // Removing the capsule keeps this victim from triggering a pickup again.
            Destroy(other.gameObject.GetComponent<CapsuleCollider>());
        }

        // Needs fireVictim to have been set by an earlier pickup on this instance.
        if (other.gameObject.CompareTag("pickpoint"))
        {
            var animator = GamePlaymanager._instance.players[1].GetComponent<Animator>();
            animator.runtimeAnimatorController = Resources.Load("fireman/MeleeFireman") as RuntimeAnimatorController;

            other.gameObject.SetActive(false);
            fireVictim.GetComponent<Animator>().SetBool("isCarried", false);
            fireVictim.transform.parent = null;
            LookingTarget._instance.target = null;
            GamePlaymanager._instance.StartCoroutine("levelComplete");
        }
    }

    /// <summary>
    /// After half a second, places the victim at a fixed local offset and turn under its new parent
    /// and reveals the first child of level child 1 as the next goal.
    /// </summary>
    IEnumerator changeVictimPosition()
    {
        yield return new WaitForSeconds(.5f);
        fireVictim.transform.localPosition = new Vector3(0, -1.5f, 0.21f);
        fireVictim.transform.localRotation = Quaternion.Euler(0, 90, 0);
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(1).gameObject.SetActive(true);
        LookingTarget._instance.target = LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(1).transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// Level 6: like level 3, but the pickup also advances activityCounter and brings in players[3]
    /// at the ambtarget marker, and the pickpoint hands control to that vehicle.
    /// </summary>
    private void sixLevelActivities(Collider other)
    {
        if (other.gameObject.CompareTag("firevictim"))
        {
            activityCounter++;
            // The first pickup takes the counter from 0 to 1 and shows child 1, which
            // changeVictimPosition shows again.
            LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(activityCounter).gameObject.SetActive(true);
            other.gameObject.GetComponent<Animator>().SetBool("isCarried", true);
            var animator = GamePlaymanager._instance.players[1].GetComponent<Animator>();
            animator.runtimeAnimatorController = Resources.Load("fireman/FiremanModified") as RuntimeAnimatorController;

            GamePlaymanager._instance.players[3].SetActive(true) ;
            // FindGameObjectWithTag returns null if no active object is tagged ambtarget.
            GamePlaymanager._instance.players[3].transform.position = GameObject.FindGameObjectWithTag("ambtarget").transform.position;

            other.gameObject.transform.parent = GamePlaymanager._instance.feAction.transform.parent.parent.parent.parent.parent.transform;
            StartCoroutine(changeVictimPosition());
            fireVictim = other.gameObject;
            GamePlaymanager._instance.feCarrying.SetActive(false);
            Destroy(other.gameObject.GetComponent<CapsuleCollider>());
        }

        if (other.gameObject.CompareTag("pickpoint"))
        {
            StartCoroutine(ambulanceControl(other));
        }
    }

    /// <summary>
    /// Once the victim is set down it restores the controller; after the fade it switches to the
    /// vehicle UI, shows child 2, targets finalpickpoint and gives control to players[3].
    /// </summary>
    IEnumerator ambulanceControl(Collider other)
    {
        GamePlaymanager._instance.camera.GetComponent<CameraFade>().StartCoroutine("ScreenFadeInOut", 0.5f);
        activityCounter++;
        fireVictim.GetComponent<Animator>().SetBool("isCarried", false);
        other.gameObject.SetActive(false);

        var animator = GamePlaymanager._instance.players[1].GetComponent<Animator>();
        animator.runtimeAnimatorController = Resources.Load("fireman/MeleeFireman") as RuntimeAnimatorController;

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(1f);

        GamePlayUI._instance.characterPanel.SetActive(false);
        GamePlayUI._instance.vehiclePanel.SetActive(true);

        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(1).gameObject.SetActive(false);
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(2).gameObject.SetActive(true);
        // Searched after child 2 is shown, so a finalpickpoint inside it can be found.
        LookingTarget._instance.target = GameObject.FindGameObjectWithTag("finalpickpoint");
        GamePlaymanager._instance.beachwall.SetActive(true);

        GamePlaymanager._instance.players[3].GetComponent<Rigidbody>().isKinematic = false;

        GamePlaymanager._instance.camera.GetComponent<vThirdPersonCamera>().enabled = false;
        // playerCar is pointed at players[3] before RCC_Camera is enabled.
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().playerCar = GamePlaymanager._instance.players[3].transform;
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().enabled = true;

        gameObject.SetActive(false);
        Debug.Log("pickup" + activityCounter);
    }

    /// <summary>
    /// Level 7: the level 1 swimmer rescue, followed by a drive with players[3].
    /// </summary>
    private void seventhActivities(Collider other)
    {
        if (other.gameObject.CompareTag("victim"))
        {
            GamePlaymanager._instance.victimGirl.SetActive(true);
            other.gameObject.SetActive(false);
            // Index 6 matches levelno 7 minus one, the indexing used elsewhere.
            LevelsManager._instance.levels[6].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            GamePlaymanager._instance.players[3].SetActive(true);
            GamePlaymanager._instance.players[3].transform.position = GameObject.FindGameObjectWithTag("ambtarget").transform.position;
            LookingTarget._instance.target = GameObject.FindGameObjectWithTag("pickpoint");

            isSwimmerOccupied = true;
            isGirlCarrying = true;
        }
        else if (other.gameObject.CompareTag("pickpoint"))
        {
            other.gameObject.SetActive(false);

            GamePlaymanager._instance.victimGirl.transform.parent = null;
            GamePlaymanager._instance.victimGirl.GetComponent<Animator>().SetBool("isHumanRescued", true);
            GameObject girl = GamePlaymanager._instance.victimGirl;
            // Same drop as level 1: y forced to -36 and x tilt cleared.
            girl.transform.position = new Vector3(girl.transform.position.x, -36, girl.transform.position.z);
            girl.transform.rotation = Quaternion.Euler(0, girl.transform.eulerAngles.y, girl.transform.eulerAngles.z);

            // Unlike ambulanceControl, the panels switch at once, before the fade coroutine
            // starts.
            GamePlayUI._instance.characterPanel.SetActive(false);
            GamePlayUI._instance.vehiclePanel.SetActive(true);

            StartCoroutine(ambulanceForSwimmer(other));
        }
    }

    /// <summary>
    /// Hides the girl, restores players[0]'s controller and, after a second, swaps level children 0
    /// and 1, targets finalpickpoint and gives control to players[3].
    /// </summary>
    IEnumerator ambulanceForSwimmer(Collider other)
    {
        GamePlaymanager._instance.camera.GetComponent<CameraFade>().StartCoroutine("ScreenFadeInOut", 0.5f);
        activityCounter++;
        other.gameObject.SetActive(false);
        GamePlaymanager._instance.victimGirl.SetActive(false);

        var animator = GamePlaymanager._instance.players[0].GetComponent<Animator>();
        animator.runtimeAnimatorController = Resources.Load("fireman/MeleeFireman") as RuntimeAnimatorController;

        gameObject.GetComponent<Rigidbody>().isKinematic = true;

        yield return new WaitForSeconds(1f);

        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(0).gameObject.SetActive(false);
        LevelsManager._instance.levels[PlayerPrefs.GetInt("levelno") - 1].transform.GetChild(1).gameObject.SetActive(true);
        LookingTarget._instance.target = GameObject.FindGameObjectWithTag("finalpickpoint");
        GamePlaymanager._instance.beachwall.SetActive(true);

        GamePlaymanager._instance.players[3].GetComponent<Rigidbody>().isKinematic = false;

        GamePlaymanager._instance.camera.GetComponent<vThirdPersonCamera>().enabled = false;
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().playerCar = GamePlaymanager._instance.players[3].transform;
        GamePlaymanager._instance.camera.GetComponent<RCC_Camera>().enabled = true;

        // Done last because deactivating this object stops coroutines on it.
        gameObject.SetActive(false);
        Debug.Log("pickup" + activityCounter);
    }
}
