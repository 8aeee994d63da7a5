/*
 * UI button handlers for spraying: pressing starts the spray effects and players[1]'s spray
 * animation and shows the spraying extinguisher model, and releasing undoes each of those steps.
 */
using UnityEngine;
public class FireExtinguisher : MonoBehaviour
{
    public GameObject waterSpraySound;
    public GameObject waterSprayEmitter;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void buttonDown()
    {
        waterSpraySound.SetActive(true);
        waterSprayEmitter.SetActive(true);
        GamePlaymanager._instance.players[1].GetComponent<Animator>().SetBool("isSpray", true);
        GamePlaymanager._instance.feAction.SetActive(true);
        GamePlaymanager._instance.feCarrying.SetActive(false);
    }
    /// <summary>
    /// Reverses every toggle in buttonDown and shows the carried extinguisher model again.
    /// </summary>
    public void buttonUp()
    {
        waterSpraySound.SetActive(false);
        waterSprayEmitter.SetActive(false);
        GamePlaymanager._instance.players[1].GetComponent<Animator>().SetBool("isSpray", false);
        GamePlaymanager._instance.feAction.SetActive(false);
        GamePlaymanager._instance.feCarrying.SetActive(true);

    }
}
