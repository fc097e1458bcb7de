/*
 * Walks a character through an ordered array of waypoint objects by setting the AICharacterControl
 * target, while the NavMeshAgent reports arrival. FixedUpdate treats the agent as arrived when it
 * has a path and its remaining distance is within the stopping distance. It then moves
 * currentWaypoint on, either at once or after a WaitTime coroutine. The triggerHit flag latches
 * each arrival so it is handled once, and ResetTriggerHit clears it two seconds later. In looping
 * mode the index wraps to 0 after the last waypoint; otherwise the script can send the character
 * to stopWaypoint or halt at the end, then disable itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class RunCirclesNavMesh_alt : MonoBehaviour {
	public bool repeatWaypoints=true;
	public bool WaitAtWayPoints=true;
	public bool destroy;
	public float speed;
	public float WaitTime;
	public bool allowStop;
	public GameObject [] waypoint;
	public int previousWaypoint;
	public int currentWaypoint;
	public int stopWaypoint;
	/// <summary>
	/// Set on arrival so that later FixedUpdate calls, made while the agent is still within
	/// stopping distance, do not move the index again; ResetTriggerHit clears it after 2 s.
	/// </summary>
	public bool triggerHit;
	public NavMeshAgent nma;
	public AICharacterControl aicc;
	/// <summary>
	/// Copy of the agent's stopping distance, taken in OnEnable before it is replaced by 1.
	/// </summary>
	[HideInInspector]
	public float nmaStoppingDistance;
	// Use this for initialization
	void Start () {
		previousWaypoint=0;
		currentWaypoint=0;
		nma.speed=speed;
		// Needs at least one waypoint; an empty array throws here.
		aicc.target=waypoint[currentWaypoint].transform;
 
	}

	/// <summary>
	/// When true and repeatWaypoints is off, the next arrival sends the character to stopWaypoint
	/// and disables this script.
	/// </summary>
	public void isStop(bool no){
		allowStop=no;
	}

	public void SetStopPoint(int no){
		stopWaypoint=no;
	}
	
void OnEnable()
	{
		previousWaypoint=0;
		currentWaypoint=0;
		nma.speed=speed;
		nmaStoppingDistance=nma.stoppingDistance;
		// Arrival is judged against this value, so a waypoint counts as reached within 1 unit.
		nma.stoppingDistance = 1.0f;
		aicc.target=waypoint[currentWaypoint].transform;
	}

	void FixedUpdate () {
if(nma.hasPath && nma.remainingDistance <= nma.stoppingDistance)

{
			if(repeatWaypoints){
				if(!triggerHit){
					triggerHit=true;
					// With 3 waypoints, indices 0 and 1 move on to the next one, while index 2
					// (Length-1) takes the wrap or end branch.
					if(currentWaypoint <waypoint.Length-1){
						if(WaitAtWayPoints){
							StartCoroutine(WayPointWait());
	
						}
						else{
							previousWaypoint=currentWaypoint;
							currentWaypoint=currentWaypoint+1;
							aicc.target=waypoint[currentWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
						}
					}
					else {
						// Destroy takes effect at the end of the frame, so the branch below still
						// runs.
						if(destroy)
							Destroy (this.gameObject);
						if(WaitAtWayPoints)
							StartCoroutine(LastWayPointWait());
						else{
							previousWaypoint=waypoint.Length-1;
							currentWaypoint=0;
							aicc.target=waypoint[currentWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
						}
					}
				}
			}
			else{
				if(!triggerHit){
					triggerHit=true;
					if(currentWaypoint <waypoint.Length-1){
						if(!allowStop){
							previousWaypoint=currentWaypoint;
							currentWaypoint=currentWaypoint+1;
							aicc.target=waypoint[currentWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
						}
						else if(allowStop){
							previousWaypoint=currentWaypoint;
							aicc.target=waypoint[stopWaypoint].transform;
							StartCoroutine(ResetTriggerHit());
							// Disabling stops FixedUpdate, so no later arrival is handled;
							// re-enabling runs OnEnable, which restarts from waypoint 0.
							this.enabled=false;
						}

					}
					else{
						if(destroy)
							Destroy (this.gameObject);
						aicc.target=null;
						StartCoroutine(ResetTriggerHit());
						this.enabled=false;
						// Needs a Rigidbody on this object.
						this.GetComponent<Rigidbody>().isKinematic=true;
					}
				}
			}

		}
	}


	
	IEnumerator ResetTriggerHit(){

		yield return new WaitForSeconds (2f);
		triggerHit=false;
	}


	public IEnumerator WayPointWait(){


		yield return new WaitForSeconds (WaitTime);
		// Needs an EnemyAI on the same object. If it reports the player detected, the index stays
		// put and triggerHit stays set, so no further arrival is handled here.
		if(!this.gameObject.GetComponent<EnemyAI>().playerDetected){
		previousWaypoint=currentWaypoint;
		currentWaypoint=currentWaypoint+1;
		aicc.target=waypoint[currentWaypoint].transform;

		StartCoroutine(ResetTriggerHit());
		}
		
		
	}
	public IEnumerator LastWayPointWait(){


		yield return new WaitForSeconds (WaitTime);
		if(!this.gameObject.GetComponent<EnemyAI>().playerDetected){
		previousWaypoint=waypoint.Length-1;
		currentWaypoint=0;
		aicc.target=waypoint[currentWaypoint].transform;

		StartCoroutine(ResetTriggerHit());
		}
		
		
	}
}
