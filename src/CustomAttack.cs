/*
 * Sets and clears animator flags that start two attack animations, and pushes nearby rigidbodies
 * away from this object's position.
 */
using Invector;
using UnityEngine;

public class CustomAttack : MonoBehaviour
{
	public float radius = 5.0F;
	public float power = 10.0F;

	public void attack2()
    {
		// Sets the flag only when it is not already set, so repeated calls leave the animator
		// unchanged.
		if(!GetComponent<Animator>().GetBool("isBoxing"))
        {
			GetComponent<Animator>().SetBool("isBoxing", true);

		}
	}

	public void attack3()
	{
		if (!GetComponent<Animator>().GetBool("isCombo"))
		{
			GetComponent<Animator>().SetBool("isCombo", true);

		}
	}

	public void resetAttack2()
    {
		GetComponent<Animator>().SetBool("isBoxing", false);
    }

	public void resetAttack3()
	{
		GetComponent<Animator>().SetBool("isCombo", false);
	}
	void powerExplosion()
    {
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders)
		{
			Rigidbody rb = hit.GetComponent<Rigidbody>();
			// Colliders without a Rigidbody are skipped; the 3.0 upwards modifier adds lift to
			// each push.
			if (rb != null)
				rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
		}

		Debug.Log("explode");
	}

}
