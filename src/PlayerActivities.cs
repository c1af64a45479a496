/*
 * Plays the shield throw. frisbeeThroughPressed sets the animator flag, shows the hand shield and
 * starts a coroutine. After 0.7 seconds the coroutine hides the hand shield, clears the flag,
 * spawns thrown shields at their spawn points and plays the throw sound. Awake sets the static
 * instance.
 */
using System.Collections;
using Invector.vMelee;
using UnityEngine;

    public class PlayerActivities : MonoBehaviour
    {
        public static PlayerActivities instance;
        
        private Animator anim;


        public GameObject shieldHand;
        public GameObject[] shieldThrough;
        public GameObject[] shieldInsPoint;
        public GameObject[] shield;

   
        private void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            anim = GetComponent<Animator>();
        }


        // Update is called once per frame
        void Update()
        {
        }
 
        /// <summary>
        /// anim is assigned in Start, so this must not be called before Start has run.
        /// </summary>
        public void frisbeeThroughPressed()
        {
            anim.SetBool ("isFrisbee", true);
            shieldHand.SetActive(true);
            StartCoroutine(through());
        }

        IEnumerator through()
        {
            yield return new WaitForSeconds(0.7f);
            shieldHand.SetActive(false);
            anim.SetBool ("isFrisbee", false);

            // Only indices 0 to 2 spawn, each from the matching prefab and spawn point, and any
            // entries past index 2 are skipped. shield and shieldInsPoint need at least as many
            // entries as are used.
            for (int i = 0; i < shieldThrough.Length; i++)
            {
                if (i == 0)
                {
                    shield[i] = Instantiate(shieldThrough[i], shieldInsPoint[i].transform.position, Quaternion.identity);
                }
                else if (i == 1)
                {
                    shield[i] = Instantiate(shieldThrough[i], shieldInsPoint[i].transform.position,
                        Quaternion.identity);
                }
                else if (i == 2)
                {
                    shield[i] = Instantiate(shieldThrough[i], shieldInsPoint[i].transform.position,
                        Quaternion.identity);
                }
            }

            GamePlaymanager._instance.shieldThroughSound.Play();
        }
    }
