/*
 * Drives a traffic vehicle with a NavMeshAgent around a loop of waypoints taken from the children
 * of wpp, and halts it while certain tagged objects stay inside its trigger. Start copies the
 * children, places the car at spawnIndex and sends it to the next waypoint. Update moves on to the
 * next target within 3 units and wraps to index 0 after the last one. The trigger handlers switch
 * the agent and the wheel spinners off and back on. Cars tagged enemycar skip all trigger
 * handling.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;

public class NavMeshTrafficAI : MonoBehaviour {

    public GameObject[] waypoints;
    public GameObject wpp;

    private NavMeshAgent agent;
    public int spawnIndex;
    public int nextWayPointIndex;

    /// <summary>
    /// Static, so shared by every traffic car: once one car is stopped by a character, others also
    /// stop on touching "Traffic" objects until some car's exit clears it.
    /// </summary>
    private static bool isStopedByCharacter=false;

    void Start()
    {
        // waypoints must already hold at least childCount slots. spawnIndex + 1 must be a valid
        // index, so 5 waypoints allow spawnIndex 0 to 3.
        for (int i = 0; i < wpp.transform.childCount; i++)
        {
            waypoints[i] = wpp.transform.GetChild(i).gameObject;
        }
        this.transform.position = waypoints[spawnIndex].transform.position;
        agent = this.gameObject.GetComponent<NavMeshAgent>();
        agent.enabled = true;

        nextWayPointIndex= spawnIndex + 1;
        agent.SetDestination(waypoints[nextWayPointIndex].transform.position);


    }

    void Update()
    {
        if (nextWayPointIndex < waypoints.Length)
        {
            float distance = Vector3.Distance(waypoints[nextWayPointIndex].transform.position, transform.position);
            // Example with 5 waypoints: reaching index 4 sets the index to 5 and sets no new
            // destination. On the next frame the else branch sends the car to waypoint 0.
            if (distance <= 3)
            {
                nextWayPointIndex = nextWayPointIndex + 1;
                if (nextWayPointIndex < waypoints.Length)
                {
                    agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
                }
            }


        }
        else
        {
            nextWayPointIndex = 0;
            agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
        }



    }

    private void OnTriggerEnter(Collider other)
    {

    }
    private void OnTriggerStay(Collider other)
    {
        if (!this.gameObject.CompareTag("enemycar"))
        {

            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("playercar") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("CompanionAI"))
            {
                this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                isStopedByCharacter = true;
                SWSWheelRotation[] wheelRotation = GetComponentsInChildren<SWSWheelRotation>();
                foreach (SWSWheelRotation w in wheelRotation)
                {
                    w.enabled = false;
                }
            }
            if (other.gameObject.CompareTag("Traffic") && isStopedByCharacter)
            {
                this.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                SWSWheelRotation[] wheelRotation = GetComponentsInChildren<SWSWheelRotation>();
                foreach (SWSWheelRotation w in wheelRotation)
                {
                    w.enabled = false;
                }
            }

        }
    }
    private void OnTriggerExit(Collider other)
    {

        if (!this.gameObject.CompareTag("enemycar"))
        {
            // Any one of these objects leaving restarts the car, even while another is still
            // inside.
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("playercar") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("CompanionAI") || other.gameObject.CompareTag("Traffic"))
            {


                this.gameObject.GetComponent<NavMeshAgent>().enabled = true;
                // Resumes toward the waypoint it was heading for, or the first one just past the
                // last. The agent is enabled first because SetDestination needs an active agent.
                agent.SetDestination(waypoints[nextWayPointIndex % waypoints.Length].transform.position);
                isStopedByCharacter = false;
                SWSWheelRotation[] wheelRotation = GetComponentsInChildren<SWSWheelRotation>();
                foreach (SWSWheelRotation w in wheelRotation)
                {
                    w.enabled = true;
                }

            }
        }


    }
}
