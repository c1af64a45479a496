/*
 * Fires at the player in bursts. Each frame it measures the distance to the player. While not
 * waiting, it fires at most once per fireRate seconds when the player is closer than 6 units.
 * After a burst it waits maxwait seconds, and nextFire, fireCount and waiteForNextRound carry this
 * state between frames.
 */
using Invector.vShooter;
using UnityEngine;

public class shootingAiCustom : MonoBehaviour
{
    public float fireRate = 0.5f;
    

    public int maxFireCount = 3;
    public float maxwait = 5f;


    public GameObject player;
    public GameObject aimpos;
    public GameObject gun;

    float nextFire;
    float dist;
    int fireCount;

    float waiteForNextRound;
    bool isOnWait;



    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        dist = Vector3.Distance(player.transform.position, gameObject.transform.position);


        if (!isOnWait)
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
        // Counts seconds of game time. A fireRate of 0.5 means half a second between shots.
        nextFire += Time.deltaTime;

        // With the defaults, shots land at 0.5, 1.0 and 1.5 seconds, the wait ends at 6.5, and the
        // next burst fires at 7.0, so one burst comes about every 6.5 seconds.
        if (dist < 6 && nextFire >=fireRate )
        {
            nextFire = 0;
            gameObject.GetComponent<Animator>().SetBool("isShoot",true);
            gameObject.GetComponent<Animator>().SetBool("isShootToIdle",false);
            
            // Plays the weapon's shot effect toward the position of aimpos.
            gun.GetComponent<Invector.vShooter.vShooterWeapon>().ShootEffect(aimpos.transform.position, null);
            
            fireCount +=1;

            // After maxFireCount shots (3) it pauses. maxwait of 5 is 5 seconds.
            if (fireCount >= maxFireCount)
            {
                fireCount = 0;
                isOnWait = true;
                gameObject.GetComponent<Animator>().SetBool("isShoot",false);
            }
        }

        // At exactly 6 units neither branch runs, so the timer keeps counting. fireCount is not
        // reset when the player leaves range, so a partial burst carries over.
        if (dist > 6)
        {
            nextFire = 0;
            gameObject.GetComponent<Animator>().SetBool("isShootToIdle",true);
        }
    }

    void waitForNextRoundFire()
    {
        waiteForNextRound += Time.deltaTime;

        if (waiteForNextRound > maxwait)
        {
            waiteForNextRound = 0;
            isOnWait = false;
        }
    }
}
