/*
 * Runs the player's endless jump from platform to platform. Tilt sets sideways speed and a target
 * forward speed, which is shaped by difficulty, character stats, rush and fireball. Gravity, or
 * moon gravity, pulls the player down, and a landing counts only when
 * PlatformScript.lastPlatformTouched is set while falling within one unit below its top. A landing
 * asks LevelController whether the touch was normal, then jumps again with a jump or backflip
 * animation. startJumping begins the run, setDying stops it, and setIdle resets it for a new game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour
{
	[System.NonSerialized]
	public static PlayerController instance;
	public float gravity = 28;
	public float moonGravity = 14;
	public float jumpSpeed = 14;
	public float saveJumpSpeed = 21;
	public float cruiseSpeed = 9;
	public float startOffset = 3;
	public float minSpeed = 4;
	public float rushStep = 1.5f;
	public float fireHeight = 4;
	public float fireBoost = 6;
	public float dyingTime = 1.5f;
	private CharacterController controller;
	private AccelerometterInput accelerometter;
	private Vector3 velocity;
	private float speed = 0;
	private float rush = 0;
	private bool jumping = false;
	private bool grounded = false;
	private bool dying = false;
	private bool dead = false;
	private bool fireball = false;
	private bool lunar = false;
	private bool braking = false;
	public virtual void  Awake ()
	{
		instance = this;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		accelerometter = (AccelerometterInput)GetComponent(typeof(AccelerometterInput));
	}
	public virtual void  Update ()
	{
		// Nothing moves before startJumping, while dying, or while the level is paused.
		if (!jumping || dying || Level.instance.isPaused())
		{
			return;
		}
		Vector3 direction = accelerometter.getDirection();
		// Tilt sets the wanted speed: 0 cruises, forward up to the character's top speed above the cruise, back down to minSpeed.
		float cruise = getCruiseSpeed();
		float topSpeed = cruise + 3 + 3 * Configuration.speed;
		// With cruise 9 and Configuration.speed 1, the top speed is 15, so a forward tilt of 0.5
		// gives 12. A back tilt scales down to minSpeed at -0.8; for example, -0.4 gives 9 - 0.5 *
		// 5 = 6.5, and -1 gives 2.75.
		float target = direction.z > 0 ? cruise + direction.z * (topSpeed - cruise) : cruise + direction.z / 0.8f * (cruise - minSpeed);
		target += rush;
		if (fireball)
		{
			target += fireBoost;
		}
		// Speed changes by at most 2 + 2 * acceleration per second; for example, acceleration 2
		// allows 6.
		speed = Mathf.MoveTowards(speed, target, (2 + 2 * Configuration.acceleration) * Time.deltaTime);
		bool brake = direction.z < -0.5f;
		// The brake animation changes only when the brake state flips, and never during a
		// fireball.
		if (brake != braking && !fireball)
		{
			if (brake)
			{
				PlayerAnimations.instance.breakFly();
			}
			else
			{
				PlayerAnimations.instance.playAir();
			}
		}
		braking = brake;
		// Sideways speed is direct, not eased; for example, handling 1 gives 17 at full tilt.
		velocity.x = direction.x * (14 + 3 * Configuration.handling);
		velocity.z = speed;
		if (fireball)
		{
			// During a fireball, height is pulled toward fireHeight at three times the gap; at y 1
			// that is (4 - 1) * 3 = 9 upward.
			velocity.y = (fireHeight - transform.position.y) * 3;
		}
		else
		{
			// Gravity builds up from frame to frame; on the moon it is 14 instead of 28, so a jump
			// lasts twice as long.
			velocity.y -= (lunar ? moonGravity : gravity) * Time.deltaTime;
		}
		// grounded is cleared before the move and set again only by a landing below.
		grounded = false;
		controller.Move(velocity * Time.deltaTime);
		if (velocity.y > 0 || fireball)
		{
			// Only a trigger entered while coming down counts as a landing.
			PlatformScript.lastPlatformTouched = null;
			return;
		}
		PlatformScript platform = PlatformScript.lastPlatformTouched;
		if (platform != null)
		{
			float top = platform.transform.position.y;
			// A landing needs the player at or below the platform top, by less than one unit; for
			// a top of 0, y must lie in (-1, 0].
			if (transform.position.y <= top && transform.position.y > top - 1)
			{
				Vector3 position = transform.position;
				position.y = top;
				transform.position = position;
				grounded = true;
				// onPlayerTouchPlatform is called before jump, and its result chooses a normal
				// jump or a backflip.
				bool normalTouch = LevelController.instance.onPlayerTouchPlatform();
				platform.platformTouched();
				jump(normalTouch);
			}
		}
	}
	/// <summary>
	/// The pace of the chosen difficulty: one jump covers its row gap.
	/// </summary>
	private float getCruiseSpeed ()
	{
		// For example, getGameDiff 2 gives 9 + 3 * 2 = 15.
		return cruiseSpeed + 3 * Level.instance.getGameDiff();
	}
	private void  jump (bool normalTouch)
	{
		// Each jump starts at the same upward speed, so air time is 2 * 14 / 28 = 1 s, and at
		// cruise speed that covers exactly the cruise distance.
		velocity.y = jumpSpeed;
		PlatformScript.lastPlatformTouched = null;
		if (normalTouch)
		{
			PlayerAnimations.instance.playJump();
		}
		else
		{
			PlayerAnimations.instance.backFlip();
		}
	}
	/// <summary>
	/// Fireball and lunar are not cleared here; finishFireball and finishMoonGravity end them.
	/// </summary>
	public virtual void  setIdle ()
	{
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		velocity = Vector3.zero;
		speed = 0;
		rush = 0;
		jumping = false;
		grounded = true;
		dying = false;
		dead = false;
		braking = false;
		PlatformScript.lastPlatformTouched = null;
		PlayerAnimations.instance.playIdle();
	}
	/// <summary>
	/// Starts the run from the ground, or goes on with it after a pause; calibrate takes the current tilt as neutral.
	/// </summary>
	public virtual void  startJumping (bool calibrate)
	{
		if (calibrate)
		{
			AccelerometterInput.calibrateStartMoving();
		}
		if (!jumping)
		{
			jumping = true;
			speed = getCruiseSpeed();
			grounded = false;
			jump(true);
			// The first row lies startOffset beyond a normal jump, so the first jump is longer.
			velocity.y += gravity * startOffset / 2 / speed;
		}
	}
	public virtual void  jumpForTutorial ()
	{
		startJumping(true);
	}
	public virtual void  jumpFromSave (bool flip)
	{
		// A save jump uses the higher saveJumpSpeed, 21 against 14, and sets no platform.
		velocity.y = saveJumpSpeed;
		PlatformScript.lastPlatformTouched = null;
		if (flip)
		{
			PlayerAnimations.instance.backFlip();
		}
		else
		{
			PlayerAnimations.instance.playJump();
		}
	}
	/// <summary>
	/// This must run as a coroutine: movement stops at once, and isDead turns true only after
	/// dyingTime, 1.5 s by default.
	/// </summary>
	public virtual IEnumerator setDying (int cause)
	{
		dying = true;
		jumping = false;
		grounded = false;
		velocity = Vector3.zero;
		speed = 0;
		if (cause == (int)DeathCause.explode)
		{
			PlayerAnimations.instance.breakFly();
		}
		yield return new WaitForSeconds(dyingTime);
		dead = true;
	}
	public virtual bool isDead ()
	{
		return dead;
	}
	public virtual bool isGrounded ()
	{
		return grounded;
	}
	public virtual float getSpeed ()
	{
		return speed;
	}
	public virtual float getDistanceZ ()
	{
		return transform.position.z;
	}
	public virtual bool isFireball ()
	{
		return fireball;
	}
	public virtual void  startFireball ()
	{
		fireball = true;
		PlayerAnimations.instance.playFireball();
	}
	public virtual void  finishFireball ()
	{
		// Only an active fireball is ended; zeroing the vertical speed makes the fall start from
		// rest.
		if (fireball)
		{
			fireball = false;
			velocity.y = 0;
			PlayerAnimations.instance.stopPower();
		}
	}
	public virtual void  startMoonGravity ()
	{
		lunar = true;
		PlayerAnimations.instance.playLunar();
	}
	public virtual void  finishMoonGravity ()
	{
		lunar = false;
	}
	public virtual void  stopRotation ()
	{
		PlayerAnimations.instance.stopPower();
	}
	public virtual void  addRush ()
	{
		// Each rush step raises the target speed by 1.5.
		rush += rushStep;
	}
	public virtual void  decreaseRush ()
	{
		// Rush never drops below zero; for example, 1 becomes 0, not -0.5.
		rush = Mathf.Max(0, rush - rushStep);
	}
	public virtual void  loseRush ()
	{
		rush = 0;
	}
}
