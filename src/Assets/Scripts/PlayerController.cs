/*
 * Turns horizontal input into a movement vector each frame, and FixedUpdate applies that vector
 * through Rigidbody.MovePosition. Update first refreshes the pause, ground and side flags from the
 * PauseGame component and the child GroundCheck and SideCheck objects. Those flags decide whether
 * input is read and whether the walking animation plays. Jump runs as a coroutine that adds upward
 * velocity. Corner triggers snap the body's yaw by 90 degrees, and FixedUpdate maps that yaw to a
 * facing value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerState currentState;

    public PlayerFacingRotation currentFacingRotation;

    public float speed;
    public float jumpHeight;

    public Vector3 moveDirection;
    private Rigidbody myBody;
    private Animator animator;

    public bool isGrounded;
    public bool sideCollide;
    public bool paused;

    // Start is called before the first frame update
    void Start()
    {
        currentState = PlayerState.walk;
        myBody = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared each frame so that when input is skipped, whether paused or blocked in the air,
        // FixedUpdate moves nothing.
        moveDirection = Vector3.zero;

        CheckPause();
        CheckGround();
        CheckSide();

        if (currentState == PlayerState.paused)
        {
            animator.SetBool("Walking", false);
            return;
        }

        // This is false only when a side is touched while airborne, so input is ignored in that
        // case alone.
        if ((!sideCollide && isGrounded) || (sideCollide && isGrounded) || (!sideCollide && !isGrounded))
        {
            // Uses transform.right, so after a corner turn the same input moves the player along
            // the new axis.
            moveDirection = transform.right * Input.GetAxis("Horizontal"); 
        }

        if (Input.GetButtonDown("Jump") && currentState != PlayerState.jump)
        {
            StartCoroutine(Jump());
        }

        if ((moveDirection.x != 0 && isGrounded) || (moveDirection.z != 0 && isGrounded))
        {
            animator.SetBool("Walking", true);
        }
        else
        {
            animator.SetBool("Walking", false); 
        }

    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step moves speed
        // times the axis value times that step.
        myBody.MovePosition(myBody.position + moveDirection * speed * Time.deltaTime);
        // The cast truncates, so only whole-degree yaws of 0, 90, 180 or 270 match. A yaw of 89.99
        // becomes 89 and leaves the previous facing unchanged.
        switch ((int)myBody.rotation.eulerAngles.y)
        {
            case 0:
                currentFacingRotation = PlayerFacingRotation.south;
                break;
            case 90:
                currentFacingRotation = PlayerFacingRotation.west;
                break;
            case 180:
                currentFacingRotation = PlayerFacingRotation.north;
                break;
            case 270:
                currentFacingRotation = PlayerFacingRotation.east;
                break;
        }
    }

    IEnumerator Jump()
    {
        if (isGrounded)
        {
            sideCollide = false;
            currentState = PlayerState.jump;
            // Gives the launch speed for the target height, sqrt(2gh). For jumpHeight 2 and
            // gravity -9.81 this is sqrt(39.24), about 6.26 m/s.
            myBody.AddForce(Vector3.up * Mathf.Sqrt(jumpHeight * -2 * Physics.gravity.y), ForceMode.VelocityChange);
            yield return null;
            yield return new WaitForSeconds(.5f);
            currentState = PlayerState.walk;
        }
    }
    private void CheckPause()
    {
        // Needs a PauseGame component on this same object and looks it up every frame.
        paused = gameObject.GetComponent<PauseGame>().paused;
        if (paused)
            currentState = PlayerState.paused;
        else
            currentState = PlayerState.walk;
    }


    private void CheckGround()
    {
        // Needs a child named GroundCheck that carries a GroundCheck component.
        isGrounded = transform.Find("GroundCheck").GetComponent<GroundCheck>().isGrounded;
    }

    private void CheckSide()
    {
        sideCollide = transform.Find("SideCheck").GetComponent<SideCheck>().sideCollide;
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Obstacle") && !isGrounded)
        {
            sideCollide = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("CornerTrigger"))
        {
            // Each block allows 0.5 degrees of tolerance around a right-angle yaw.
            float f = transform.rotation.eulerAngles.y % 360;
            if ((f >= 359.5f && f <= 360f) || (f >= 0f && f <= 0.5f))
            {
                // At yaw 0, moving toward +x turns the body to 90 degrees and moving toward -x
                // turns it to 270.
                if (moveDirection.x > 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                else if (moveDirection.x < 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
            }
            if (f >= 89.5f && f <= 90.5f)
            {
                if (moveDirection.z < 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                else if (moveDirection.z > 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            if (f >= 179.5f && f <= 180.5f)
            {
                if (moveDirection.x < 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                else if (moveDirection.x > 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            }
            if (f >= 269.5f && f <= 270.5f)
            {
                if (moveDirection.z < 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                else if (moveDirection.z > 0)
                    myBody.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }

        }
    }
}
