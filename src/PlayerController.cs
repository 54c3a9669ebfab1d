/*
 * Keeps a player on a circle centred on rotationCenter: while it is grounded, angle sets its
 * position and rotation on each physics step, and move input shifts that angle. A jump launches
 * the body toward the centre and adds half a turn to angle, so landing snaps the player to the
 * opposite side. In the air, one catch attempt opens a short window; touching the ball then joins
 * it to the player and slows time, and landing throws it along the aim. A moving ball whose
 * lastPlayer is someone else costs a life as it leaves this player's trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerController : MonoBehaviour
{
    public float rotationRadius = 1.2f, walkSpeed = 2f, rotSpeed = 150f, airRotSpeed = 280f, checkRadius = 0.05f,
	jumpSpeed = 3f, couldownCatch = 0.1f, bulletTime = 0.75f;	
	public float angle = -Mathf.PI / 2;
	public Transform rotationCenter, groundCheck;
	public LayerMask whatIsGround;
	public SpriteRenderer checkSprite;
	Rigidbody2D ballRb2d;
	public GameObject viseur;
	public List<Sprite> cursors;
	public SpriteRenderer cursor;
	public int lifePoints;
	// 0 idle, 1 jump, 2 runR, 3 runL, 4 grab
	int animationIndex = 0;
	bool canLoseHP;


	float damageCooldown = 0;
	int indexPlayer;
	float moveInput, posX, posY, rotZ;
	bool isGrounded;
	/// <summary>
	/// Catch state: 0 means none yet, 1 means the window is open, and 2 means it is used up; only
	/// landing or Reset returns it to 0.
	/// </summary>
	int tryCatch = 0;
	float tryCatchClock = 0;
	Vector2 move,aim;
	Quaternion rot;
	Rigidbody2D rb2d;
	PlayerInput controls;
	FixedJoint2D fj;
	bool leftFoot;
	float nextFoot = 0;

	public void Reset()
    {
		// indexPlayer stays 0 until Start runs, so Reset does nothing before then.
		if(indexPlayer == 0)
        {
			return;
        }
		isGrounded = true;
		cursor.sprite = cursors[indexPlayer - 1];
		// Players 1 to 4 start a quarter turn apart, at -π/2, 0, π/2 and π.
		angle = -Mathf.PI / 2 + Mathf.PI / 2.0f * (indexPlayer - 1);
		if (fj)
		{
			unstick();
		}

		setOnGround();
		tryCatch = 0;
	}
	void Start()
    {
		isGrounded = true;

		rb2d = GetComponent<Rigidbody2D>();
		// The index is the count of tagged players when this Start runs, so it depends on spawn
		// order; cursors needs at least that many sprites.
		indexPlayer = GameObject.FindGameObjectsWithTag("Player").Length;

		cursor.sprite = cursors[indexPlayer-1];

		angle = -Mathf.PI / 2 + Mathf.PI / 2.0f * (indexPlayer - 1);
	}

	public int getIndexPlayer()
    {
		return indexPlayer;
    }

	void setOnGround()
    {
		rb2d.velocity = Vector2.zero;
		canLoseHP = true;
		// Example: angle -π/2 with radius 1.2 puts the player 1.2 below the centre with rotZ 0,
		// upright, with its head toward the centre.
		posX = rotationCenter.position.x + Mathf.Cos(angle) * rotationRadius;
		posY = rotationCenter.position.y + Mathf.Sin(angle) * rotationRadius;
		transform.position = new Vector2(posX, posY);
		rotZ = (angle * 180.0f / Mathf.PI) + 90;

		rot = Quaternion.Euler(0, 0, rotZ);
		transform.rotation = rot;
		// One 2π step keeps angle near (-π, π], because a jump adds π at a time; for example, π +
		// π = 2π wraps to 0.
		if(angle > Mathf.PI)
        {
			angle -= 2 * Mathf.PI;
		}
		else if(angle < -Mathf.PI)
        {
			angle += 2 * Mathf.PI;
		}
	}
    void FixedUpdate()
    {


		// Time.deltaTime in FixedUpdate is the fixed step, so this counts seconds since the last
		// hit; after 1 s the red tint clears.
		damageCooldown += Time.deltaTime;
		if (damageCooldown > 1)
        {
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
        }


		animationIndex = 0;
		GetComponent<Rigidbody2D>().angularVelocity = 0;

		if (!isGrounded)
		{
			if(tryCatch != 1)
            {
				animationIndex = 1;
            }
			isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);
			if (isGrounded)
			{
				// Landing resets the catch state and throws any held ball.
				tryCatch = 0;
				if (fj)
				{
					unstick();
				}
				FindObjectOfType<AudioManager>().Play("PlayerLanding");

			}
			else
			{
				if (tryCatch == 1)
				{
					// The window closes after couldownCatch seconds, so a jump allows one attempt.
					if (tryCatchClock >= couldownCatch)
						tryCatch = 2;
					else
						tryCatchClock += Time.deltaTime;
				}
				rot = transform.rotation;
				rotZ = rot.eulerAngles.z;
				rotZ += airRotSpeed * Time.deltaTime;
				rot = Quaternion.Euler(0, 0, rotZ);
				transform.rotation = rot;
			}
		}
		else if (isGrounded && moveInput != 0)
		{
			nextFoot += Time.deltaTime;
			if(nextFoot > 0.2)
            {
				leftFoot = !leftFoot;
				if (leftFoot){
					FindObjectOfType<AudioManager>().Play("StepLeft");
				}
				else {
					FindObjectOfType<AudioManager>().Play("StepRight");
				}

				nextFoot = 0;


			}

			// walkSpeed is in radians per second: at 2, a quarter turn takes about 0.8 s.
			angle += (moveInput) * Time.deltaTime * walkSpeed;

			if (moveInput > 0)
			{
				animationIndex = 2;
			}
			else
            {
				animationIndex = 3;
			}
		}
		else if (isGrounded && tryCatch == 1)
        {
			animationIndex = 0;
		}




		// Subtracting 90 degrees makes an aim of (0, 1) give rotation 0, so the reticle points up
		// at rest.
		float aimAngle = Mathf.Atan2(aim.y, aim.x) * 180.0f / Mathf.PI - 90.0f;
		viseur.transform.rotation = Quaternion.Euler(0f, 0f, aimAngle);
		
		if (isGrounded)
        {
			setOnGround();
		}
		if(tryCatch == 1)
        {
			animationIndex = 4;
		}

        switch (animationIndex)
        {
			default:
				break;
			case 0:
				GetComponent<Animator>().Play("Player" + indexPlayer + "_idle");
				break;

			case 1:
				GetComponent<Animator>().Play("Player" + indexPlayer + "_jump");
				break;
			case 2:
				GetComponent<Animator>().Play("Player" + indexPlayer + "_runR");
				break;
			case 3:
				GetComponent<Animator>().Play("Player" + indexPlayer + "_runL");
				break;
			case 4:
				GetComponent<Animator>().Play("Player" + indexPlayer + "_grab");
				break;
		}




	}


	void jump()
    {
		if (!isGrounded)
			return;

		FindObjectOfType<AudioManager>().Play("PlayerJump");

		// This vector runs from the player to the centre, so the speed is rotationRadius ×
		// jumpSpeed, which is 3.6 with the defaults.
		posX = rotationCenter.position.x - transform.position.x;
		posY = rotationCenter.position.y - transform.position.y;

		rb2d.velocity = new Vector2(posX, posY) * jumpSpeed;
		isGrounded = false;

		// Targets the opposite side, where setOnGround places the player after landing.
		angle += Mathf.PI;
	}

	void tryCatching()
    {
		if (isGrounded)
			return;
		if (tryCatch == 0)
		{
			tryCatch = 1;
			tryCatchClock = 0;
		}
	}
   
	public void OnMove(InputValue action)
    {
		this.move = action.Get<Vector2>();
		if(this.move.x > 0)
        {
			this.moveInput = 1;
		}
		else if(this.move.x < 0)
        {
			this.moveInput = -1;
		}
		else
        {
			this.moveInput = 0;
		}
    }

	public void OnJump(InputValue action)
    {
		if (this.isGrounded)
			jump();
	}

	public void OnCatch(InputValue action)
    {
		tryCatching();
	}

	public void OnAim(InputValue action)
    {
		// A zero reading keeps the previous aim, so the throw direction survives releasing the
		// stick.
		this.aim = (action.Get<Vector2>() != Vector2.zero) ? action.Get<Vector2>() : this.aim;
	}




    void OnTriggerEnter2D(Collider2D collision)
    {
        if (tryCatch == 1 && collision.gameObject.tag == "Ball")
        {
			FindObjectOfType<AudioManager>().Play("PlayerCatch");
			collision.gameObject.GetComponent<Ball>().lastPlayer = indexPlayer;
			// Puts the ball 0.1 above the player before the joint holds it; ballRb2d keeps the
			// body for the throw in unstick.
			collision.gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.1f);
			fj = gameObject.AddComponent<FixedJoint2D>();
			fj.connectedBody = collision.GetComponent<Rigidbody2D>();
			ballRb2d = fj.connectedBody;
			switch (indexPlayer)
            {
				case 1:
					collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 1f);
					break;
				case 2:
					collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 1.0f, 0.5f);
					break;
				case 3:
					collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 0.2f);
					break;
				case 4:
					collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 1f);
					break;
			}
			Time.timeScale = bulletTime;




        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {

        // A hit needs no open catch window, no hit since last grounded, 1 s since the last hit, a
        // lastPlayer other than this player, and a moving ball.
        if (tryCatch != 1 && collision.gameObject.tag == "Ball" && canLoseHP && damageCooldown > 1 && collision.gameObject.GetComponent<Ball>().lastPlayer != indexPlayer && collision.gameObject.GetComponent<Rigidbody2D>().velocity != Vector2.zero)
        {
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f);
			canLoseHP = false;
			lifePoints -= 1;
			if (lifePoints == 0)
			{
				gameObject.SetActive(false);
				FindObjectOfType<AudioManager>().Play("PlayerDeath");
			}
            else
            {
				FindObjectOfType<AudioManager>().Play("PlayerDamage");
			}
			damageCooldown = 0;

		}
	}

	void unstick()
    {
		Destroy(fj);
		// Letting go of the ball ends the slow motion started by the catch.
		Time.timeScale = 1f;

		float throwAngle = Mathf.Atan2(aim.y, aim.x);
		// The throw speed is fixed at 5; an aim never set is (0, 0), and Atan2 gives 0, so the
		// ball goes right.
		ballRb2d.velocity = new Vector2(Mathf.Cos(throwAngle), Mathf.Sin(throwAngle)) * 5;

	}

	public void SetActive(bool a)
    {
		gameObject.SetActive(a);
    }
	

	
}
