// Plain stand-in for Unity Standard Assets' AICharacterControl: hands its target's position to the
// object's NavMeshAgent each frame.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;
        void Update()
        {
            if (target) GetComponent<NavMeshAgent>().SetDestination(target.position);
        }
        public void SetTarget(Transform target) => this.target = target;
    }
}
