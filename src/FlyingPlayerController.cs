/*
 * Moves a player that can stand, carry and fly, by translating its parent object while static
 * EasyJoystick events set intent flags. Joystick move events set isFlyUp and isFlyDown, footstep
 * sounds and animator parameters, and Update reads those flags each frame to pick a flight move
 * and tilt the player through xRotation. A downward raycast distance, with 1 unit as the
 * threshold, switches playerCurrentState between standing, flying and carryingSolider. Public
 * methods switch modes, and JumPlayer blocks joystick input for 0.5 s through Invoke before
 * MovePlayer restores ground settings.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.UI;


public class FlyingPlayerController : MonoBehaviour {

    public EasyJoystick joy;
    /// <summary>
    /// Last joystick axis values, reset to 0 when the stick is released.
    /// </summary>
    private float joyStickValueY = 0;
    private float joyStickValueX = 0;
    /// <summary>
    /// Guards so the walk and run clips start once per gesture rather than on every move event;
    /// StopMovementSound and PlayMovementSound clear both.
    /// </summary>
    private bool onlyOnceWalk = false;
    private bool onlyOnceRun = false;
    public AudioSource audioSource;
    public Animator playerAnimator;
    public AudioClip walkSound;
    public AudioClip runSound;
    public bool isStartFlying = false;
    public CharacterController characterController;
    public SmoothFollow mainCamera;

    /// <summary>
    /// Every flight move and the jump ease this toward 15 at 2.5 per second, so from the default 10
    /// it reaches 15 after 2 seconds.
    /// </summary>
    public float upwardThrust = 10f;
    public float fowardThrust = 10f;
    float camXRotation = 0f;
    /// <summary>
    /// Pitch in degrees applied to this object's local X rotation, eased by SetRotation and
    /// ResetPlayer.
    /// </summary>
    private float xRotation = 0f;

    public GameObject playerParent;
    public GameObject inHandPlayer;

    RaycastHit hit;
    /// <summary>
    /// Distance from the latest downward ray hit; if the ray misses, the previous value is kept.
    /// </summary>
    private float distanceToGround = 0;
    bool isFlyUp = false;
    bool isFlyDown = false;
    /// <summary>
    /// Set only by ChangePlayerToCarrying and never cleared here; it picks the carrying animations
    /// and the carryingSolider state on landing.
    /// </summary>
    bool isCarryingState = false;
    public PlayerState playerCurrentState = PlayerState.standing;
    public float maxYValue;
    public Vector3 targetVector;
    public UIManager uiManager;
    bool isStartJump = false;
    /// <summary>
    /// Toggled together by RetriveColliders; Update hides ones tagged "Side Walls" under the player
    /// and reactivates all near the ground.
    /// </summary>
    public GameObject[] sideWalls;

    public enum PlayerState
    {
        standing,flying, carryingSolider
    }

    /// <summary>
    /// OnDisable and OnDestroy remove these static subscriptions, so a disabled player receives no
    /// input.
    /// </summary>
    void OnEnable()
    {
        EasyJoystick.On_JoystickMove += OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart += OnTouchStart;

        // Fetched on every enable because movement translates the parent, so this object needs a
        // parent.
        playerParent = gameObject.transform.parent.gameObject;

        if(isCarryingState)
        {
            playerAnimator.SetFloat("Blend", 3);
        }
        else
        {
            playerAnimator.SetFloat("Blend", 0);
        }
    }


    void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= OnTouchStart;
       
    }

    /// <summary>
    /// Removing a handler that is no longer subscribed has no effect on a C# event, so repeating
    /// the removal after OnDisable changes nothing.
    /// </summary>
    void OnDestroy()
    {
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= OnTouchStart;
    }
    void Start() {
        targetVector = Vector3.zero;

    }
   
    void Update() 
    {
        // The jump climbs at 0.75 of upwardThrust with full forward thrust, and the return skips
        // flight and ground checks until OffBools clears the flag.
        if(isStartJump)
        {
            upwardThrust = Mathf.MoveTowards(upwardThrust, 15f, Time.deltaTime * 2.5f);
            playerParent.transform.Translate(Vector3.up * (upwardThrust * Time.deltaTime) * 0.75f);
            playerParent.transform.Translate(Vector3.forward * (fowardThrust * Time.deltaTime));

            return;
        }

        if (isStartFlying)
        {
            // Climbing takes priority. Diving needs the ray to hit more than 1 unit below, and
            // otherwise the player falls back to MoveUpAndForward, so a dive never continues into
            // the ground.
            if (isFlyUp)
            {

                MoveUpAndSlowlyAhead();

            }
            else if (isFlyDown && Physics.Raycast(transform.position, -Vector3.up, out hit) && hit.distance > 1f)
            {
                MoveDown();
            }
            else
            {
                MoveUpAndForward();
            }

        }


        // Grounded frames pass false to DecreaseStamina while flight moves pass true. Airborne
        // frames in the flying state without active flight track the distance to detect landing.
        if (characterController.isGrounded)
        {
           uiManager.DecreaseStamina(false);
        }
        else if(!characterController.isGrounded && playerCurrentState == PlayerState.flying && !isStartFlying)
        {
            GetDistanceFromGround();
        }

        // The else binds to the whole condition, so whenever the stored distance is under 1, every
        // side wall is reactivated each frame.
        if (characterController.isGrounded && playerCurrentState == PlayerState.flying && distanceToGround > 1f)
        {
            hit = new RaycastHit();
          
            if (Physics.Raycast(transform.position, -Vector3.up, out hit))
            {

                distanceToGround = hit.distance;

                if (hit.collider.CompareTag("Side Walls"))
                {
                    hit.collider.gameObject.SetActive(false);
                }

            }


        }
        else if(distanceToGround < 1f)
        {
            RetriveColliders(true);
        }

        // Standing polls the ground each frame, so walking off a ledge switches the state to
        // flying.
        if (playerCurrentState == PlayerState.standing)
        {
            GetDistanceFromGround();
        }

    }


    /// <summary>
    /// Moves in the parent's local space. At upwardThrust 15 and fowardThrust 10, one second climbs
    /// 15 and advances 10 units.
    /// </summary>
    void MoveUpAndForward()
    {

        upwardThrust = Mathf.MoveTowards(upwardThrust, 15f, Time.deltaTime * 2.5f);
        playerParent.transform.Translate(Vector3.up * upwardThrust * Time.deltaTime);
        playerParent.transform.Translate(Vector3.forward * fowardThrust * Time.deltaTime);


        SetRotation();

        uiManager.DecreaseStamina(true);

    }

    /// <summary>
    /// Forward speed is a third, so 10 becomes about 3.33 units per second while climbing.
    /// </summary>
    void MoveUpAndSlowlyAhead()
    {
        upwardThrust = Mathf.MoveTowards(upwardThrust, 15f, Time.deltaTime * 2.5f);
        playerParent.transform.Translate(Vector3.up * upwardThrust * Time.deltaTime);
        playerParent.transform.Translate(Vector3.forward * (fowardThrust * Time.deltaTime) / 3f);

        SetRotation();
        uiManager.DecreaseStamina(true);
    }

    /// <summary>
    /// Descends at the climb rate with a quarter of the forward speed and makes no stamina call.
    /// </summary>
    void MoveDown()
    {
        upwardThrust = Mathf.MoveTowards(upwardThrust, 15f, Time.deltaTime * 2.5f);
        playerParent.transform.Translate(Vector3.down * upwardThrust * Time.deltaTime);
        playerParent.transform.Translate(Vector3.forward * (fowardThrust * Time.deltaTime) / 4f);

        SetRotation();
    }

    void ResetPlayer()
    {
        // Eases the pitch at 25 degrees per second, so levelling from 60 takes 2.4 s.
        xRotation = Mathf.MoveTowards(xRotation, 0f, Time.deltaTime * 25);
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(xRotation, 0, 0));

    }

    /// <summary>
    /// Target pitch is 30 when climbing, 90 when diving and 60 otherwise, approached at 35 degrees
    /// per second; from 60 to 90 takes about 0.86 s.
    /// </summary>
    void SetRotation()
    {
        if (isFlyUp)
        {

            xRotation = Mathf.MoveTowards(xRotation, 30, Time.deltaTime * 35);
        }
        else if (isFlyDown)
        {
            xRotation = Mathf.MoveTowards(xRotation, 90, Time.deltaTime * 35);
        }
        else
        {

            xRotation = Mathf.MoveTowards(xRotation, 60, Time.deltaTime * 35);
        }

        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(xRotation, 0, 0));


    }

    void RetriveColliders(bool isEnable)
    {
        for (int i = 0; i < sideWalls.Length; i++)
        {
            sideWalls[i].SetActive(isEnable);
        }
    }

    /// <summary>
    /// Under 1 unit counts as landed: carrying gets Blend 3, and otherwise the player is standing
    /// with Blend 0 and falling cleared, with the pitch snapped to 0. Farther counts as flying,
    /// with the falling animation unless carrying and the pitch eased toward 0.
    /// </summary>
    void GetDistanceFromGround()
    {
        hit = new RaycastHit();
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            distanceToGround = hit.distance;

        }


        if (distanceToGround < 1f)
        {

            if (isCarryingState)
            {
                playerCurrentState = PlayerState.carryingSolider;
                playerAnimator.SetFloat("Blend", 3);
            }
            else
            {

                playerAnimator.SetFloat("Blend", 0);
                playerAnimator.SetBool("falling", false);
                playerCurrentState = PlayerState.standing;
               
            }

            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        }
        else
        {

            if (!isCarryingState)
            {
                playerAnimator.SetBool("falling", true);
            }
   
            playerCurrentState = PlayerState.flying;

            ResetPlayer();


        }
    }

    void OnTouchStart(MovingJoystick move)
    {

        MovePlayer();


    }

    /// <summary>
    /// Only standing and carrying reconfigure the stick so its Y axis drives Z movement, at speed
    /// 7.5 standing and 3.5 carrying. Flying leaves the joystick unchanged, and the sound guards
    /// are cleared in every state.
    /// </summary>
    public void MovePlayer()
    {


        if (playerCurrentState == PlayerState.standing)
        {
            joy.yAI = EasyJoystick.AxisInfluenced.Z;
            joy.speed = new Vector2(joy.speed.x, 7.5f);
            isFlyUp = false;
            isFlyDown = false;

        }
        else if (playerCurrentState == PlayerState.carryingSolider)
        {
            joy.yAI = EasyJoystick.AxisInfluenced.Z;
            joy.speed = new Vector2(joy.speed.x, 3.5f);
            isFlyUp = false;
            isFlyDown = false;
        }


        PlayMovementSound();

    }

    /// <summary>
    /// While true, joystick move events are ignored; the jump sets it for 0.5 s.
    /// </summary>
    public bool isGetJoyValues = false;
    bool isRotateCamera = false;
    void OnJoystickMove(MovingJoystick move)
    {
        

        if (isGetJoyValues)
        {
            return;
        }

        joyStickValueY = move.joystickAxis.y;
        joyStickValueX = move.joystickAxis.x;

        if (playerCurrentState == PlayerState.flying)
        {

            // Thresholds are asymmetric. Above 0.5 the player climbs and the stick's Y axis is
            // switched to Y influence at speed 0.75; below -0.25 it dives; y = 0.3 keeps level
            // flight.
            if (joyStickValueY > 0.5f)
            {
                joy.yAI = EasyJoystick.AxisInfluenced.Y;
                joy.speed = new Vector2(joy.speed.x, 0.75f);
                isFlyUp = true;
                isFlyDown = false;
                



            }
            else if (joyStickValueY < -0.25f)
            {
                isFlyUp = false;
                isFlyDown = true;

            }
            else
            {
                isFlyUp = false;
                isFlyDown = false;
               
            }



            StopMovementSound();



        }

        if (playerCurrentState == PlayerState.standing)
        {
            isFlyUp = false;
            isFlyDown = false;

        }
        else if (playerCurrentState == PlayerState.carryingSolider)
        {
            isFlyUp = false;
            isFlyDown = false;
        }



        // Only the stick named "MoveJoystick" plays steps: 0.05 to 0.6 walks, above 0.6 runs,
        // below -0.05 runs, and exactly 0.6 plays nothing.
        if (move.joystickName == "MoveJoystick")
        {


            if (move.joystickAxis.y > 0.05f && move.joystickAxis.y < 0.6f)
            {
                PlayWalkSound();

            }
            else if (move.joystickAxis.y > 0.6f)
            {
                PlayRunningSound();

            }

            if (move.joystickAxis.y < -0.05f)
            {
                PlayRunningSound();
            }

        }

        // Ground animations blend on the forward axis value, Blend 0 standing and 2 carrying.
        if (playerCurrentState == PlayerState.standing )
        {
            playerAnimator.SetFloat("Blend", 0);
            playerAnimator.SetFloat("standing", joyStickValueY);
        }

        if (playerCurrentState == PlayerState.carryingSolider)
        {
 
            playerAnimator.SetFloat("Blend", 2);
            playerAnimator.SetFloat("pickUp", joyStickValueY);
             


        }
        
    }

    /// <summary>
    /// Clearing the flight flags makes Update fall back to MoveUpAndForward once the stick is
    /// released.
    /// </summary>
    public void OnJoystickMoveEnd(MovingJoystick move)
    {
        StopMovementSound();
        joyStickValueY = 0;
        joyStickValueX = 0;

        
        if (playerCurrentState == PlayerState.flying)
        {
            if(isCarryingState)
            playerAnimator.SetFloat("Blend", 2);
            else
            playerAnimator.SetFloat("Blend", 1);

        }

        playerAnimator.SetFloat("standing", 0);
        playerAnimator.SetFloat("pickUp", 0);
        isFlyUp = false;
        isFlyDown = false;



    }


    public void StopMovementSound()
    {

        if (audioSource != null)
        {
            audioSource.clip = null;
        }

        onlyOnceWalk = false;
        onlyOnceRun = false;
    }

    /// <summary>
    /// Resets only the guards, so the next walk or run call starts its clip again.
    /// </summary>
    public void PlayMovementSound()
    {

        onlyOnceRun = false;
        onlyOnceWalk = false;
    }

    public void PlayWalkSound()
    {
        // The guard is set even when sound is off or the player is flying, and it clears the run
        // guard so alternating walk and run restarts clips.
        if (!onlyOnceWalk)
        {


            if (audioSource != null && Constants.isSoundOn() && playerCurrentState != PlayerState.flying)
            {
                audioSource.clip = walkSound;
                audioSource.Play();
                audioSource.mute = false;

            }
            onlyOnceWalk = true;
            onlyOnceRun = false;

        }

    }

    public void PlayRunningSound()
    {
        if (!onlyOnceRun)
        {


            if (audioSource != null && Constants.isSoundOn() && playerCurrentState != PlayerState.flying)
            {
                audioSource.clip = runSound;
                audioSource.Play();
                audioSource.mute = false;
            }
            onlyOnceRun = true;
            onlyOnceWalk = false;

        }

    }

    /// <summary>
    /// Passing false only clears isStartFlying and leaves the state and animator as they are. The
    /// non-carrying path raises startFlying and flyAgain, which OffAnim clears after 0.5 s.
    /// </summary>
    public void PlayerCurrentState(bool isFlying)
    {

        isStartFlying = isFlying;

        if (isStartFlying)
        {

            if (isCarryingState)
            {
                playerAnimator.SetBool("falling", false);
                playerCurrentState = PlayerState.flying;
                playerAnimator.SetFloat("Blend", 3);
                RetriveColliders(true);
                StopMovementSound();

            }
            else
            {
                playerAnimator.SetBool("startFlying", isFlying);
                playerAnimator.SetBool("falling", false);
                playerCurrentState = PlayerState.flying;
                playerAnimator.SetFloat("Blend", 1);
                playerAnimator.SetBool("flyAgain", true);
                Invoke("OffAnim", 0.5f);

            }

        }

    }

    /// <summary>
    /// "true" maps to 0, "false" to -1 and "retrive" to 1, and any other string does nothing.
    /// </summary>
    public void CameraShake(string isRotate)
    {


        if (isRotate.Equals("true"))
        {
            mainCamera.ShakeCamera(0);

        }
        else if (isRotate.Equals("false"))
        {
            mainCamera.ShakeCamera(-1);

        }
        else if (isRotate.Equals("retrive"))
        {
            mainCamera.ShakeCamera(1);
        }
    }

    void OffAnim()
    {
        playerAnimator.SetBool("startFlying", false);
        playerAnimator.SetBool("flyAgain", false);
    }

    public void EnableJoyStick(bool isEnable)
    {
        joy.enable = isEnable;
        // Also shows or hides the second child.
        transform.GetChild(1).gameObject.SetActive(isEnable);
    }

    public void DisableJoyStick()
    {
        joy.enable = false;
    }

    public void EnableInHandPlayer(bool isEnable)
    {
        inHandPlayer.SetActive(isEnable);
        // Blend is set to 2 whether enabling or disabling.
        playerAnimator.SetFloat("Blend", 2);
       
    }


    public void ChangePlayerToCarrying()
    {
        playerCurrentState = PlayerState.carryingSolider;
        isCarryingState = true;
        EnableInHandPlayer(true);
    }

    public void ForFirstPoint()
    {
        joy.enable = false;
        StopMovementSound();
        playerAnimator.SetFloat("Blend", 1);
        playerAnimator.SetFloat("standing", 0);

    }


    /// <summary>
    /// True only hides the first two children, while false freezes input, sound and ground
    /// animations.
    /// </summary>
    public void StopPlayerGameIsOver(bool isDisableChild)
    {

        if (isDisableChild)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
           
        }
        else
        {
            joy.enable = false;
            StopMovementSound();
            playerAnimator.SetFloat("Blend", 2);
            playerAnimator.SetFloat("pickUp", 0);
            playerAnimator.SetFloat("standing", 0);
        }

    }

    /// <summary>
    /// JumPlayer jumps and blocks input for 0.5 s, OffBools ends it, and MovePlayer runs 0.25 s
    /// later to reapply the ground joystick settings.
    /// </summary>
    public void JumPlayer()
    {
        isStartJump = true;
        isGetJoyValues = true;
        playerAnimator.SetBool("isHurdleJump", true); 
        Invoke("OffBools", 0.5f);
    }

    void OffBools()
    {
        isStartJump = false;
        isGetJoyValues = false;
        playerAnimator.SetBool("isHurdleJump", false);
        Invoke("MovePlayer", 0.25f);

    }

    public void SuperHeroControls(bool isEnable)
    {
        joy.enable = isEnable;
        // Deactivating the parent deactivates this object too, which runs OnDisable and
        // unsubscribes the joystick events.
        transform.parent.gameObject.SetActive(isEnable);
        uiManager.SuperHeroButtons(isEnable);
        mainCamera.transform.gameObject.SetActive(isEnable);
    }
   
}
