/*
 * Runs one explosion when the object first starts. Civilians lose navigation and animation so that
 * physics can move them. Every Rigidbody within radius gets the force, and after 4 seconds the
 * civilians turn kinematic and freeze in place.
 */
using System.Collections;
using UnityEngine;

public class bigBang : MonoBehaviour
{
    public GameObject[] civilians;
    public AudioSource blast;

    public float radius = 5.0F;
    public float power = 10.0F;

    // Use this for initialization
    void Start()
    {
        Explossion();
        blast.Play();
    }

    public void Explossion()
    {
        for (int i = 0; i < civilians.Length; i++)
        {
            // Each civilian needs navAgentMove, NavMeshAgent, Animator and Rigidbody. Clearing
            // target stops navAgentMove from steering the agent that is disabled next.
            civilians[i].GetComponent<navAgentMove>().target = null;
            civilians[i].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
            civilians[i].GetComponent<Animator>().enabled = false;
        }
        
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
        }
        StartCoroutine(stopChar());
    }

    IEnumerator stopChar()
    {
        yield return new WaitForSeconds(4);
        
        for (int i = 0; i < civilians.Length; i++)
        {
            civilians[i].GetComponent<Rigidbody>().isKinematic=true;
        }
    }
}
