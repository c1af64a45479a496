using Invector.vDamageSystem;
using UnityEngine;
using UnityEngine.AI;

public class navAgentMove : MonoBehaviour
{
    public Transform target;
    
    NavMeshAgent agent;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // With a null target the agent keeps its last destination. bigBang clears target for this
        // reason.
        if (target != null)
        {
            agent.SetDestination(target.position);
        }
    }
}
