/*
 * Makes an enemy fire bursts at the Player-tagged object while it is within 6 units. Shots are
 * fireRate seconds apart, and after maxFireCount shots the enemy pauses for maxwait seconds.
 * Update checks health first, then measures distance and passes control to the burst or the wait
 * method, switched by isOnWait.
 */
using UnityEngine;
using Invector.vShooter;
using Invector.vCharacterController.AI;
using UnityEngine.AI;
using Invector.vCharacterController;

public class ShootDistanceCalc : MonoBehaviour
{
    private float dist;
    private GameObject player;
    public GameObject aimpos;
    public GameObject gun;

    private float nextFire;
    private int fireCount;
    private float waiteForNextRound;
    private bool isOnWait;

    //setting
    public float fireRate = 0.5f;
    public int maxFireCount = 3;
    public float maxwait = 5f;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

        // At zero or lower health the animator goes to idle and no timer or distance work runs.
        if (GetComponent<v_AIController>().currentHealth <= 0)
        {
            gameObject.GetComponent<Animator>().SetBool("isShoot", false);
            gameObject.GetComponent<Animator>().SetBool("isShootToIdle", true);
            return;
        }
        dist = Vector3.Distance(player.transform.position, gameObject.transform.position);

        if (isOnWait == false)
        {

            CurrentRoundShooting();
        }
        else
        {
            waitForNextRoundFire();
        }
    }

    void CurrentRoundShooting()
    {
        // Counts seconds of game time: the default fireRate of 0.5 is half a second.
        nextFire = nextFire + Time.deltaTime;
        // With the defaults, shots land at 0.5, 1.0 and 1.5 seconds in range.
        if (dist < 6f && nextFire >= fireRate)
        {
            
            nextFire = 0;
            gameObject.GetComponent<Animator>().SetBool("isShoot", true);
            gameObject.GetComponent<Animator>().SetBool("isShootToIdle", false);

            gun.GetComponent<vShooterWeapon>().ShootEffect(aimpos.transform.position, null);
            fireCount++;
            // Setting isOnWait sends the next frames to waitForNextRoundFire.
            if (fireCount >= maxFireCount)
            {
                fireCount = 0;
                isOnWait = true;
                gameObject.GetComponent<Animator>().SetBool("isShoot", false);
            }
        }
        // At exactly 6 neither branch runs, so the timer keeps counting.
        if(dist > 6f)
        {
            nextFire = 0;
            gameObject.GetComponent<Animator>().SetBool("isShootToIdle", true);
        }
    }

    void waitForNextRoundFire()
    {
        // Also in seconds: the default maxwait of 5 is 5 seconds.
        waiteForNextRound = waiteForNextRound + Time.deltaTime;
        // The shot timer was zeroed at the last shot, so the next burst starts fireRate after the
        // wait.
        if (waiteForNextRound > maxwait)
        {
            Debug.Log("releasing lock" + waiteForNextRound);
            waiteForNextRound = 0;
            isOnWait = false;
        }

    }
}
