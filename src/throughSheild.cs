/*
 * Moves a thrown shield. On enable it takes the character's facing and schedules its own
 * destruction after 3 seconds. Each frame it moves forward in local space at shieldSpeed.
 */
using System.Collections;
using UnityEngine;

public class throughSheild : MonoBehaviour
{
    public float shieldSpeed = 20f;
    Vector3 pos;

    void OnEnable()
    {
        transform.rotation = GamePlaymanager._instance.character.transform.rotation;
        StartCoroutine(destroy());
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * shieldSpeed * Time.deltaTime);
        Debug.Log("update");
        // Instantiate adds a (Clone) suffix, so the prefab name picks the turn: sh turns 1 degree
        // per second, and sh1 and sh2 turn 40 degrees per second in opposite directions, bending
        // the path.
        if (gameObject.transform.name=="sh(Clone)")
        {
            transform.Rotate(Vector3.up * Time.deltaTime);
        }
        else if (gameObject.transform.name=="sh1(Clone)")
        {
            transform.Rotate(Vector3.up * 40 * Time.deltaTime);
        }
        else if (gameObject.transform.name=="sh2(Clone)")
        {
            transform.Rotate(-Vector3.up * 40 * Time.deltaTime);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        StopCoroutine(destroy());
    }

    IEnumerator destroy()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
