/*
 * Drives an animal or NPC that panics when aimed at, flees between safe points when hit, and dies
 * once its HealthManager health reaches zero. GetHit is the central path: it alerts partners once,
 * restarts fleeing, applies damage, and on the first lethal hit runs death effects keyed to the
 * GameManager's foodCount. FixedUpdate watches the distance to the flee target and hands an enemy
 * safe point over to the player. Coroutines are started and stopped by string name, so renaming
 * them breaks those calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.AI;

public class AnimalScript : MonoBehaviour {
    public GameManager gameManager;
    public bool isFood;
    public bool isTargeted;
    public Transform[] safePoints;
    /// <summary>
    /// Index of the last chosen safe point; -1 means none yet, so the first random pick accepts any
    /// index.
    /// </summary>
    public int currentSafePoint = -1;

    public float agentSpeed;
    public Animator animator;
    NavMeshAgent nma;
    HealthManager hm;
    AICharacterControl aicc;
    SpriteRenderer[] s;
    public GameObject bloodParticle;
    public bool isDead;
    public bool isRunToSafe;
    public GameObject[] instantiateObject;
    /// <summary>
    /// NumberOfEnemies compares foodCount with the entry at the same index in the matching
    /// numberOfEnemies array.
    /// </summary>
    public enum EnableAfter
    {
        AllEnemiesKilled = -1,
        ThisEnemyKilled=0,
        NumberOfEnemies=1,
    }
    /// <summary>
    /// Pairs with instantiateObject and numberOfEnemies1 by index; both must be at least as long as
    /// instantiateObject or the death loop reads past their end.
    /// </summary>
    public EnableAfter[] instantiateAfter;//0=>this enemy killed, -1=>all enemies killed
    public int[] numberOfEnemies1;
    public GameObject[] enableObject;
    public EnableAfter[] enableAfter;
    public int[] numberOfEnemies2;
    public GameObject[] disableobject;
    public enum DisableAfter
    {
        AllEnemiesKilledDisableAfter = -1,
        ThisEnemyKilledDisableAfter = 0,
        NumberOfEnemiesDisableAfter = 1,
    }
    public DisableAfter[] disableAfter;//0=>this enemy killed, -1=>all enemies killed
    /// <summary>
    /// Counts for disableobject entries marked NumberOfEnemiesDisableAfter; disableAfter and this
    /// array pair with disableobject by index.
    /// </summary>
    public int[] numberOfEnemies4;

    public bool updateArrow;
    public EnableAfter updateAfter;
    public int numberOfEnemies3;
    public AudioClip[] getHitAudio;
    public GameObject[] partners;
    public bool partnersAlerted;
    public bool levelFailIfKilled;
    public bool canBeTargeted =true;
    public bool canBeHit=true;
    public string startAnim=string.Empty;
    // Use this for initialization
    void Start () {
        // Components are cached only if present, but later code uses animator, nma, aicc and hm
        // directly, so those must exist.
        if(GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
        }
        if(GetComponent<NavMeshAgent>())
        {
            nma = GetComponent<NavMeshAgent>();
        }
        if (GetComponent<AICharacterControl>())
        {
            aicc = GetComponent<AICharacterControl>();
        }
        if (GetComponent<HealthManager>())
        {
            hm = GetComponent<HealthManager>();
        }
        // A non-empty startAnim starts the object in that Animator state with StartAnim set;
        // GetHit clears StartAnim.
        if(startAnim!=string.Empty)
        {
            animator.SetBool("StartAnim", true);
            animator.Play(startAnim);
        }
	}


    private void FixedUpdate()
    {
        // Arriving within 1 unit of the target ends fleeing. If that target is an enemy, it is
        // marked as having detected the player and retargeted at the player, and this object's own
        // target is cleared, so a safe point can double as a guard that takes over the chase.
        if(isRunToSafe)
        {
            if (Vector3.Distance(transform.position, GetComponent<AICharacterControl>().target.transform.position) < 1f)
            {
                isRunToSafe = false;

                if (GetComponent<AICharacterControl>().target.GetComponent<EnemyAI>() != null)
                {
                    GetComponent<AICharacterControl>().target.GetComponent<EnemyAI>().playerDetected = true;
                    GetComponent<AICharacterControl>().target.GetComponent<AICharacterControl>().target = gameManager.player.transform;
                    GetComponent<AICharacterControl>().target = null;
                }
            }
        }
    }
    public void StartPanicAfraid()
    {
        isTargeted = true;
        animator.SetBool("PanicAfraid", true);
    }
    public void StopPanicAfraid()
    {
        isTargeted = false;
        animator.SetBool("PanicAfraid", false);
    }
    public void OutOfAim()
    {
        StopPanicAfraid();
    }

    /// <summary>
    /// Started and stopped by name from GetHit; the yield means a StopCoroutine issued before the
    /// next frame cancels the flee.
    /// </summary>
    IEnumerator runToSafe()
    {
       
        yield return new WaitForSeconds(0f);
        isRunToSafe = true;
        RunToSafePoint();
    }
    /// <summary>
    /// Sets a random safe point as the navigation target at agentSpeed. With several points the
    /// pick is rerolled until it differs from the previous one: with three points and
    /// currentSafePoint 1, only 0 or 2 is accepted. With one point index 0 is used and
    /// currentSafePoint stays unchanged.
    /// </summary>
    public void RunToSafePoint()
    {
        canBeTargeted = false;
        animator.SetBool("PanicStand",false);
        OutOfAim();
        int rand;
        if (safePoints.Length > 1)
        {
            do
            {
                rand = Random.Range(0, safePoints.Length);
            } while (rand == currentSafePoint);
            currentSafePoint = rand;
        }
        else
        {
            rand = 0;
        }
        animator.SetBool("PanicStand", false);
        animator.SetBool("PanicAfraid", false);

        aicc.SetTarget(safePoints[rand]);
        nma.speed = agentSpeed;
    }
    /// <summary>
    /// Clears canBeHit and restores it 0.4 seconds later through the CanBeHit coroutine, started by
    /// name.
    /// </summary>
    public void SetCanBeHit()
    {
        canBeHit = false;

        StartCoroutine("CanBeHit");
    }
    IEnumerator CanBeHit()
    {
        yield return new WaitForSeconds(0.4f);
        canBeHit = true;
    }
    /// <summary>
    /// When levelFailIfKilled is set, any hit, lethal or not, starts the GameManager's LevelFailed
    /// coroutine. Damage, blood and audio apply only while health is above zero.
    /// </summary>
    public void GetHit(int damage, bool showBlood=true)
    {
        if (levelFailIfKilled)
        {
            gameManager.StartCoroutine("LevelFailed", 1f);
        }
        if (!partnersAlerted)
        {
            // NPCScript partners stop fleeing and stand in panic; any other partner needs
            // AICharacterControl and EnemyAI, and is pointed at the player and marked as having
            // detected it.
            for (int i = 0; i < partners.Length; i++)
            {

                if (partners[i].GetComponent<NPCScript>() != null)
                {
                    partners[i].GetComponent<NPCScript>().StopCoroutine("runToSafe");
                    partners[i].GetComponent<NPCScript>().isRunToSafe = false;
                    partners[i].GetComponent<NPCScript>().animator.SetBool("StartAnim", false);
                    partners[i].GetComponent<NPCScript>().animator.SetBool("PanicStand", true);
                }
                else
                {
                    partners[i].GetComponent<AICharacterControl>().target = gameManager.player.transform;
                    partners[i].GetComponent<EnemyAI>().playerDetected = true;
                }

            }
            partnersAlerted = true;
        }
        // Stopping before starting keeps a single pending flee, so repeated hits restart it.
        StopCoroutine("runToSafe");
        isRunToSafe = false;
        StartCoroutine("runToSafe");

        animator.SetBool("StartAnim", false);
        animator.SetBool("PanicStand", true);
        animator.SetTrigger("GetHit");

        if(hm.health>0)
        {
            if (showBlood)
            {
                Instantiate(bloodParticle, new Vector3(transform.position.x + 0.007f, transform.position.y + 1.37f, transform.position.z - 0.13f), Quaternion.identity);
            }
            hm.health -= damage;

            //Audio
            if (getHitAudio.Length > 0)
            {
                GetComponent<AudioSource>().PlayOneShot(getHitAudio[Random.Range(0,getHitAudio.Length)]);
            }
        }

        // isDead makes the death effects run once even when later hits arrive with health already
        // at or below zero.
        if (hm.health<=0 && !isDead)
        {
            // Food is counted before the loops below, so their foodCount comparisons include this
            // kill.
            if (isFood)
            {
                gameManager.AddFood(1);
            }
            StopCoroutine("runToSafe");
            isDead = true;
            gameObject.tag = "Untagged";

            // Equality tests fire only when foodCount matches exactly: with numberOfEnemies1[i] of
            // 3, the object spawns on the kill that takes foodCount from 2 to 3, not on a later
            // one that raises it further. Spawns sit 0.1 above this object.
            for (int i = 0; i < instantiateObject.Length; i++)
            {
                if(instantiateAfter[i]==EnableAfter.AllEnemiesKilled)
                {
                    if(gameManager.foodCount==gameManager.foodRequired)
                    {
                        GameObject g = Instantiate(instantiateObject[i].gameObject);
                        g.transform.position=new Vector3(transform.position.x, transform.position.y+0.1f, transform.position.z);
                        g.SetActive(true);
                    }
                }
                else if(instantiateAfter[i] == EnableAfter.NumberOfEnemies)
                {
                    if(gameManager.foodCount==numberOfEnemies1[i])
                    {
                        GameObject g = Instantiate(instantiateObject[i].gameObject);
                        g.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                        g.SetActive(true);
                    }
                }
                else if (instantiateAfter[i] == EnableAfter.ThisEnemyKilled)
                {
                    GameObject g = Instantiate(instantiateObject[i].gameObject);
                    g.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
                    g.SetActive(true);
                }
            }

            // Same trigger rules as the spawn loop, switching existing objects on with counts from
            // numberOfEnemies2.
            for (int i = 0; i < enableObject.Length; i++)
            {
                if (enableAfter[i] == EnableAfter.AllEnemiesKilled)
                {
                    if (gameManager.foodCount == gameManager.foodRequired)
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.NumberOfEnemies)
                {
                    if (gameManager.foodCount == numberOfEnemies2[i])
                    {
                        enableObject[i].SetActive(true);
                    }
                }
                else if (enableAfter[i] == EnableAfter.ThisEnemyKilled)
                {
                    enableObject[i].SetActive(true);
                }
            }
            // Mirror of the enable loop using DisableAfter and numberOfEnemies4, switching objects
            // off.
            for (int i = 0; i < disableobject.Length; i++)
            {
                if (disableAfter[i] == DisableAfter.AllEnemiesKilledDisableAfter)
                {
                    if (gameManager.foodCount == gameManager.foodRequired)
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.NumberOfEnemiesDisableAfter)
                {
                    if (gameManager.foodCount == numberOfEnemies4[i])
                    {
                        disableobject[i].SetActive(false);
                    }
                }
                else if (disableAfter[i] == DisableAfter.ThisEnemyKilledDisableAfter)
                {
                    disableobject[i].SetActive(false);
                }
            }


            // The agent's speed is zeroed before the agent itself is disabled, and a Rigidbody is
            // made kinematic so physics no longer moves the body.
            animator.SetBool("Dead", true);
            if (GetComponent<RunCirclesNavMesh_alt>())
            {
                GetComponent<RunCirclesNavMesh_alt>().enabled = false;
            }
            if (GetComponent<AICharacterControl>())
            {
                GetComponent<AICharacterControl>().enabled = false;
            }
            if(GetComponent<NavMeshAgent>())
            {
                GetComponent<NavMeshAgent>().speed = 0;
            }
            if(GetComponent<CapsuleCollider>())
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }
            if(GetComponent<NPCScript>())
            {
                GetComponent<NPCScript>().enabled = false;
            }
            if(GetComponent<NavMeshAgent>())
            {
                GetComponent<NavMeshAgent>().enabled = false;
            }
            if(GetComponent<Rigidbody>())
            {
                GetComponent<Rigidbody>().isKinematic = true;
            }
            // Hides the child named radarSprite so the dead object no longer shows that marker.
            s = gameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer _s in s)
            {
                if (_s.transform.name == "radarSprite")
                {
                    _s.transform.gameObject.SetActive(false);
                }
            }

        }
    }
    /// <summary>
    /// Damage of 1000 without blood, lethal for any health up to 1000.
    /// </summary>
    public void CallGetHitFromAnimator()
    {
        GetHit(1000, false);
    }



    /// <summary>
    /// Contact with an object tagged PlayerCar deals the same 1000-damage, no-blood hit.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("PlayerCar"))
        {
            GetHit(1000, false);
        }
    }
}
