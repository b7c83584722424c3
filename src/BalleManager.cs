/*
 * Holds the ball on the pad until the Fire action, then launches it upward and keeps its speed
 * fixed at launchSpeed. Each frame Update checks for a ball below the play area, resets it and
 * takes a life through GameManager, calls GameOver at zero lives, and sets Time.timeScale from
 * GameManager's pause flag. Hits on the pad re-aim the ball by where it struck.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class BalleManager : MonoBehaviour
{
    public float launchSpeed = 5f;
    public GameObject ball;
    public Transform padplayer;
    private Rigidbody2D ballRb;
    private bool isFired;
    private InputSystem controls;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        controls = new InputSystem();
        // The input object is created in Awake so the Player map exists before OnEnable enables
        // it.
        controls.Player.Fire.performed += ctx => OnFire(ctx);
    }

    private void Start()
    {
        isFired = false;
        ballRb = ball.GetComponent<Rigidbody2D>();
        ballRb.isKinematic = true;
    }

    private void OnEnable()
    {
        controls.Player.Enable();
    }

    private void OnDisable()
    {
        controls.Player.Disable();
    }

    public void OnFire(InputAction.CallbackContext context)
    {
        if (context.performed && !GameManager.Instance.isPaused)
        {
            FireBalle();
        }
    }

    private void FireBalle()
    {
        if (!isFired)
        {
            isFired = true;
            ballRb.isKinematic = false;
            // x is drawn from -0.5 to 0.5 with y at 1, so launches lean at most about 27 degrees
            // off vertical; x = 0.5 gives (0.447, 0.894) before scaling by launchSpeed.
            Vector2 direction = new Vector2(Random.Range(-0.5f, 0.5f), 1f).normalized;
            ballRb.velocity = direction * launchSpeed;
        }
    }

    public void ResetBall()
    {
        isFired = false;
        ballRb.isKinematic = true;
        ball.transform.position = padplayer.position + Vector3.up * 0.8f;
        ballRb.velocity = Vector2.zero;
    }

    private void Update()
    {
        if (!isFired)
        {
            ballRb.isKinematic = true;
            ball.transform.position = padplayer.position + Vector3.up * 0.8f;
        }
        // -4.5 is the loss line; ResetBall parks the ball 0.8 above the pad before the life is
        // taken.
        if (ball.transform.position.y <= -4.5)
        {
            isFired = false;
            AudioScript.Instance.PlaySound(AudioType.BallDown, AudioSourceType.BallDownSource);
            ResetBall();
            GameManager.Instance.LoseLife();
        }
        if (GameManager.Instance.lives == 0)
        {
            GameManager.Instance.GameOver();
        }

        // Update still runs at timeScale 0, so unpausing is picked up here.
        if (GameManager.Instance.isPaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    private void FixedUpdate()
    {
        if (isFired)
        {
            // Ensure consistent speed
            if (ballRb.velocity.magnitude != launchSpeed)
            {
                // Rescales after bounces so the speed stays at launchSpeed; a zero velocity
                // normalizes to zero and stays zero.
                ballRb.velocity = ballRb.velocity.normalized * launchSpeed;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        AudioScript.Instance.PlaySound(AudioType.BallBounce, AudioSourceType.BallBounceSource);
        if (collision.gameObject == padplayer.gameObject)
        {
            HandlePadCollision(collision);
        }
    }

    void HandlePadCollision(Collision2D collision)
    {
        float padWidth = padplayer.GetComponent<Collider2D>().bounds.size.x;
        // The offset is divided by half the pad width: the centre gives x 0 (straight up) and an
        // edge gives x 1 (45 degrees). With width 2 and the ball 0.5 right of centre, (0.5, 1)
        // normalized times 5 is about (2.24, 4.47).
        Vector2 newDirection = new Vector2((ball.transform.position.x - padplayer.position.x) / (padWidth / 2f), 1f).normalized;

        ballRb.velocity = newDirection * launchSpeed;
    }
}
