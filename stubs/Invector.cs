// Stand-in for the Invector third-person controller pack: only the members that the game's scripts
// use. The lock-on takes the lock requests that the scripts raise and keeps the main camera on the
// chosen enemy; the shooter weapon writes its shot; the equip area steps through its slots.
using UnityEngine;

namespace Invector.vMelee
{
}

namespace Invector.vDamageSystem
{
}

namespace Invector.vCharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float maxHealth = 100;
        public float currentHealth = 100;
    }

    public class vLockOn : MonoBehaviour
    {
        public static vLockOn instance;
        public bool isLockingOn;
        GameObject target;

        void Awake()
        {
            instance = this;
        }

        // A pending request (GamePlaymanager.isLockTarget) locks onto GamePlaymanager's current
        // enemy; the lock lets go when that enemy is gone.
        void Update()
        {
            if (GamePlaymanager.isLockTarget)
            {
                GamePlaymanager.isLockTarget = false;
                if (GamePlaymanager._instance.currentEnemy != null)
                {
                    target = GamePlaymanager._instance.currentEnemy;
                    isLockingOn = true;
                    Debug.Log("lock " + target.name);
                }
            }
            if (isLockingOn && (target == null || !target.activeInHierarchy))
            {
                isLockingOn = false;
            }
            if (isLockingOn)
            {
                Camera.main.transform.LookAt(target.transform.position);
            }
        }
    }
}

namespace Invector.vCharacterController.AI
{
    public class v_AIController : MonoBehaviour
    {
        public float currentHealth = 100;
    }
}

namespace Invector.vShooter
{
    public class vShooterWeapon : MonoBehaviour
    {
        // The shot's effect: written out, with the weapon's sound when it has one.
        public void ShootEffect(Vector3 aimPosition, Transform sender)
        {
            Debug.Log("shot " + name + " at " + aimPosition);
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
}

namespace Invector.vItemManager
{
    public class vEquipArea : MonoBehaviour
    {
        public static vEquipArea instance;
        public GameObject[] equipSlots;
        int index;

        void Awake()
        {
            instance = this;
        }

        // Moves to the next slot, wrapping, and shows only that slot's object.
        public void NextEquipSlot()
        {
            index = (index + 1) % equipSlots.Length;
            for (int i = 0; i < equipSlots.Length; i++)
            {
                equipSlots[i].SetActive(i == index);
            }
        }
    }
}
