/*
 * Steers the NavMeshAgent toward the goal object, refreshing the destination each frame to track
 * its movement.
 */
using UnityEngine;
using UnityEngine.AI;

public class Controller : MonoBehaviour
{
    public NavMeshAgent navMeshAgent;
    public GameObject goal;
    void Start()
    {
        navMeshAgent.destination = goal.transform.position;
    }

    void Update()
    {
        navMeshAgent.destination = goal.transform.position;
    }
}
