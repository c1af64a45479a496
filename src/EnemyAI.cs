/*
 * Drives a NavMeshAgent around the target points in a loop. It starts from a random point and
 * moves on to the next whenever it comes within one unit of the current one.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{

	private NavMeshAgent agent;
	public GameObject[] target;
	int currentTarget;
	// Use this for initialization
	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		// Random.Range with ints excludes its upper bound, so the start index is 0 to 3 and target
		// needs at least four entries.
		currentTarget = Random.Range(0, 4);
		agent.SetDestination(target[currentTarget].transform.position);
		Debug.Log(currentTarget);
	}

	// Update is called once per frame
	void Update ()
	{
		float dis=	Vector3.Distance(target[currentTarget].transform.position, this.gameObject.transform.position);

		if(dis<1f)
		{
		Debug.Log(dis);
			// Indexes cycle 0, 1, 2, 3, then back to 0.
			if(currentTarget<3)
			{
				currentTarget++;
				agent.SetDestination(target[currentTarget].transform.position);
				Debug.Log(currentTarget);

			}
			else if(currentTarget==3)
			{
				currentTarget=0;
				agent.SetDestination(target[currentTarget].transform.position);
				Debug.Log(currentTarget);
			}
		}
	}
}
