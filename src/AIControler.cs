/*
 * Drives one enemy character: each frame it picks a target (the player, or a shelter door), chases
 * it through a CharacterController, attacks when close, and switches between walk and run by
 * distance. Start must run first, since it caches the CharacterController and Animation components
 * and, for the Zombie type, rolls speed and gait. Hit lowers health and either locks movement for
 * a hit reaction or calls Dead, which disables colliders and schedules destruction. Timed Invoke
 * calls clear the avoidObject and getHitLock flags, and PlaySound keeps one AudioSource from
 * restarting the same clip every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class AIControler : MonoBehaviour
{
    public float Speed = 5.0f;
    public float Gravity = 20.0f;
    public float health = 100.0f;

    public GameObject[] deadbody;

    public float attackDistance = 3;
    public float attackDistanceWhenPlayerInTheCar = 4;
    public float runDistance = 20;
    public Transform followObject;

    float walkSpeed;
    float runSpeed;
    float movingSpeed;

    CharacterController characterController;
    Animation animation;
    Vector3 deltaPosition;
    Vector3 moveSpeed;
    bool isAlive = true;
    public int counter = 0;
    public AnimationClip[] attackAnimationClips;
    public AnimationClip walkAnimationClip;
    public AnimationClip shambleAnimationClip;
    public AnimationClip crawlAnimationClip;
    public AnimationClip runningAnimationClip;
    public AnimationClip getHitAnimationClip;
    AnimationClip movingAnimationClip;
    public RadarController radarController;

    public Image radarPoint;

    public Light nightVisionLight;
    public GameObject DeathEffect;

    public AudioClip attackSound;
    public AudioClip walkingSound;
    public AudioClip startRunningSound;
    public AudioClip deathSound;

    public NightVisionController nightVisionController;

    public bool avoidingObject = false;
    public bool inShelter = false;
    public Shelter shelter;
    public bool hitDoor = false;

    public bool running = false;
    public bool getHitLock = false;
    public bool activateRunAfterHit = false;
    public BoxCollider ZombieHeadCollider;
    public VehicleController VehiceController;
    public Assets.ZombieType ZombieType;
    public MovingType movingType;

    private RaycastHit hit;

    AS_ActionCamera actioncam;
    AS_RagdollReplace ragdollReplace;

    Vector3 velositydamage;

    // Use this for initialization
    void Start()
    {
        characterController = this.GetComponent<CharacterController>();
        animation = this.GetComponent<Animation>();

        // Only the Zombie type gets a randomized speed and gait; other types keep walkSpeed at
        // zero and run at a fixed 5, because Walk returns early for them.
        if (ZombieType == Assets.ZombieType.Zombie)
            InitializeCharacter();
        else
        {
            runSpeed = 5;
        }
        radarController.ActivateRadarPoint(radarPoint);
    }

    void Update()
    {
        // Casts 2 units straight ahead from one unit above the pivot; only a hit tagged "Terrian"
        // starts an avoidance turn.
        if (Physics.Raycast(transform.position + Vector3.up, transform.TransformDirection(Vector3.forward), out hit, 2) &&
            hit.transform.tag == "Terrian")
            AvoidObject();


        //If hitting door - get to the door
        if (!hitDoor && shelter != null)
        {
            // While the player is inside the shelter the door becomes the target; once hitDoor is
            // set, or without a shelter, the player is chased directly.
            if (shelter.PlayerInShelter)
                followObject = shelter.shelterDoor;
            else
                followObject = Game.GameController.Player;
        }
        else
        {
            followObject = Game.GameController.Player;
        }

        nightVisionLight.enabled = nightVisionController.nightVisionActive;
        if (isAlive)
        {
            radarController.ShowOnRadar(gameObject.transform.position, radarPoint);
            // Both checks use squared distance, so attackDistance 3 triggers within about 1.73
            // units and the in-car value 4 within 2 units. Returning skips Move, so the character
            // stands still while attacking, and the hit callback fires again on every such frame.
            if (VehiceController.isPlayerInCar)
            {
                if ((Game.GameController.Player.position - transform.position).sqrMagnitude < attackDistanceWhenPlayerInTheCar)
                {
                    AttackCar();
                    return;
                }
            }
            else if ((Game.GameController.Player.position - transform.position).sqrMagnitude < attackDistance)
            {
                AttackPlayer();
                return;
            }
            // Move uses the movingSpeed left by the previous frame's Run or Walk, so a speed
            // change takes effect one frame later.
            Move();

            // Squared distance again: runDistance 20 means running starts within about 4.47 units.
            // After any hit on a non-Zombie type, activateRunAfterHit keeps it running at every
            // range.
            if ((Game.GameController.Player.position - transform.position).sqrMagnitude < runDistance || activateRunAfterHit)
            {
                Run();
            }
            else
            {
                Walk();
            }
        }
    }

    private void PlaySound(AudioClip audioClip, bool loop = false)
    {
        // Comparing the assigned clip, not the play state, stops per-frame calls from restarting
        // the sound; a clip that has finished plays again only after a different clip was assigned
        // in between.
        if (GetComponent<AudioSource>().clip == audioClip)
            return;

        GetComponent<AudioSource>().loop = loop;
        GetComponent<AudioSource>().clip = audioClip;
        GetComponent<AudioSource>().Play();
    }

    private void Run()
    {
        // During the 0.5 second hit reaction, the hit animation and current speed are left alone.
        if (getHitLock)
            return;
        PlaySound(startRunningSound);
        animation.CrossFade(runningAnimationClip.name);
        movingSpeed = runSpeed;
    }

    private void Walk()
    {
        if (getHitLock || ZombieType != Assets.ZombieType.Zombie)
            return;
        PlaySound(walkingSound, true);
        animation.CrossFade(movingAnimationClip.name);
        movingSpeed = walkSpeed;
    }

    void InitializeCharacter()
    {
        // Float Random.Range includes both ends: with Speed 5, walkSpeed falls in 4.5 to 5.5 and
        // runSpeed in 6.5 to 7.5.
        walkSpeed = Random.Range(Speed - 0.5f, Speed + 0.5f);
        runSpeed = walkSpeed + 2;
        // The integer overload excludes the upper bound, so the roll yields 0, 1 or 2, matching
        // the three MovingType values.
        movingType = (MovingType) Random.Range(0, 3);

        switch (movingType)
        {
            case MovingType.Walk:
                movingAnimationClip = walkAnimationClip;
                break;
            case MovingType.Shamble:
                movingAnimationClip = shambleAnimationClip;
                break;
            case MovingType.Crawl:
                movingAnimationClip = crawlAnimationClip;
                break;
        }
        animation.clip = movingAnimationClip;
        animation.Play();
    }

    public enum MovingType
    {
        Walk,
        Shamble,
        Crawl,
    }
    void Attack()
    {
        PlaySound(attackSound);
        // Slows to a crawl while the attack clip plays; the queued running clip follows once the
        // attack finishes.
        movingSpeed = 0.3f;
        animation.CrossFade(attackAnimationClips[0].name);
        animation.CrossFadeQueued(runningAnimationClip.name);
    }

    void AttackPlayer()
    {
        Attack();
        Game.GameController.ZombieHitsPlayer();
    }

    void AttackCar()
    {
        Attack();
        Game.GameController.ZombieHitsTheCar();
    }

    void AvoidObject()
    {
        if (inShelter)
            return;
        if (avoidingObject)
            return;
        avoidingObject = true;
        // The avoidingObject flag allows just one 45 degree turn per avoidance; Move then goes
        // straight along the new forward until ReturnToFollow clears the flag after 2 seconds.
        transform.Rotate(transform.up, 45);
        Invoke("ReturnToFollow", 2);
    }

    public void ReturnToFollow()
    {
        avoidingObject = false;
    }

    public void Hit(Vector3 hitVector, float damage, Assets.DeathInfo deathInfo)
    {
        if (!isAlive)
            return;
        // A head shot forces 200 damage, twice the default health of 100, so it kills in one hit.
        if (deathInfo.WasHeadShot)
            damage = 200;
        deathInfo.ZombieType = ZombieType;

        if (ZombieType != Assets.ZombieType.Zombie)
            activateRunAfterHit = true;

        // Blood appears on screen only when the hit lands within about 3.87 units of the player
        // (squared distance 15).
        if (Vector3.SqrMagnitude(transform.position - Game.GameController.Player.position) < 15)
            Game.GameController.OpponentBloodOnScreenSystem.CreateRandomBlood();

        if (health > 0)
        {
            health -= damage;
        }

        // With health 100 and damage 30, health drops to 70 and the hit branch runs; the fourth
        // such hit brings it to -20 and the kill is registered with badges, quests and round stats
        // before Dead.
        if (health <= 0)
        {
            isAlive = false;
            Game.BadgesController.IncreseProgressToCompletBadge(deathInfo);
            Game.QuestController.RegisterQuestEvent(deathInfo);
            Game.RoundStatsController.RegisterZombieKilled(deathInfo);
            Dead(0, hitVector);
        }
        else if (movingType != MovingType.Crawl)
        {
            animation.CrossFade(getHitAnimationClip.name);
            getHitLock = true;
            Invoke("UnlockGetHitLock",0.5f);


        }
    }

    void UnlockGetHitLock()
    {
        getHitLock = false;
    }

    void Move()
    {
        if (avoidingObject)
        {
            moveSpeed = transform.forward * movingSpeed;
            moveSpeed.y -= Gravity * Time.deltaTime;
            characterController.Move(moveSpeed * Time.deltaTime);
        }
        else
        {
            // The heading toward the target is refreshed only on the ground; in the air the last
            // horizontal velocity is kept and gravity keeps accumulating in moveSpeed.y until the
            // next grounded frame rebuilds the vector.
            if (characterController.isGrounded)
            {
                deltaPosition = followObject.transform.position - transform.position;
                // Flattening before Normalize keeps the character upright and its speed
                // independent of height difference.
                deltaPosition.y = 0;
                deltaPosition.Normalize();
                transform.forward = deltaPosition;
                moveSpeed = deltaPosition * movingSpeed;
            }
            moveSpeed.y -= Gravity * Time.deltaTime;
            characterController.Move(moveSpeed * Time.deltaTime);
        }
    }



    public void Dead(int index, Vector3 hitVector, bool withCar = false)
    {
        if (withCar)
        {
            Game.RoundStatsController.RegisterZombieKilledWithCar();
            VehiceController.ApplyDamage(2);
        }
        // Disabling the head collider and controller stops further hits and movement; the object
        // itself is destroyed 3 seconds later, leaving time for the fall animation and death
        // effect.
        isAlive = false;
        ZombieHeadCollider.enabled = false;
        characterController.enabled = false;
        PlaySound(deathSound);
        animation.CrossFade("fallBack");
        Destroy(radarPoint.gameObject);
        DeathEffect.SetActive(true);
        Game.GameController.AddPoints();


     
        Destroy(this.gameObject, 3);
    }

    /// <summary>
    /// Copies pose from one hierarchy onto another with the same bone names, matching each dst
    /// child to a src child by name; dst children without a match keep their pose.
    /// </summary>
    public void CopyTransformsRecurse(Transform src, GameObject dst, Vector3 hitVector)
    {
        dst.transform.position = src.position;
        dst.transform.rotation = src.rotation;

        if (ragdollReplace)
            if (ragdollReplace.GetComponent<Rigidbody>())
            {
                ragdollReplace.GetComponent<RagdollForce>().startingVelocity = hitVector;
            }
        foreach (Transform child in dst.transform)
        {
            Transform curSrc = src.Find(child.name);
            if (curSrc)
            {
                CopyTransformsRecurse(curSrc, child.gameObject, hitVector);
            }
        }
    }

    

}
