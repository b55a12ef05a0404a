/*
 * Moves the cat as a platformer on a Rigidbody2D. Update handles key edges (jump press, jump
 * release, key releases), while FixedUpdate applies held movement input, idle detection and
 * horizontal damping. A jump checks the ground with two overlap circles and starts a coroutine
 * that follows the airborne phase until landing, driving the fall and landing animations and
 * clearing isJumping, which CatController reads. Gravity is lighter while rising and is restored
 * when the jump key is released, so the jump height varies with how long the key is held.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

[Serializable]
public class Controller2D : MonoBehaviour {
    /// <summary>
    /// Velocity added per physics step while a move key is held, halved inside Move.
    /// </summary>
    [SerializeField] public float speed = 1.0f;
    /// <summary>
    /// Held input stops adding speed once the absolute value of velocity.x reaches this;
    /// CatController raises it during pie boosts.
    /// </summary>
    [SerializeField] public float maxSpeed = 4.0f;
    /// <summary>
    /// Upward velocity added at takeoff; CatController increases it on Love pickups.
    /// </summary>
    [SerializeField] public float jumpHieght = 8.0f;
    [SerializeField] private KeyCode jumpKey = KeyCode.Space;
    [SerializeField] private KeyCode moveLeftKey = KeyCode.A;
    [SerializeField] private KeyCode moveRightKey = KeyCode.D;
    [SerializeField] private KeyCode downKey = KeyCode.S;
    [SerializeField] private CatController catController;
    [SerializeField, Range(0, 1)] private float playerGroundFriction = 0.05f;
    private PhysicsMaterial2D playerPhisicMatirial;
    [SerializeField, Range(0, 1)] private float playerBounc;
    /// <summary>
    /// Fraction of horizontal velocity kept each physics step while not moving; a speed of 4
    /// becomes 2.88, then about 2.07.
    /// </summary>
    [SerializeField, Range(0, 1)] private float playerFoutiness = 0.72f;
    private Rigidbody2D rb;
    [SerializeField] private float gravityForceWhenJumping = 2;
    [SerializeField] private float idelGravityForce = 4;
    [SerializeField] private float groundChckYOffcet = -0.5f;
    [SerializeField] private float rightOffset = 0.5f;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private GameObject walkAnim;
    [SerializeField] private GameObject jumpAnim;
    [SerializeField] private GameObject downAnime;
    [SerializeField] private GameObject fallAnim;
    [SerializeField] private GameObject stopWalkingAnim;
    [SerializeField] private GameObject idleAnim;
    [SerializeField] private GameObject jumpEnd;
    public bool isMoving = false;
    public bool isJumping;
    /// <summary>
    /// False while down is held; Move then still flips the facing but adds no velocity.
    /// </summary>
    public bool canMove = true;
    /// <summary>
    /// Turned off briefly after landing so IdleCheck cannot replace the landing animation.
    /// </summary>
    public bool allowIdle = true;

    private void Awake() {
        // Edits the shared material asset, so the friction and bounce values reach every collider
        // that uses it.
        playerPhisicMatirial = GetComponent<Collider2D>().sharedMaterial;
        playerPhisicMatirial.friction = playerGroundFriction;
        playerPhisicMatirial.bounciness = playerBounc;
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = idelGravityForce;
    }

    void Start() {

    }

    private enum animStates { walk, jump, down, fall, stop, idle, jumpEnd }

    /// <summary>
    /// Turns on the animation object that matches the state and turns off the other six.
    /// </summary>
    private void SetAnim(animStates animState) {
        if(animState == animStates.walk) walkAnim.active = true;
        else walkAnim.active = false;

        if (animState == animStates.jump) jumpAnim.active = true;
        else jumpAnim.active = false;

        if (animState == animStates.down) downAnime.active = true;
        else downAnime.active = false;
        
        if (animState == animStates.fall) fallAnim.active = true;
        else fallAnim.active = false;
        
        if (animState == animStates.stop) stopWalkingAnim.active = true;
        else stopWalkingAnim.active = false;


        if (animState == animStates.idle) idleAnim.active = true;
        else idleAnim.active = false;
        
        if (animState == animStates.jumpEnd) jumpEnd.active = true;
        else jumpEnd.active = false;




    }

    private void FixedUpdate() {
        // Idle is checked before input, so a move in the same step replaces idle with walk.
        IdleCheck();
        // isMoving is cleared only when a move key is released, so damping applies after release
        // and not while a key is held.
        if (!isMoving) {
            StopMoving();
        }

        CheckForInput();
    }

    private void Update() {
        // Release edges are also read in Update because GetKeyUp is reported per frame, and
        // FixedUpdate may run zero or several times in a frame.
        if (Input.GetKeyUp(moveLeftKey) || Input.GetKeyUp(moveRightKey)) {
            isMoving = false;
            SetAnim(animStates.stop);
        }

        if (Input.GetKeyUp(downKey)) {
            canMove = true;
        }

        if (Input.GetKeyDown(jumpKey)) {

            Jump();
        }

        //jump cut
        if (Input.GetKeyUp(jumpKey)) {

            StopJumping();
        }
    }

    private void IdleCheck() {
            if (rb.velocity.magnitude < 0.05f && allowIdle) {
                SetAnim(animStates.idle);

            }
    }
    private void CheckForInput() {
        // Acceleration is added only below maxSpeed; if both keys are held, left wins.
        if (Mathf.Abs(rb.velocity.x) < maxSpeed) {
            if (Input.GetKey(moveLeftKey)) {
                Move(-1);
                isMoving = true;
            }
            else if (Input.GetKey(moveRightKey)) {
                Move(1);
                isMoving = true;
            }
        }
        if (Input.GetKeyUp(moveLeftKey) || Input.GetKeyUp(moveRightKey)) {
            isMoving = false;
            SetAnim(animStates.stop);
        }
        if (Input.GetKey(downKey)) {
            SetAnim(animStates.down);
            canMove = false;
        }

        if (Input.GetKeyUp(downKey)) {
            canMove = true;
        }
    }

    //========= Functions ========/
    private void Move(float amm) {
        if (canMove) {
            // For example, speed 1 adds 0.5 per physics step, which brings the cat from rest to
            // maxSpeed 4 in about 8 steps if nothing slows it.
            rb.velocity += Vector2.right * speed * 0.5f * amm;
            if (isJumping == false) SetAnim(animStates.walk);
        }
        // Facing is flipped by mirroring the x scale; CornerControl takes its ray direction from
        // this sign.
        if (amm > 0) {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }



    private void StopMoving() {
        rb.velocity = new Vector2(rb.velocity.x * playerFoutiness, rb.velocity.y);
    }

    private void Jump() {
        if (CanJump()) {
            // Adds to the current vertical velocity rather than setting it.
            rb.velocity += Vector2.up * jumpHieght;
            StartCoroutine(OnJump());
            isJumping = true;
            catController.PlaySound(6);
        }

        //adjust gravity
        if (rb.velocity.y > 0) {
            rb.gravityScale = gravityForceWhenJumping;
            SetAnim(animStates.jump);
        }
        else {
            StopJumping();
            SetAnim(animStates.fall);
        }
    }

    /// <summary>
    /// Restores the heavier idle gravity; it is called on jump release to cut the rise short, and
    /// from Jump while falling.
    /// </summary>
    private void StopJumping() {
        rb.gravityScale = idelGravityForce;
    }

    private bool CanJump() {
        if (IsOnGround()) {
            return true;
        }
        return false;
    }

    private bool IsOnGround() {
        // Probes with radius 0.15 below the centre, first on the right and then on the left; with
        // the defaults the circles sit at (0.5, -0.5) and (-0.5, -0.5), so standing on either edge
        // counts as grounded.
        Collider2D rightGround = Physics2D.OverlapCircle((Vector2) transform.position + (Vector2.up * groundChckYOffcet)+(Vector2.right*rightOffset), 0.15f, groundLayer);
        if (rightGround) {
            return true;
        }
        Collider2D leftGround = Physics2D.OverlapCircle((Vector2)transform.position + (Vector2.up * groundChckYOffcet) + (Vector2.right * -rightOffset), 0.15f, groundLayer);
        if (leftGround) {
            return true;
        }
        // The debug lines are drawn only when both probes miss.
        Debug.DrawLine((Vector2)transform.position, (Vector2)transform.position + (Vector2.up * groundChckYOffcet) + (Vector2.right * rightOffset), Color.yellow, 1f);
        Debug.DrawLine((Vector2)transform.position, (Vector2)transform.position + (Vector2.up * groundChckYOffcet) + (Vector2.right * -rightOffset), Color.yellow, 1f);
        return false;
    }

    IEnumerator OnJump() {
        // The 0.1-second wait lets the cat leave the ground first; otherwise the first check would
        // still find ground and the loop would end at once.
        yield return new WaitForSeconds(0.1f);
        while (!IsOnGround()) {
            Debug.Log("fallll");
            if (rb.velocity.y < 0) SetAnim(animStates.fall);

            // Checks once per frame until a probe finds ground again.
            yield return new WaitForEndOfFrame();
        }

        // Idle is blocked for 0.1 seconds so jumpEnd is shown before IdleCheck can switch to idle.
        allowIdle = false;
        SetAnim(animStates.jumpEnd);
        yield return new WaitForSeconds(0.1f);
        allowIdle = true;

        // Cleared only after landing, which stops CatController from calling CornerControl.
        isJumping = false;
        catController.PlaySound(8);



    }
}
