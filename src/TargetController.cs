/*
 * Drives the player-controlled leader each frame and places its child chasee object for the mob to
 * follow. Keyboard axes, mouse rays, buttons and an auto-walk direction become ground-snapped
 * moves that avoid blocking colliders. Attack, spread and defend orders swap the unit's idle and
 * running state slots for ordering variants, keep the originals in
 * savedIdleState/savedRunningState and put them back when the order ends; only one saved pair
 * exists at a time. Spread also pushes the mob's separation and target weights, which ease back
 * after release. Coroutines started in Start run the idle timer, the moving flag, and timed dash
 * and slow-down windows that feed speedAdjustment, which GetSpeed multiplies in.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TargetController: MonoBehaviour
{
    readonly float NORMAL_TARGET_WEIGHT = 0.75f;
    /// <summary>
    /// Written to the mob's targetWeight in Start; later values come from Expand and
    /// SetSeparationBackToNormal.
    /// </summary>
    readonly float DISPLACED_TARGET_WEIGHT = 1.75f;
    /// <summary>
    /// Seconds of not holding Expand after which spreading is cleared.
    /// </summary>
    readonly float SEPARATION_BACK_TO_NORMAL_TIME = 1.75f;
    readonly float UNATTENDED_MOUSE_TIME = 5.0f; //In theory it's used to avoid the misuse of the dash feature by keeping the mouse unnatended. Not used right now
    /// <summary>
    /// Tick length of IdleRunningTimer in seconds; Expand also uses it as a rate factor, so weights
    /// move by 0.1 × 5000 = 500 units per second while spreading is held.
    /// </summary>
    readonly float INACTIVE_TIME = 0.1f;

    public Vector3 facingDir;
    protected Actor myActor;
    protected GameObject myChasee;
    protected PlayerManager myPlayerManager;
    /// <summary>
    /// Set while defending; when true, MoveIfUnobstructed ignores every move, auto-walk included.
    /// </summary>
    private bool freezedMovement;
    /// <summary>
    /// Guards Dash so a second dash cannot start until DashRoutine finishes and undoes its speed
    /// multiplier.
    /// </summary>
    private bool isDashing;
    private bool isSpeedDecreased;
    protected bool autoWalk;
    /// <summary>
    /// Not normalized, so its length scales auto-walk speed along with GetSpeed.
    /// </summary>
    private Vector3 autoWalkDir;
    /// <summary>
    /// Set true by mouse movement or chasee displacement; AttractChasee clears it roughly half a
    /// second after the last such input.
    /// </summary>
    public bool moving;
    public bool attacking;
    public bool spreading;
    public bool defending;
    /// <summary>
    /// Lerp factor from 0 to 1; Expand resets it to 0 on each held frame and
    /// SetSeparationBackToNormal advances it once the button is released.
    /// </summary>
    private float separationLerpTime;
    private float separationBackToNormalTimer;
    /// <summary>
    /// Non-null means the unit's idle and running slots currently hold ordering states. Attack,
    /// spread and defend share this one pair, so only the first order in effect saves the
    /// originals.
    /// </summary>
    private IGameState savedIdleState;
    private IGameState savedRunningState;
    private float targetStartValue;
    private float targetLerpTime;
    private LeaderOrderTextBalloon orderTextBaloon;
    private bool isMouseActive;
    private Vector3 previousMousePosition;

    public void Awake() {
        // Runs before Start, so GetSpeed and the GUI calls have a player manager even when another
        // object calls in early.
        myPlayerManager = Singleton<GameManager>.Instance.GetPlayerManager();

    }

	// Use this for initialization
	public virtual void Start () {
        myActor = GetComponent<Actor>();
        // The chasee is a child object centred on the leader; mouse and mob-axis input move it
        // away within GetDisplacementMaxDistance.
        myChasee = GetComponentInChildren<ChaseePrimary>().gameObject;
        myChasee.transform.localPosition = Vector3.zero;
        previousMousePosition = Input.mousePosition;
        // Seeds the last horizontal sign from the unit's facing, so the first horizontal move
        // flips the sprite only if it points the other way.
        if (myActor.unit.horizontalFacing == HorizontalFacingDirection.Right)
        {
            lastDirX = 1.0f;
        }
        else {
            lastDirX = -1.0f;
        }
        // These loops run alongside Update: the idle timer and the moving-flag timer read fields
        // that Update and MoveIfUnobstructed reset.
        StartCoroutine(IdleRunningTimer());
        StartCoroutine(AttractChasee());
        StartCoroutine(UpdateCrowdSound());
        myActor.unit.PushState(myActor.unit.unitStates.idle);
        // The order balloon is parented to the leader so it follows it, and it stays hidden until
        // an order shows one of its parts.
        GameObject orderText =  Instantiate(Singleton<GameManager>.Instance.prefabs.leaderOrderText) as GameObject;
        orderText.transform.position = transform.position;
        orderText.transform.parent = transform;
        orderTextBaloon = orderText.GetComponent<LeaderOrderTextBalloon>();
        orderTextBaloon.HideAll();
        speedAdjustment = 1f;
        // The mob's target weight is set once here; spreading and its easing back later overwrite
        // it.
        Singleton<GameManager>.Instance.GetMob().targetWeight = DISPLACED_TARGET_WEIGHT;
    }

    void OnDestroy() {
        // The balloon was created by this component in Start, so it is destroyed together with it.
        if (orderTextBaloon != null) {
            Destroy(orderTextBaloon.gameObject);
        }
    }

    void LeaderDied()
    {
    }

	// Update is called once per frame
	public virtual void Update () {
        // While auto-walking, all leader input, mouse, items and orders are ignored.
        if (autoWalk)
        {
            MoveIfUnobstructed(transform.position + autoWalkDir * Time.deltaTime * GetSpeed());
        }
        else {
            //LEADER MOVEMENT
            float speed = GetSpeed();

            if (cInput.GetAxis("VerticalLeader") != 0 && cInput.GetAxis("HorizontalLeader") != 0)
            {

                // Diagonal speed is scaled by the fourth root of 2: with a speed of 10, sqrt(100 /
                // 1.414) ≈ 8.41.
                speed = Mathf.Sqrt(GetSpeed()*GetSpeed()/Mathf.Sqrt(2.0f));
            }

            Vector3 motionLeader = Vector3.zero;

            // Positive vertical input moves toward −z and negative toward +z, and vertical motion
            // is 1.4 times faster than horizontal.
            if (cInput.GetAxis("VerticalLeader") > 0)
            {
                motionLeader += Vector3.forward * -speed * 1.4f;
            }
            else if (cInput.GetAxis("VerticalLeader") < 0)
            {
                motionLeader += Vector3.forward * speed * 1.4f;
            }

            if (cInput.GetAxis("HorizontalLeader") > 0)
            {
                motionLeader += Vector3.right * speed;
            }
            else if (cInput.GetAxis("HorizontalLeader") < 0)
            {
                motionLeader += Vector3.right * -speed;
            }

            // Skipping zero motion keeps an idle leader from resetting the idle timer or changing
            // its facing through MoveIfUnobstructed.
            if (motionLeader != Vector3.zero)
            {
                MoveIfUnobstructed(transform.position + motionLeader * Time.deltaTime);
            }

            //MULTITOUCH CODE FOR LEADER MOVEMENT
            if (Input.mousePosition != previousMousePosition)
            {
                // Any change of mouse position since the previous frame counts as activity and
                // restarts the moving window that AttractChasee measures.
                isMouseActive = true;
                moving = true;
                timeToLerp = 0.0f;
            }
            else {
                isMouseActive = false;
            }
            // Stored after the comparison so the next frame compares against this frame's
            // position.
            previousMousePosition = Input.mousePosition;

            // The chasee follows the mouse only during the action phase and only on frames when
            // the mouse moved, so a still mouse leaves keyboard placement alone.
            if (isMouseActive && Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                float distance = 999f;
                if (Physics.Raycast(ray, out hit, distance, Singleton<GameManager>.Instance.groundLayer))
                {
                    // Clamps to a circle around the actor: with a maximum of 5 and a hit 8 units
                    // away, the chasee lands 5 units along the same direction.
                    if (Vector3.Distance(hit.point, myActor.transform.position) > GetDisplacementMaxDistance())
                    {
                        // Restrict mouse position to circle
                        Ray newMousePoint = new Ray(myActor.transform.position, (hit.point - myActor.transform.position));
                        myChasee.transform.position = newMousePoint.GetPoint(GetDisplacementMaxDistance());
                    }
                    else
                    {
                        myChasee.transform.position = hit.point;
                    }
                }
            }

            //CHASEE - SPECIAL MOVEMENT
            Vector3 motionMob = Vector3.zero;
            // Mob axes move the chasee at the displacement speed, with no diagonal scaling, and
            // UpdateChaseeDisplacement clamps the result.
            if (cInput.GetAxis("VerticalMob") > 0)
            {
                motionMob += Vector3.forward * -GetDisplacementSpeed();
            }
            else if (cInput.GetAxis("VerticalMob") < 0)
            {
                motionMob += Vector3.forward * GetDisplacementSpeed();
            }

            if (cInput.GetAxis("HorizontalMob") > 0)
            {
                motionMob += Vector3.right * GetDisplacementSpeed();
            }
            else if (cInput.GetAxis("HorizontalMob") < 0)
            {
                motionMob += Vector3.right * -GetDisplacementSpeed();
            }

            if (motionMob != Vector3.zero)
            {
                UpdateChaseeDisplacement(myChasee.transform.position + motionMob * Time.deltaTime);
            }

            //DASH - MOB ABILITY
            if (cInput.GetButtonDown("Dash"))
            {
                Singleton<GameManager>.Instance.GetMob().Dash();
            }
           
            if (cInput.GetButtonDown("ItemBomb"))
            {
                Singleton<ItemManager>.Instance.Useitem(itemType.Bomb);
            }

            if (cInput.GetButtonDown("ItemShield"))
            {
                Singleton<ItemManager>.Instance.Useitem(itemType.Shield);
            }

            if (cInput.GetButtonDown("ItemHealing"))
            {
                Singleton<ItemManager>.Instance.Useitem(itemType.Healing);
            }        

            if (cInput.GetButtonDown("ItemPhantomMob"))
            {
                Singleton<ItemManager>.Instance.Useitem(itemType.PhantomMob);
            }

            //COMMANDS
            if (cInput.GetButton("Expand"))
            {
                // Called every frame the button is held, so the weights change in proportion to
                // how long it is held.
                Expand();
            }
            else {
                // Runs on every frame Expand is not held, which eases the weights back and
                // eventually clears spreading and the spread states.
                SetSeparationBackToNormal();
            }

            if (cInput.GetButtonDown("Attack"))
            {
                // Start and stop are tied to the press and release edges, so holding the button
                // keeps the auto-attack order active.
                StartAutoAttack();
            }

            if (cInput.GetButtonUp("Attack"))
            {
                StopAutoAttack();
            }

            if (cInput.GetButtonDown("Defend"))
            {
                StartDefend();
            }

            if (cInput.GetButtonUp("Defend"))
            {
                StopDefend();
            }           
        }
	}

    protected void Attack()
    {
        // A helpless leader sends no attack message to the mob.
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.helpless)
        {
            Singleton<GameManager>.Instance.GetMob().PropagateMessage(myActor, "attack");            
        }
    }

    /// <summary>
    /// Starts the attack order: shows the balloon, tells the mob, and swaps the unit's idle and
    /// running slots for the ordering-attack states.
    /// </summary>
    protected void StartAutoAttack() {
        orderTextBaloon.ShowAttack();
        Singleton<GameManager>.Instance.GetMob().PropagateMessage(myActor, "startAutoAttack");
        attacking = true;
        // Saves only when nothing is saved yet, so an active spread's original states are not
        // replaced by ordering states.
        if (savedIdleState == null) {
            savedIdleState = myActor.unit.unitStates.idle;
            savedRunningState = myActor.unit.unitStates.running;
        }
        if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
        {
            myActor.unit.unitStates.idle = myActor.unit.unitStates.orderingAttack;
            myActor.unit.unitStates.running = myActor.unit.unitStates.orderingAttackRunning;
            myActor.unit.SetState(myActor.unit.unitStates.idle);
        }
        // If the unit was running, this compares against the running slot as it was before the
        // swap; if it was idle, the branch above already moved it into orderingAttack, so this
        // branch does not run.
        if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running)
        {
            myActor.unit.unitStates.idle = myActor.unit.unitStates.orderingAttack;
            myActor.unit.unitStates.running = myActor.unit.unitStates.orderingAttackRunning;
            myActor.unit.PushState(myActor.unit.unitStates.running);
        }
        // Balanced by +0.5 in StopAutoAttack.
        myPlayerManager.myGUIManager.SetGUISpeedModifier(-0.5f);
    }

    protected void StopAutoAttack()
    {
        orderTextBaloon.HideAttack();
        if (savedIdleState != null)
        {
            // Restores only when the unit is in an attack-ordering state, so states saved by a
            // spread or defend are left in place.
            if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingAttack || myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingAttackRunning)
            {
                myActor.unit.unitStates.idle = savedIdleState;
                myActor.unit.unitStates.running = savedRunningState;
                savedIdleState = null;
            }
        }
        if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingAttack)
        {
            myActor.unit.SetState(myActor.unit.unitStates.idle);

        }
        // A running unit is put back by setting idle and then pushing running, as StartAutoAttack
        // pushed it.
        if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingAttackRunning)
        {
            myActor.unit.SetState(myActor.unit.unitStates.idle);
            myActor.unit.PushState(myActor.unit.unitStates.running);
        }
        Singleton<GameManager>.Instance.GetMob().PropagateMessage(myActor, "stopAutoAttack");
        attacking = false;
        myPlayerManager.myGUIManager.SetGUISpeedModifier(0.5f);
    }

    protected void StartDefend()
    {
        // Both StartDefend and StopDefend do nothing outside the action phase.
        if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
        {
            orderTextBaloon.ShowDefense();
            Singleton<SoundManager>.Instance.PlaySound("Crowd/sfx_crowd_block", gameObject);
            defending = true;
            //SET EFFECT
            if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.helpless)
            {
                // Defending freezes leader movement until StopDefend unfreezes it; a helpless
                // leader is neither frozen nor changed.
                myActor.unit.StartDefend();
                FreezeMovement();
            }
            Singleton<GameManager>.Instance.GetMob().PropagateMessage(myActor, "startDefend");
        }
    }

    protected void StopDefend()
    {
        if (Singleton<GameManager>.Instance.stateManager.GetCurrentState() == Singleton<GameManager>.Instance.gameStates.actionPhase)
        {
            orderTextBaloon.HideDefense();
            //UNSET EFFECT
            if (savedIdleState != null)
            {
                // Restores saved states only if the unit is currently in its defending state.
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.defending)
                {
                    myActor.unit.unitStates.idle = savedIdleState;
                    myActor.unit.unitStates.running = savedRunningState;
                    savedIdleState = null;
                }
            }
            defending = false;
            if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.helpless)
            {
                myActor.unit.StopDefend();
                UnFreezeMovement();
            }
            Singleton<GameManager>.Instance.GetMob().PropagateMessage(myActor, "stopDefend");
        }
    }

    protected void Expand()
    {
        // A helpless leader cannot spread, so no weights change and the timer is not reset.
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.helpless)
        {
            // The slot swap and the balloon happen once per spread, on the first held frame while
            // nothing is saved.
            if (savedIdleState == null)
            {
                orderTextBaloon.ShowSpread();
                savedIdleState = myActor.unit.unitStates.idle;
                savedRunningState = myActor.unit.unitStates.running;
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.idle)
                {
                    myActor.unit.unitStates.idle = myActor.unit.unitStates.orderingSpread;
                    myActor.unit.unitStates.running = myActor.unit.unitStates.orderingSpreadRunning;
                    myActor.unit.SetState(myActor.unit.unitStates.idle);
                }
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running)
                {
                    myActor.unit.unitStates.idle = myActor.unit.unitStates.orderingSpread;
                    myActor.unit.unitStates.running = myActor.unit.unitStates.orderingSpreadRunning;
                    myActor.unit.PushState(myActor.unit.unitStates.running);
                }
            }
            if (Singleton<GameManager>.Instance.GetMob().separation_Weight < 500) {
                // Grows by 500 × deltaTime per frame: at 60 fps about 8.3 per frame, so about one
                // second of holding from 5 reaches the 500 cap.
                Singleton<GameManager>.Instance.GetMob().separation_Weight += (INACTIVE_TIME * Time.deltaTime * 5000);
            } else {
                Singleton<GameManager>.Instance.GetMob().separation_Weight = 500.0f;
            }
            // Records the current weights as the start values from which SetSeparationBackToNormal
            // eases once the button is released.
            separationStartValue = Singleton<GameManager>.Instance.GetMob().separation_Weight;
            separationLerpTime = 0;

            if (Singleton<GameManager>.Instance.GetMob().targetWeight > 0) {
                // Falls at the same 500-per-second rate and is held at 0 once it goes below zero.
                Singleton<GameManager>.Instance.GetMob().targetWeight -= (INACTIVE_TIME * Time.deltaTime * 5000);
            } else {
                Singleton<GameManager>.Instance.GetMob().targetWeight = 0.0f;
            }
            targetStartValue = Singleton<GameManager>.Instance.GetMob().targetWeight;
            targetLerpTime = 0;
            spreading = true;
            // Reset on every held frame, so the 1.75-second countdown and the 0.05-second grace
            // both start at release.
            separationBackToNormalTimer = 0;
        }

    }

    protected void SetSeparationBackToNormal()
    {
        if (separationLerpTime <= 1.0f)
        {
            // Advances by 5 × deltaTime, so the lerp reaches its default in about 0.2 seconds, for
            // example 12 frames at 60 fps.
            separationLerpTime += Time.deltaTime * 5.0f;
            Singleton<GameManager>.Instance.GetMob().separation_Weight = Mathf.Lerp(separationStartValue, separationDefaultValue, separationLerpTime);
        }
        if (targetLerpTime <= 1.0f)
        {
            targetLerpTime += Time.deltaTime * 5.0f;
            Singleton<GameManager>.Instance.GetMob().targetWeight = Mathf.Lerp(targetStartValue, targetDefaultValue, targetLerpTime);
        }
        
        // spreading stays true for 1.75 seconds after release.
        if (separationBackToNormalTimer < SEPARATION_BACK_TO_NORMAL_TIME)
        {
            separationBackToNormalTimer += Time.deltaTime;
        }
        else
        {
            spreading = false;
        }

        // The 0.05-second grace keeps a one-frame release from undoing the spread states, and the
        // state check leaves states saved by attack or defend in place.
        if (separationBackToNormalTimer >= 0.05 && savedIdleState != null)
        {         
                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingSpread || myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingSpreadRunning)
                {
                    orderTextBaloon.HideSpread();
                    myActor.unit.unitStates.idle = savedIdleState;
                    myActor.unit.unitStates.running = savedRunningState;
                    savedIdleState = null;
                    if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingSpread)
                    {
                        myActor.unit.SetState(myActor.unit.unitStates.idle);
                    }
                    if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingSpreadRunning)
                    {
                        myActor.unit.SetState(myActor.unit.unitStates.idle);
                        myActor.unit.PushState(myActor.unit.unitStates.running);
                    }
                }
        }
    }

    protected void Move(Vector3 forceValue) {
        // Applies force in the actor's local frame, unlike MoveIfUnobstructed, which sets the
        // transform position directly.
        myActor.gameObject.rigidbody.AddRelativeForce(forceValue);
    }

    public void StartAutoWalk(Vector3 dir) {
        autoWalkDir = dir;
        autoWalk = true;
    }

    public void StopAutoWalk() {
        autoWalk = false;
    }

    /// <summary>
    /// Moves the leader to newPosition if the collider centre there is clear and over ground;
    /// otherwise it slides along X alone, then Z alone, for diagonal moves.
    /// </summary>
    protected void MoveIfUnobstructed(Vector3 newPosition)
    {
        if (!freezedMovement) {
            Vector3 deltaMovement = newPosition - transform.position;
            UpdateSpriteOrientation(deltaMovement);
            // Stores the raw per-frame delta, which is not normalized and can be zero.
            facingDir = deltaMovement;
            // Validity is tested at the collider centre moved by the delta, not at the transform
            // pivot.
            Vector3 nextPosition = collider.bounds.center + deltaMovement;

            if (IsPositionValid(nextPosition))
            {
                // If new position is valid, change the mob's position
                transform.position = GetGroundPositionAt(newPosition);
            }
            else
            {
                // Only diagonal moves get the sliding retry; a blocked straight move is simply
                // dropped.
                if (deltaMovement.z != 0 && deltaMovement.x != 0) {

                    Vector3 deltaMovementX = new Vector3(deltaMovement.x, 0, 0);
                    nextPosition = collider.bounds.center + deltaMovementX;

                    if (IsPositionValid(nextPosition))
                    {
                        // If new position in X is valid, change the mob's position in X
                        transform.position = GetGroundPositionAt(transform.position + deltaMovementX);
                    }
                    else
                    {
                        Vector3 deltaMovementZ = new Vector3(0, 0, deltaMovement.z);
                        nextPosition = collider.bounds.center + deltaMovementZ;

                        if (IsPositionValid(nextPosition))
                        {
                            // If new position in Z is valid, change the mob's position in Z

                            transform.position = GetGroundPositionAt(transform.position + deltaMovementZ);
                        }
                    }
                }             
            }
            // Resets the idle timer on every unfrozen call, including blocked ones, so pushing
            // against a wall still counts as moving.
            currentWaitTime = 0;
        }
    }

    private bool IsPositionValid(Vector3 position)
    {
        // The overlap radius is a quarter of the bounds diagonal: bounds of (1, 2, 1) give a
        // magnitude of about 2.45 and a radius of about 0.61.
        Collider[] myCollider = Physics.OverlapSphere(position, collider.bounds.size.magnitude / 4);
        foreach (Collider col in myCollider)
        {
            // Only non-trigger colliders with these tags block; untagged or trigger colliders are
            // ignored.
            if (col.tag == "Building" || col.tag == "Prop" || col.tag == "Enemy" || col.tag == "InvisibleWall")
            {
                if (!col.isTrigger)
                {
                    return false;
                }
            }
        }          

        // With the same bounds the downward ray is about 1.22 long, and a "Ground"-tagged hit is
        // required for the spot to be valid.
        float distance = collider.bounds.size.magnitude / 2;

        // Get all objects hit by the ray cast
        RaycastHit[] hits = Physics.RaycastAll(position, new Vector3(0, -1, 0), distance);

        // Check if there is a ground below the new position
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.tag == "Ground")
            {
                return true;
            }
        }

        return false;
    }

    private Vector3 GetGroundPositionAt(Vector3 position)
    {
        float distance = collider.bounds.size.magnitude / 2;
        // The ray starts a quarter diagonal above the position and reaches the same distance below
        // it, so ground slightly above or below is found.
        Vector3 rayCastPoint = new Vector3(position.x, position.y + distance / 2, position.z);
        // Get all objects hit by the ray cast
        RaycastHit[] hits = Physics.RaycastAll(rayCastPoint, new Vector3(0, -1, 0), distance).OrderBy(h=>h.distance).ToArray();

        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.tag == "Ground")
            {
                return hit.point;
            }
        }
        // With no ground hit the position is returned unchanged.
        return position;
    }

    public void UpdateSpeed(float factor)
    {
        // Scales the shared base speed on the player manager, which changes both GetSpeed and
        // GetBaseSpeed until it is scaled again.
        myPlayerManager.speed *= factor;
    }

    private void UpdateSpriteOrientation(Vector3 dir)
    {
        Actor actor = GetComponent<Actor>();

        if (dir.x != 0.0f)
        {
            // Flips the sprite only when the sign of horizontal motion changes; zero horizontal
            // motion keeps the current facing.
            if (Mathf.Sign(lastDirX) != Mathf.Sign(dir.x))
            {
                if (actor.sprite != null)
                {
                    actor.sprite.FlipX = !actor.sprite.FlipX;
                }
                lastDirX = dir.x;
            }

        }
        bool canFlip = false;
        if (actor.sprite != null)
        {
            // Because the slots may be swapped, setting the running slot can put the unit into
            // orderingAttackRunning or orderingSpreadRunning instead of plain running.
            if (actor.unit.GetCurrentState() == actor.unit.unitStates.idle || actor.unit.GetCurrentState() == actor.unit.unitStates.orderingAttack || actor.unit.GetCurrentState() == actor.unit.unitStates.orderingSpread ||
                (actor.unit.GetCurrentState() == actor.unit.unitStates.orderingAttackRunning && canFlip) || (actor.unit.GetCurrentState() == actor.unit.unitStates.orderingSpreadRunning && canFlip) || (actor.unit.GetCurrentState() == actor.unit.unitStates.running && canFlip))
            {
                actor.unit.SetState(actor.unit.unitStates.running);
            }

        }
    }

    IEnumerator UpdateCrowdSound() {
        yield return null;
    }


    float currentWaitTime = 0.0f;	// Timer used to determine how much time the player is /not/ moving.

    readonly float RUNNING_WAIT_TIME = 0.5f;	// How long the player needs to be idle before playing the idle animation.

    /// <summary>
    /// Counts 0.1 seconds per tick since the last move; after five ticks without MoveIfUnobstructed
    /// resetting it, any running state falls back to the idle slot.
    /// </summary>
    IEnumerator IdleRunningTimer()
    {
        while (true)
        {
            if (currentWaitTime >= RUNNING_WAIT_TIME)
            {

                if (myActor.unit.GetCurrentState() == myActor.unit.unitStates.running || myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingAttackRunning || myActor.unit.GetCurrentState() == myActor.unit.unitStates.orderingSpreadRunning)
                {
                    myActor.unit.SetState(myActor.unit.unitStates.idle);
                }

            }
            currentWaitTime += INACTIVE_TIME;
            yield return new WaitForSeconds(INACTIVE_TIME);
        }
    }

    /// <summary>
    /// Places the chasee at newPosition, or on the circle of maximum radius in the same direction,
    /// then snaps it to the ground and restarts the moving window.
    /// </summary>
    protected void UpdateChaseeDisplacement(Vector3 newPosition)
    {
        float distance = Vector3.Distance(transform.position, newPosition);
        if (distance < GetDisplacementMaxDistance())
        {
            // Displaced target is allowed to go in this direction
            myChasee.transform.position = newPosition;
        } else
        {
            // Displaced target should move on a direction but with the max possible distance from the mob
            myChasee.transform.position = transform.position + (newPosition-transform.position).normalized * GetDisplacementMaxDistance();
        }
        myChasee.transform.position = GetGroundPositionAt(myChasee.transform.position);
        moving = true;
        timeToLerp = 0.0f;
    }

    public float GetDisplacementMaxDistance()
    {
        // The radius grows with camera distance: a camera 30 units away gives 5.
        return Vector3.Distance(Singleton<GameManager>.Instance.GetMyCamera().transform.position, transform.position) / 6.0f;
    }

    public Vector3 GetDisplacementPosition()
    {
        return myChasee.transform.position;
    }

    public void ResetChaseePos() {
        // Sets the world position to the origin, unlike Start, which zeroes the local position.
        myChasee.transform.position = Vector3.zero;
    }


    const float chaseeWaitTime = 0.01f;

    /// <summary>
    /// AttractChasee counts this up to 0.5; starting at 1.0 leaves moving false until the first
    /// input.
    /// </summary>
    float timeToLerp = 1.0f;	// How long it will take to lerp from mob to target.

    /// <summary>
    /// Target weight that SetSeparationBackToNormal eases toward.
    /// </summary>
    float targetDefaultValue = 0.5f;

    float separationStartValue = 5f;
    /// <summary>
    /// Separation weight that SetSeparationBackToNormal eases toward.
    /// </summary>
    float separationDefaultValue = 5f;

    IEnumerator AttractChasee()
    {

        while (true)
        {
            // Adds deltaTime on each resume, so moving stays true for about half a second after
            // the last reset of timeToLerp.
            if (timeToLerp < 0.5f)
            {
                timeToLerp += Time.deltaTime;
            }
            else
            {
                moving = false;
            }
            yield return new WaitForSeconds(chaseeWaitTime);

        }
    }

    public void Dash()
    {
        if (!isDashing)
        {
            StartCoroutine(DashRoutine());
        }
    }

    /// <summary>
    /// Multiplies speed and animation frame rate by speedIncrease for the mob's dash time, then
    /// divides them back out.
    /// </summary>
    IEnumerator DashRoutine()
    {
        myPlayerManager.myGUIManager.SetGUISpeedModifier(2);
    
        Singleton<EffectsManager>.Instance.PlayEffect(Singleton<GameManager>.Instance.prefabs.fxs.unidadCamina, gameObject, Singleton<GameManager>.Instance.GetMob().GetActualDashTime() + 0.5f, false);
        Singleton<SoundManager>.Instance.PlaySound("Crowd/sfx_crowd_dash", gameObject);

        tk2dSpriteAnimator mySpriteAnimator = myActor.sprite.gameObject.GetComponent<tk2dSpriteAnimator>();
        float startingFPS = mySpriteAnimator.ClipFps;
        isDashing = true;
        // Multiplying here and by the inverse at the end keeps any other factors in
        // speedAdjustment, from SpeedUp or a slow-down, in place.
        speedAdjustment *= speedIncrease;
        mySpriteAnimator.ClipFps *= speedIncrease;
        yield return new WaitForSeconds(Singleton<GameManager>.Instance.GetMob().GetActualDashTime());

        //RECOVER ANIM SPEED
        if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.helpless && myActor.unit.GetCurrentState() != myActor.unit.unitStates.dying
            && myActor.unit.GetCurrentState() != myActor.unit.unitStates.flyingAway && myActor.unit.GetCurrentState() != myActor.unit.unitStates.paralyzed)
        {
            // The cooldown bar appears only if the unit ends the dash in a running or other
            // non-idle state; the incapacitated states above get neither the bar nor the reset to
            // idle.
            if (myActor.unit.GetCurrentState() != myActor.unit.unitStates.idle && myActor.unit.GetCurrentState() != myActor.unit.unitStates.orderingAttack
                && myActor.unit.GetCurrentState() != myActor.unit.unitStates.orderingSpread)
            {
                GameObject coolDownBar = Instantiate(Singleton<GameManager>.Instance.prefabs.cooldownBar) as GameObject;
                coolDownBar.transform.parent = myActor.gameObject.transform; //To parent (UnitMobLinkedUnit copy) losses rotation at some point :(
                coolDownBar.transform.localPosition = myActor.GetComponentInChildren<CooldownBarHolder>().gameObject.transform.localPosition;
                tk2dSprite sprite = coolDownBar.GetComponentInChildren<tk2dSprite>();
                StartCoroutine(ScaleDownCoolDownBar(sprite.gameObject)); 
            }

            myActor.unit.SetState(myActor.unit.unitStates.idle);

        }
        speedAdjustment *= 1f / speedIncrease;
        // Restores the frame rate captured before the dash.
        mySpriteAnimator.ClipFps = startingFPS;
        
        if (Singleton<GameManager>.Instance.GetMob().GetPheidippidesMode())
        {
            if (Random.Range(0.0f, 1.0f) <= 1.0f)
            {
                // The second argument is worldIndex × 4 + 2, for example 14 in world 3.
                Singleton<GameManager>.Instance.GetMob().HarmSomeMobsters(1, Singleton<GameManager>.Instance.GetCurrentWorldIndex() * 4f + 2f, UnitTypes.NoType);
            }
        }
        // Cleared only after the full routine, so Dash ignores calls until then.
        isDashing = false;
        myPlayerManager.myGUIManager.SetGUISpeedModifier(-2);
    }

    /// <summary>
    /// Despite its name, it grows the bar's X scale from 0 to its original value over twice the
    /// dash time, then destroys the sprite's parent object.
    /// </summary>
    private IEnumerator ScaleDownCoolDownBar(GameObject coolDownBar) {      
        float lerpTime = 0;
        float targetScale = coolDownBar.transform.localScale.x;
        Vector3 scale = new Vector3(0, 1, 1);
        float startValue = scale.x;
        do {
            // With a dash time of 1 second, lerpTime reaches 1 after 2 seconds of frames.
            lerpTime += Time.deltaTime/(Singleton<GameManager>.Instance.GetMob().GetActualDashTime() * 2);
            scale.x = Mathf.Lerp(startValue, targetScale, lerpTime);
            coolDownBar.transform.localScale = scale;
            yield return null;
        } while(scale.x < targetScale);

        Destroy(coolDownBar.transform.parent.gameObject);
    }

    public void DecreaseSpeed()
    {
        if (!isSpeedDecreased)
        {
            StartCoroutine(DecreaseSpeedRoutine());
        }
    }

    /// <summary>
    /// Halves speedAdjustment for 0.5 seconds and then doubles it back; isSpeedDecreased keeps
    /// calls from stacking.
    /// </summary>
    IEnumerator DecreaseSpeedRoutine()
    {
        isSpeedDecreased = true;
        speedAdjustment *= 1f / speedDecrease;
        yield return new WaitForSeconds(speedReductionTime);
        speedAdjustment *= speedDecrease;
        isSpeedDecreased = false;
    }

    /// <summary>
    /// Scales movement and animation speed together; a matching SpeedDown with the same factor
    /// undoes it.
    /// </summary>
    public void SpeedUp(float increment)
    {
        speedAdjustment *= increment;
        myActor.unit.animationManager.fpsModifier *= increment;
        myActor.unit.animationManager.ResetCurrentAnimFPS();
    }

    public void SpeedDown(float decrement)
    {
        speedAdjustment /= decrement;
        myActor.unit.animationManager.fpsModifier /= decrement;
        myActor.unit.animationManager.ResetCurrentAnimFPS();
    }

    public float GetSpeed()
    {
        // Example: a base speed of 4 during a dash (×4) with a bonus of 1.3 gives 20.8.
        return myPlayerManager.speed * speedAdjustment * speedMobBonusModifier;
    }

    public float GetBaseSpeed()
    {
        return myPlayerManager.speed;
    }

    public float GetDisplacementSpeed() // displacement speed is not affected by speed adjustment
    {
        return myPlayerManager.displacementSpeed * displacementSpeedAdjustment;
    }

    float speedMobBonusModifier = 1.0f;

    /// <summary>
    /// Uses 30 percent of the mob's speed modifier above or below 1: a modifier of 2 gives 1.3, and
    /// 0.5 gives 0.85.
    /// </summary>
    public void SetSpeedMobBonusModifier()
    {
        // Magic formula
        speedMobBonusModifier = 1f + (Singleton<GameManager>.Instance.GetMob().GetSpeedModifier() - 1f) * 0.3f;
    }

    /// <summary>
    /// Blocks MoveIfUnobstructed until UnFreezeMovement is called.
    /// </summary>
    public void FreezeMovement()
    {
        freezedMovement = true;
    }

    public void UnFreezeMovement()
    {
        freezedMovement = false;
    }

    /// <summary>
    /// Only its sign matters; UpdateSpriteOrientation compares signs to decide whether to flip.
    /// </summary>
    float lastDirX = 1;

    float speedAdjustment = 1f; // Multiplicative factor for speed

    float displacementSpeedAdjustment = 1.0f;

    float speedReductionTime = 0.5f;

    /// <summary>
    /// Multiplier for both speed and animation frame rate while dashing.
    /// </summary>
    float speedIncrease = 4f;
    float speedDecrease = 2f; // Divisor factor for speed
}
