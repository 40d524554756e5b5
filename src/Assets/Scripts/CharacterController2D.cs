/*
 * Moves the player from horizontal input, allows up to two jumps per grounding, and times the run
 * from the first movement. The JumpController sensor on the bottom object reports ground through
 * SetGrounded, and this class re-arms that sensor 0.05 s after each jump. A Ground_End trigger
 * loads DeathScene, and an end trigger passes the player to EndOfLevel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterController2D : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private float jumpForce;

    [SerializeField]
    private GameObject bottom;

    private Vector2 moveDir;
    /// <summary>
    /// Last nonzero direction, starting at (1,0), so the sprite counts as facing right and the
    /// first left input flips it.
    /// </summary>
    private Vector2 saveMoveDir = new Vector2(1, 0);

    private Rigidbody2D rb;

    private bool isGrounded;
    private bool jumpPressed;
    private bool doubleJump;
    public bool allowedJump;

    private Animator animator;

    private bool firstTime = true;
    public float time;

    private bool jumpBuffered;
    private float jumpPressedTime = 0.75f;

    void Start()
    {
        // Records this level so that ButtonHandler.goTo() without an argument reloads it.
        PlayerPrefs.SetString("SceneIn", gameObject.scene.name);
        isGrounded = false;
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        // Scaled once here; e.g. moveSpeed 5 becomes 50, and with a 0.02 s step the x speed is 50
        // * 0.02 = 1.
        moveSpeed *= 10;
        jumpForce *= 100;
    }

    void Update()
    {
        // The clock starts only after the first horizontal input clears firstTime, and because
        // this check comes first, counting begins on the following frame.
        if(!firstTime) 
        {
            time += Time.deltaTime;
        }
        moveDir = new Vector2(Input.GetAxisRaw("Horizontal"), 0).normalized;

        if(moveDir != new Vector2(0,0)) 
        {
            animator.SetBool("isRunning", true);
            firstTime = false;
        } 
        else 
        {
            animator.SetBool("isRunning", false);
        }

        if(moveDir != saveMoveDir && moveDir != new Vector2(0,0)) 
        {
            // Mirrors the sprite whenever the input differs from the last facing direction, and
            // forces y and z scale to 1.
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
        }

        if (moveDir != new Vector2(0, 0)) 
        {
            saveMoveDir = moveDir;
        }
        
        jumpPressed = Input.GetKeyDown(KeyCode.Space);
        if(!jumpBuffered) 
        {
            jumpBuffered = jumpPressed;
        }
        JumpController();

        if (jumpPressedTime <= 0f && jumpBuffered) 
        {
            jumpBuffered = false;
            jumpPressedTime = 0.75f;
        } 
        else 
        {
            jumpPressedTime -= Time.deltaTime;
        }
    }

    private void FixedUpdate()
    {
        MovementController();
    }

    private void MovementController() 
    {
        rb.velocity = new Vector2(moveDir.x * moveSpeed * Time.fixedDeltaTime, rb.velocity.y);
    }

    private void JumpController() 
    {
        // From the ground, the first press jumps and sets doubleJump while isGrounded stays true.
        // The second press jumps again and clears isGrounded, which blocks further jumps until
        // SetGrounded runs.
        if(jumpPressed && isGrounded) 
        {
            StartCoroutine(wait());
            StopCoroutine(wait());
            animator.SetBool("isRunning", false);
            animator.SetBool("isJumping", true);
            if (doubleJump)
            {
                // Vertical speed is zeroed first, so each jump gets the same lift whether the body
                // was rising or falling.
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(Vector2.up * jumpForce * Time.fixedDeltaTime);
                isGrounded = false;
                doubleJump = false;
            }
            else 
            {
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(Vector2.up * jumpForce * Time.fixedDeltaTime);

                doubleJump = true;
            }
            jumpPressed = false;
        }
    }

    public void SetGrounded() 
    {
        animator.SetBool("isJumping", false);
        isGrounded = true;
        doubleJump = false;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Ground_End"))
        {
            SceneManager.LoadScene("DeathScene");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Ground_End")) 
        {
            PlayerPrefs.SetString("SceneIn", gameObject.scene.name);
            SceneManager.LoadScene("DeathScene");
        }

        if (collision.CompareTag("end"))
        {
            collision.GetComponent<EndOfLevel>().OnEnd(gameObject);
        }
    }

    private IEnumerator wait() 
    {
        yield return new WaitForSeconds(0.05f);
        bottom.GetComponent<JumpController>().allowed = true;
    }
}
