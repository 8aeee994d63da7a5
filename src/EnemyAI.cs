/*
 * Moves a NavMeshAgent around a loop of four target points, starting from a random one and heading
 * to the next whenever it comes within one unit of the current one.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{

    private NavMeshAgent agent;
    public GameObject[] target;
    private int currentTarget;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // Integer Random.Range excludes 4, giving 0 to 3, so target needs at least four entries.
        currentTarget = Random.Range(0, 4);
        agent.SetDestination(target[currentTarget].transform.position);
        Debug.Log(currentTarget);
        
    }

    // Update is called once per frame
    void Update()
    {
        float dist = Vector3.Distance(target[currentTarget].transform.position,gameObject.transform.position);
        if (dist < 1)
        {
            Debug.Log(dist);
            // The visit order runs 0, 1, 2, 3, then wraps back to 0.
            if (currentTarget < 3)
            {
                
                currentTarget++;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
                
            }
            else if (currentTarget == 3)
            {
                currentTarget = 0;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
            }

        }
    }
}
