/*
 * Moves the player from horizontal input and allows two jumps, which a Ground_Top trigger tilted
 * at most 30 degrees restores. Update gathers input and sets a jump flag that FixedUpdate
 * consumes. It also tells the Camera to stop following in x while the player is at x <= 0, and
 * Ground_End triggers load DeathScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 5f;

    [SerializeField]
    private float jumpForce = 65f;

    [SerializeField]
    private GameObject camera;

    [SerializeField]
    private Animator animator;

    private Rigidbody2D rb;
    
    private Vector2 moveDirection;
    private Vector2 jumpDirection;
    private Vector2 saveMoveDirection;

    private bool inAir;
    private bool doubleJump;
    private bool jump;

    void Start()
    {
        inAir = false;
        doubleJump = true;
        jump = false;
        // Scaled once here; e.g. jumpForce 65 becomes 6500, which times a 0.02 s step gives a
        // force of 130 along the Jump axis.
        jumpForce *= 100;
        moveSpeed *= 10;
        saveMoveDirection = new Vector2(1, 0);
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        moveDirection = new Vector2(Input.GetAxisRaw("Horizontal"), 0f).normalized;
        // If the Jump axis reads 0 when FixedUpdate runs, no jump force is added, though the
        // vertical speed is still cleared.
        jumpDirection = new Vector2(0, Input.GetAxisRaw("Jump"));
        if (Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) 
        {
            if (!inAir)
            { 
                animator.SetBool("isJumping", true);
                animator.SetBool("isRunning", false);
                
                // On the ground doubleJump is true, so the first press only clears it and the
                // second press sets inAir. After that, presses are ignored until ground contact
                // resets both.
                if (doubleJump)
                {
                    jump = true;
                    doubleJump = false;
                }
                else 
                {
                    jump = true;
                    inAir = true;
                }
            }
        }

        if(moveDirection != new Vector2(0,0)) 
        {
            // The running animation is held off while airborne or while the jump animation is
            // still on.
            if(!inAir && !animator.GetBool("isJumping")) 
            {
                animator.SetBool("isRunning", true);
            }
        } 
        else 
        {
            animator.SetBool("isRunning", false);
        }

        if (transform.position.x <= 0) 
        {
            camera.GetComponent<Camera>().allowed = false;
        } 
        else 
        {
            camera.GetComponent<Camera>().allowed = true;
        }
    }

    private void FixedUpdate()
    {
        // PlayerMovementHandler
        PlayerMovementHandler();
    }

    public void PlayerMovementHandler() 
    {
        rb.velocity = new Vector3(moveDirection.x * moveSpeed * Time.fixedDeltaTime, rb.velocity.y, 0);
        
        if (moveDirection != new Vector2(0, 0)) 
        {
            // Turns the body 180 degrees about y when the new direction opposes the last one, e.g.
            // (1,0) to (-1,0).
            if (saveMoveDirection.normalized != moveDirection.normalized)
            {
                transform.Rotate(new Vector3(0, 180, 0));
            }
            saveMoveDirection = moveDirection;
        }

        if (jump)
        {
            rb.velocity = new Vector3(rb.velocity.x, 0, 0);
            rb.AddForce(jumpDirection * jumpForce * Time.fixedDeltaTime);
            jump = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        var maxSlope = 30f;
        // Compares the trigger's up axis with world up; a platform rotated 45 degrees fails the 30
        // degree limit and does not restore jumps.
        if (collision.CompareTag("Ground_Top") && Vector3.Angle(collision.gameObject.transform.up, Vector3.up) <= maxSlope)
        {
            inAir = false;
            doubleJump = true;
            animator.SetBool("isJumping", false);
        }

        if (collision.CompareTag("Ground_End"))
        {
            SceneManager.LoadScene("DeathScene");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Ground_End"))
        {
            // Records this level before DeathScene loads, so ButtonHandler.goTo() can return here.
            PlayerPrefs.SetString("SceneIn", gameObject.scene.name);
            SceneManager.LoadScene("DeathScene");
        }
    }
}
