/*
 * Drives scene 1 as a player would and checks the gameplay rules: chopping, mining, hunting,
 * patrols, tutorial and car triggers, a zone button and pickups. Helpers send messages by object
 * name, and Enter and Leave call the trigger callbacks directly with the other object's Collider.
 * Counts kept on the GameManager (wood, stone, food) switch scene objects on or off at set values.
 * Timed effects are checked by running the scene clock past a threshold and testing on both sides
 * of it.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a fresh load of scene 1
    /// with the preferences already wiped by the base constructor.
    /// </summary>
    public GameplayTests() => Load(1);

    static GameManager Gm => C<GameManager>("GameManager");
    /// <summary>
    /// Sends GetHit with no argument once per swing; a count of 0 or less sends nothing.
    /// </summary>
    static void Hit(string name, int times)
    {
        for (int i = 0; i < times; i++) Send(name, "GetHit");
    }
    /// <summary>
    /// The other object does not move, so a test chooses exactly who touches the trigger and in
    /// what order.
    /// </summary>
    static void Enter(string trigger, string other) => Send(trigger, "OnTriggerEnter", C<Collider>(other));
    static void Leave(string trigger, string other) => Send(trigger, "OnTriggerExit", C<Collider>(other));

    [Fact]
    public void ChoppingATreeGivesWoodAndFellsIt()
    {
        // Seven hits out of eight leave 1/8 of the tree's health, which the bar shows as 0.125,
        // and the root has no Rigidbody until the tree falls.
        string log = Log(() => Hit("Tree1", 7));
        Assert.Contains("TreeHit plays", log);
        Assert.Equal(0.125f, C<Image>("treeHealthSlider").fillAmount);
        Assert.Null(C<Rigidbody>("TreeRoot1"));

        // The eighth hit fells the tree, adds one wood shown as "1", clears the tree's tag and
        // gives the root a Rigidbody.
        Assert.Contains("TreeFall plays", Log(() => Hit("Tree1", 1)));
        Assert.Equal(1, Gm.woodCount);
        Assert.Equal("1", C<Text>("woodCount_UI").text);
        Assert.Equal("Untagged", O("Tree1").tag);
        // The falling trunk starts with drag 10, which drops to 0 within about a second; the root
        // is switched off between 14.9 and 15.1 seconds after the fall.
        Assert.Equal(10f, C<Rigidbody>("TreeRoot1").drag);
        Wait(1.1f);
        Assert.Equal(0f, C<Rigidbody>("TreeRoot1").drag);
        Wait(13.8f);
        Assert.True(Active("TreeRoot1"));
        Wait(0.2f);
        Assert.False(Active("TreeRoot1"));
    }

    [Fact]
    public void TreeRulesFollowTheWoodCount()
    {
        // The first tree (wood 1) hides Bush and leaves Bridge off; the second (wood 2) shows
        // Bridge and leaves the re-shown Bush alone, so each rule fires only at its own count.
        Hit("Tree1", 8);
        Assert.False(Active("Bush"));
        Assert.False(Active("Bridge"));
        O("Bush").SetActive(true);
        Hit("Tree2", 8);
        Assert.True(Active("Bridge"));
        Assert.True(Active("Bush"));
    }

    [Fact]
    public void MiningStoneGivesStoneByTheStoneCount()
    {
        // Ten hits give one stone and refill the rock to 10, so it can be mined again; the second
        // stone shows Wall, leaves Rubble alone and does not touch wood.
        Hit("Rock", 10);
        Assert.Equal(1, Gm.stoneCount);
        Assert.Equal("1", C<Text>("stoneCount_UI").text);
        Assert.Equal(10f, C<StoneMine>("Rock").stoneHealth);
        Assert.False(Active("Rubble"));
        Assert.False(Active("Wall"));
        O("Rubble").SetActive(true);
        Hit("Rock", 10);
        Assert.Equal(2, Gm.stoneCount);
        Assert.True(Active("Wall"));
        Assert.True(Active("Rubble"));
        Assert.Equal(0, Gm.woodCount);
    }

    [Fact]
    public void AHuntedDeerPanicsFleesAndDies()
    {
        AnimalScript deer = C<AnimalScript>("Deer1");
        Send("Deer1", "StartPanicAfraid");
        // Aiming sets both the targeted flag and the PanicAfraid animator bool; losing aim clears
        // both.
        Assert.True(deer.isTargeted && deer.animator.bools["PanicAfraid"]);
        Send("Deer1", "OutOfAim");
        Assert.False(deer.isTargeted || deer.animator.bools["PanicAfraid"]);

        // A 60-damage hit leaves 40, so the deer starts at 100; the hit alerts the villager and
        // the hunter, who then targets Player.
        Assert.Contains("Deer1 plays Deer1Hit", Log(() => Send("Deer1", "GetHit", 60)));
        Assert.Equal(40, C<HealthManager>("Deer1").health);
        Assert.True(C<NPCScript>("Villager").animator.bools["PanicStand"]);
        Assert.True(C<EnemyAI>("Hunter").playerDetected);
        Assert.Equal("Player", C<AICharacterControl>("Hunter").target.name);
        // Flight starts within 0.1 s and ends within 3 s, by which point the deer is more than 3
        // units from (10, 0, 0).
        Wait(0.1f);
        Assert.True(deer.isRunToSafe);
        Wait(3);
        Assert.False(deer.isRunToSafe);
        Assert.True(Vector3.Distance(new Vector3(10, 0, 0), O("Deer1").transform.position) > 3);

        // A second 60 takes health to -20, killing the deer: one food, no tag, navigation and
        // collider off, radar sprite hidden and a Meat clone dropped.
        Send("Deer1", "GetHit", 60);
        Assert.True(deer.isDead);
        Assert.Equal(1, Gm.foodCount);
        Assert.Equal("Untagged", O("Deer1").tag);
        Assert.False(C<NavMeshAgent>("Deer1").enabled || C<AICharacterControl>("Deer1").enabled || C<CapsuleCollider>("Deer1").enabled);
        Assert.False(Active("radarSprite"));
        Assert.True(GameObject.Find("Meat(Clone)"));
    }

    [Fact]
    public void KillRulesCountEachDeathOnce()
    {
        // Hitting an already dead deer again must not add a second food.
        Send("Deer1", "GetHit", 1000);
        Send("Deer1", "GetHit", 1000);
        Assert.Equal(1, Gm.foodCount);
        Assert.False(Active("Fog"));
        Assert.False(Active("ExitGate"));
        // Fog is re-shown and the meat removed so the second kill shows the food-2 rules: ExitGate
        // appears, Fog stays on and new meat spawns.
        O("Fog").SetActive(true);
        Object.Destroy(GameObject.Find("Meat(Clone)"));
        Assert.Null(GameObject.Find("Meat(Clone)"));

        // Deer2 dies from the car entering its trigger, not from GetHit.
        Enter("Deer2", "PlayerCar");
        Assert.Equal(2, Gm.foodCount);
        Assert.True(Active("ExitGate"));
        Assert.True(Active("Fog"));
        Assert.True(GameObject.Find("Meat(Clone)"));
    }

    [Fact]
    public void PartnersAreAlertedOnce()
    {
        Send("Deer1", "GetHit", 10);
        // After the first alert, both partners are reset by hand; a second hit must not alert them
        // again.
        C<NPCScript>("Villager").animator.SetBool("PanicStand", false);
        C<EnemyAI>("Hunter").playerDetected = false;
        Send("Deer1", "GetHit", 10);
        Assert.False(C<NPCScript>("Villager").animator.bools["PanicStand"]);
        Assert.False(C<EnemyAI>("Hunter").playerDetected);
    }

    [Fact]
    public void AGuardAtTheSafePointTakesThePlayerAsTarget()
    {
        // With safe point 0 forced, two seconds after the hit the guard Safe2 has detected and
        // targets Player, and Deer2 has no target left.
        C<AnimalScript>("Deer2").currentSafePoint = 0;
        Send("Deer2", "GetHit", 10);
        Wait(2);
        Assert.True(C<EnemyAI>("Safe2").playerDetected);
        Assert.Equal("Player", C<AICharacterControl>("Safe2").target.name);
        Assert.Null(C<AICharacterControl>("Deer2").target);
    }

    [Fact]
    public void AFleeingAnimalPicksAnotherSafePoint()
    {
        AnimalScript deer = C<AnimalScript>("Deer2");
        // Over five calls in a row, each pick must differ from the previous one and must become
        // the AICharacterControl target.
        for (int i = 0; i < 5; i++)
        {
            int before = deer.currentSafePoint;
            deer.RunToSafePoint();
            Assert.NotEqual(before, deer.currentSafePoint);
            Assert.Same(deer.safePoints[deer.currentSafePoint], C<AICharacterControl>("Deer2").target);
        }
    }

    [Fact]
    public void HittingAProtectedAnimalFailsTheLevel()
    {
        // A single 1-damage hit on the Cow is enough: the failed panel shows after about a second
        // and no food is added.
        Send("Cow", "GetHit", 1);
        Wait(1.1f);
        Assert.True(Active("LevelFailedPanel"));
        Assert.Equal(0, Gm.foodCount);
    }

    [Fact]
    public void AWolfBitesATaggedPlayerOncePerAttack()
    {
        vTopDownController player = C<vTopDownController>("Player");
        // Two contacts in one attack cost 10 health only once; re-arming hitting lets one more
        // bite land, and a PlayerCar contact does not use it up.
        Enter("WolfBite", "Player");
        Enter("WolfBite", "Player");
        Assert.Equal(90, player.currentHealth);
        C<WildAnimal>("Wolf").hitting = true;
        Enter("WolfBite", "PlayerCar");
        Assert.True(C<WildAnimal>("Wolf").hitting);
        Enter("WolfBite", "Player");
        Assert.Equal(80, player.currentHealth);
    }

    [Fact]
    public void APatrolWalksTheWaypointsAndHoldsWhenThePlayerIsDetected()
    {
        RunCirclesNavMesh_alt patrol = C<RunCirclesNavMesh_alt>("Hunter");
        // From its start position, the hunter reaches waypoint 1 by 1.1 s and 2 by 6.5 s, then
        // wraps to 0 by 10.5 s; once the player is detected, it stays at 0 for 10 s.
        Wait(1.1f);
        Assert.Equal(1, patrol.currentWaypoint);
        Wait(5.4f);
        Assert.Equal(2, patrol.currentWaypoint);
        Wait(4);
        Assert.Equal(0, patrol.currentWaypoint);
        C<EnemyAI>("Hunter").playerDetected = true;
        Wait(10);
        Assert.Equal(0, patrol.currentWaypoint);

        // Starting away from the first waypoint, it walks there (6 s) before it waits and moves on.
        Scenes.Load(1);
        O("Hunter").transform.position = new Vector3(-10, 0, 2);
        patrol = C<RunCirclesNavMesh_alt>("Hunter");
        Wait(6);
        Assert.Equal(0, patrol.currentWaypoint);
        Wait(1.2f);
        Assert.Equal(1, patrol.currentWaypoint);
    }

    [Fact]
    public void APatrolStopsAtItsStopPointOrTheEndOfItsRoute()
    {
        RunCirclesNavMesh_alt patrol = C<RunCirclesNavMesh_alt>("Hunter");
        // A stop point of 2 disables the patrol within 4 s while it is aimed at WP3; a plain end
        // of route disables it within 12 s with no target and a kinematic body; with destroy set,
        // the Hunter object is gone instead.
        patrol.repeatWaypoints = false;
        patrol.allowStop = true;
        patrol.stopWaypoint = 2;
        Wait(4);
        Assert.False(patrol.enabled);
        Assert.Equal("WP3", patrol.aicc.target.name);

        Load(1);
        patrol = C<RunCirclesNavMesh_alt>("Hunter");
        patrol.repeatWaypoints = false;
        Wait(12);
        Assert.False(patrol.enabled);
        Assert.Null(patrol.aicc.target);
        Assert.True(C<Rigidbody>("Hunter").isKinematic);

        Load(1);
        C<RunCirclesNavMesh_alt>("Hunter").repeatWaypoints = false;
        C<RunCirclesNavMesh_alt>("Hunter").destroy = true;
        Wait(12);
        Assert.Null(O("Hunter"));
    }

    [Fact]
    public void TutorialTriggerOpensTheTipAndPagesItsText()
    {
        // The player entering shows the tip and marker and sets the controller's timeScale to 0;
        // the car entering and then leaving does not hide the marker.
        Enter("TutorialTrigger", "Player");
        Assert.True(Active("TipPopup") && Active("Marker"));
        Assert.Equal(0f, C<vTopDownController>("Player").timeScale);
        Enter("TutorialTrigger", "PlayerCar");
        Leave("TutorialTrigger", "PlayerCar");
        Assert.True(Active("Marker"));

        // Each call pages to the next point; once the last point is up, a further call logs no
        // exception, keeps that text and hides Next.
        Send("TutorialTrigger", "UpdatePointText");
        Assert.Equal("Chop them for wood.", C<Text>("TipPanel/PointText").text);
        Assert.True(Active("TipPanel/Next"));
        Send("TutorialTrigger", "UpdatePointText");
        Assert.DoesNotContain("Exception", Log(() => Send("TutorialTrigger", "UpdatePointText")));
        Assert.Equal("Build the bridge.", C<Text>("TipPanel/PointText").text);
        Assert.False(Active("TipPanel/Next"));

        Leave("TutorialTrigger", "Player");
        Assert.False(Active("Marker"));
        // With disableOnTriggerEnter set, entering switches the trigger object itself off.
        C<TriggerActionScript>("TutorialTrigger").disableOnTriggerEnter = true;
        Enter("TutorialTrigger", "Player");
        Assert.False(Active("TutorialTrigger"));
    }

    [Fact]
    public void CarTriggerHandsOverTheDoorAndTypesItsText()
    {
        // The car entering swaps the door buttons and hands the exit button the car's doorCollider
        // as currentCar; leaving swaps the buttons back.
        Enter("CarTrigger", "PlayerCar");
        Assert.True(Active("ExitCarDoor_UI"));
        Assert.False(Active("EnterCarDoor_UI"));
        Assert.Same(O("PlayerCar/doorCollider"), C<CarDoorButton>("ExitCarDoor_UI").currentCar);

        // The text is typed out: only its first letter right after the call, and the full line by
        // 2 s.
        Send("CarTrigger", "UpdatePointText");
        Assert.Equal("G", C<Text>("CarTipPanel/PointText").text);
        Wait(2);
        Assert.Equal("Get out at the door.", C<Text>("CarTipPanel/PointText").text);
        Assert.False(Active("CarTipPanel/Next"));

        Leave("CarTrigger", "PlayerCar");
        Assert.False(Active("ExitCarDoor_UI"));
        Assert.True(Active("EnterCarDoor_UI"));
    }

    [Fact]
    public void SpecialButtonIsOnWhileItsTargetIsInTheZone()
    {
        Button special = C<Button>("SpecialBtn");
        // The Player is not one of the zone's targets; the button stays on while either deer is
        // inside and goes off only when the last one leaves.
        Enter("SpecialZone", "Player");
        Assert.False(special.interactable);
        Enter("SpecialZone", "Deer1");
        Enter("SpecialZone", "Deer2");
        Leave("SpecialZone", "Deer1");
        Assert.True(special.interactable);
        Leave("SpecialZone", "Deer2");
        Assert.False(special.interactable);
    }

    [Fact]
    public void MoneyIsPickedUpByThePlayer()
    {
        // The car does not collect money; the player does, with a sound on the player's
        // AudioSource, and the Money object is destroyed.
        Enter("Money", "PlayerCar");
        Assert.NotNull(O("Money"));
        Assert.Contains("AudioSource Player plays", Log(() => Enter("Money", "Player")));
        Assert.Null(O("Money"));
    }
}
