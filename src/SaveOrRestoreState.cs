using UnityEngine;

public class SaveOrRestoreState : MonoBehaviour
{
    //This script is a work-around for a problem with overiding a clip on an animator.

    Animator anim;
    AnimatorOverrideController overrideController;
    AnimatorStateInfo[] layerInfo;

    // Use this for initialization
    void Start()
    {
        //Fetch the Animator Component
        anim = GetComponent<Animator>();

        //Create a new override controller
        overrideController = new AnimatorOverrideController();

        //Create an array for all layers
        layerInfo = new AnimatorStateInfo[anim.layerCount];

        //Iterate through all layers
        for (int i = 0; i < anim.layerCount; i++)
        {

            //Save the state information
            layerInfo[i] = anim.GetCurrentAnimatorStateInfo(i);
        }

        //Copy all current clips over to new controller
        overrideController.runtimeAnimatorController = anim.runtimeAnimatorController;

        //Apply the new controller
        anim.runtimeAnimatorController = overrideController;

        // Update(0) applies the new controller without advancing time, so the saved states can be
        // replayed at their stored normalized times.
        anim.Update(0);


        //Restore all states on all layers
        for (int i = 0; i < anim.layerCount; i++)
        {

            //Play each state
            anim.Play(layerInfo[i].nameHash, i, layerInfo[i].normalizedTime);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// currentClipName must name a clip of the original controller. The swap affects every state
    /// that uses that clip.
    /// </summary>
    public void ChangeClip(AnimationClip clip, string currentClipName)
    {
        overrideController[currentClipName] = clip;
    }
}
