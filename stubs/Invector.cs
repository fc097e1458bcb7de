// Plain stand-in for the Invector character controller package: only the player's motor time scale,
// health, damage and movement lock; no movement.
using UnityEngine;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour { public float timeScale = 1; }
}

namespace Invector.CharacterController
{
    public class vTopDownController : vThirdPersonMotor
    {
        public int currentHealth;
        public bool LockMovement;
        public void CustomDamage(int damage) => currentHealth -= damage;
    }
}
