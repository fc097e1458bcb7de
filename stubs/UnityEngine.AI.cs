// Plain stand-in for Unity's navigation (UnityEngine.AI): an agent walks straight to its destination,
// no navigation mesh.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        public bool hasPath { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;
        /// <summary>
        /// Always returns true, and Update then moves straight toward the point, unlike Unity's
        /// agent, which follows a navigation mesh path.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        void Update()
        {
            float left = remainingDistance;
            if (left <= stoppingDistance) return;
            float f = Math.Min(speed * Engine.frameTime * Time.timeScale, left - stoppingDistance) / left;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + (destination.x - p.x) * f, p.y + (destination.y - p.y) * f, p.z + (destination.z - p.z) * f);
        }
    }
}
