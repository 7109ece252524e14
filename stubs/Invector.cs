// Stand-in for Invector's third person controller and melee manager: the health, stamina and
// speed the scripts set, stamina recovering over time, the right-hand weapon, and the AI's tags.
using System.Collections.Generic;
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float maxHealth = 100;
        public float currentHealth = 100;
        public float maxStamina = 100;
        public float currentStamina = 100;
        public float staminaRecovery = 10;
        public vMovementSpeed freeSpeed = new vMovementSpeed();

        void Update()
        {
            if (currentStamina < maxStamina)
            {
                currentStamina = System.Math.Min(maxStamina, currentStamina + staminaRecovery * Time.deltaTime);
            }
        }
    }

    public class vMovementSpeed
    {
        public float runningSpeed;
    }

    public class vMeleeWeapon : MonoBehaviour
    {
    }

    public class vMeleeManager : MonoBehaviour
    {
        public vMeleeWeapon rightWeapon;

        public void SetRightWeapon(GameObject weaponObject)
        {
            rightWeapon = weaponObject.GetComponent<vMeleeWeapon>();
        }

        public void SetRightWeapon(vMeleeWeapon weapon)
        {
            rightWeapon = weapon;
        }
    }
}

namespace Invector
{
    public class v_AIMotor : MonoBehaviour
    {
        public List<string> tagsToDetect = new List<string>();
    }
}
