/*
 * Drives the player of a vertical jumping game from FixedUpdate. Two short downward rays against
 * layer 9 detect a platform; landing on one while falling with jumping enabled relaunches the
 * player and sends hitPlatform to that platform. Horizontal speed comes from the pointer's offset
 * from screen centre on desktop, or from accelerometer tilt on mobile, and is clamped and kept
 * within ±gameWidth. A fall faster than 20 units per second ends the game once through the game
 * controller. The body stays kinematic until gameStart, which enables movement and makes the first
 * jump; gameEnd stops both.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {
	
	static public float steer;
	
	private bool leftRightTiltControlsAreInverted = false;
	
	public float jumpPower = 35f;
	private float theZ;
	private bool jumpEnabled;
	public bool grounded;
	private bool canMove;
	
	private RaycastHit hit;
	private float mousePos;
	public float maxMoveSpeed = 0.4f;
	
	private float xVel;
	private float xPos;
	private float yVel;
	
	private bool gameEnding = false;
	
	private bool didGroundHitSound = false;
	
	private GameObject jumpSound;
	private GameObject fallingSound;
	private GameObject groundHitSound;
	
	private GameControllerActiveJump gameControl;
	
	private Transform theTransformHit;
	
	private float gameWidth;
	public virtual void  Start (){
		// With gravity at 45 and jumpPower 35, each jump rises about 35²/(2·45) ≈ 13.6 units.
		Time.timeScale = 1;
		Physics.gravity = new Vector3(0.0f, -45f, 0.0f);
		xPos = transform.position.x;
		// The starting z is kept so the end of FixedUpdate can pin the player to it.
		theZ = transform.position.z;
		jumpEnabled = false;
		canMove = false;
		gameControl = (GameControllerActiveJump) FindObjectOfType(typeof(GameControllerActiveJump));
		gameWidth = gameControl.gameWidth;
		
		
		jumpSound = GameObject.Find("SOUNDFX_platform_hit");
		fallingSound = GameObject.Find("SOUNDFX_falling_down");
		groundHitSound = GameObject.Find("SOUNDFX_ground_hit");
		if (AudioController.inst){
			jumpSound.audio.volume = AudioController.inst.audio.volume;
			fallingSound.audio.volume = AudioController.inst.audio.volume;
			groundHitSound.audio.volume = AudioController.inst.audio.volume;
		}
		gameEnding = false;
		didGroundHitSound = false;
		// Kinematic until gameStart, so physics cannot move the player before play begins.
		rigidbody.isKinematic = true;
	}
	
	public virtual void  FixedUpdate (){
		
		float soundVol;
		grounded = false;
		// The rays start half a unit below the centre and half a unit to either side, reach 1
		// unit, and test only layer 9 (mask 1<<9 = 512); a hit from either ray counts as grounded.
		if(Physics.Raycast(transform.position - (Vector3.up * 0.5f) + (Vector3.right * 0.5f), -Vector3.up, out hit, 1.0f, 1<<9)){//only hit 9th layer
			grounded = true;
			if(rigidbody.velocity.y < 0){
				// The platform is recorded only while falling, so passing up through a platform
				// does not select it.
				theTransformHit = hit.transform;
			}
		}
		if(Physics.Raycast(transform.position - (Vector3.up * 0.5f) - (Vector3.right * 0.5f), -Vector3.up, out hit, 1.0f, 1<<9)){
			grounded = true;
			if(rigidbody.velocity.y < 0){
				theTransformHit = hit.transform;
			}
		}
		
		if(jumpEnabled && grounded){
			// Downward velocity is required, so a touch while rising does not relaunch; doJump
			// then disables jumping for 0.2 s.
			if(rigidbody.velocity.y < 0){
				//JUMPJUMPJUMP
				doJump();
				theTransformHit.gameObject.SendMessage("hitPlatform");
			}
		}
		
		//adding horizontal velocity after jump
		xVel = 0;
		// Signed pixel distance of the pointer from screen centre, positive to the left; width 800
		// with the pointer at 500 gives -100.
		if (!Blackbox.isRunningOnMobile) mousePos = Screen.width/2 - Input.mousePosition.x;
		else {
			float accelx;
			accelx = Input.acceleration.y;
			if (leftRightTiltControlsAreInverted) accelx *= -1;
			float velocity = 0; // ref param for smddamp;
			// Equals 0.1·(1 − sensitivity) + 0.45; a sensitivity of 0.5 gives 0.5.
			float maxTilt = Mathf.Lerp(1 - Blackbox.accelerometerSensitivitySmashingBalls, 0.50f, 0.9f);

			// Tilt within ±0.05 is a dead zone; beyond it, tilt is clamped to ±maxTilt and scaled
			// so that full tilt gives a steer of ±1 with the sign flipped.
			if (accelx < -0.05f || accelx > 0.05f)
				steer = -Mathf.Clamp(accelx, -maxTilt, maxTilt) * (1 / maxTilt);
			else steer = 0;
			
			Blackbox.camSteer = Mathf.SmoothDamp(Blackbox.camSteer, steer, ref velocity, 4 * Time.deltaTime);

			float rotationToUse = Blackbox.camSteer;
			// Steering above 0.2 is boosted 8.2 times; camSteer 0.5 gives 4.1 and mousePos -82.
			if (Mathf.Abs(rotationToUse) > 0.2f)
				rotationToUse *= 8.2f;
			else rotationToUse *= 0.95f;

			mousePos = -rotationToUse * 20;
		}
		
		// An offset of -100 gives xVel -2, which the clamp below cuts to -0.4, an x velocity of
		// -2.
		if(mousePos > 1 || mousePos < -1){
			xVel += mousePos * 0.02f;
		}
		if(canMove){
			//anti-cheat
			xPos = transform.position.x;
			if(xVel > maxMoveSpeed){
				xVel = maxMoveSpeed;
			}
			if(xVel < -maxMoveSpeed){
				xVel = -maxMoveSpeed;
			}
			
			// At an edge the body is snapped back and only outward velocity is zeroed, so steering
			// back inward still works.
			if(xPos > gameWidth){
				xPos = gameWidth;	
				rigidbody.MovePosition(new Vector3(gameWidth, transform.position.y, transform.position.z));
				if(xVel > 0){
					xVel = 0;
					Vector3 stoppedVelocity = rigidbody.velocity;
					stoppedVelocity.x = 0;
					rigidbody.velocity = stoppedVelocity;
				}								
			}
			if(xPos < -gameWidth){
				xPos = -gameWidth;
				rigidbody.MovePosition(new Vector3(-gameWidth, transform.position.y, transform.position.z));
				if(xVel < 0){
					xVel = 0;
					Vector3 stoppedVelocity = rigidbody.velocity;
					stoppedVelocity.x = 0;
					rigidbody.velocity = stoppedVelocity;
				}
			}
			
			Vector3 moveVelocity = rigidbody.velocity;
			moveVelocity.x = xVel * 5;
			rigidbody.velocity = moveVelocity;
			Vector3 tiltAngles = transform.eulerAngles;
			// The body leans 0.2 degrees per pixel of offset.
			tiltAngles.z = -(mousePos * 0.2f);
			transform.eulerAngles = tiltAngles;
		}
		
		if(rigidbody.velocity.y < -20 && !gameEnding){
			Vector3 fallAngles = transform.eulerAngles;
			fallAngles.z = 180;
			transform.eulerAngles = fallAngles;
			soundVol = PlayerPrefs.GetFloat("SoundLevel");
			fallingSound.audio.volume = soundVol;
			if (fallingSound.audio.volume > 0)
				fallingSound.audio.Play();
			gameControl.endGame();
			gameEnding = true;//do only one of these
		}
		
		if(gameEnding){
			// After the game ends, the player is pushed toward x = 0 at 5 units per second from
			// either side.
			if(transform.position.x > 0){
				Vector3 returnVelocity = rigidbody.velocity;
				returnVelocity.x = -5;
				rigidbody.velocity = returnVelocity;
			}
			if(transform.position.x < 0){
				Vector3 returnVelocity = rigidbody.velocity;
				returnVelocity.x = 5;
				rigidbody.velocity = returnVelocity;
			}
		}
		
		// Pins the player to this floor with zero velocity and keeps it upside down.
		if(transform.position.y < -4.5){//BOTTOM BORDER IS = -4.5f
			Vector3 bottomPosition = transform.position;
			bottomPosition.y = -4.5f;
			transform.position = bottomPosition;
			Vector3 bottomVelocity = rigidbody.velocity;
			bottomVelocity.y = 0;
			bottomVelocity.x = 0;
			rigidbody.velocity = bottomVelocity;
			
			//ANOYING SOUND when you first hit the ground
			if(!didGroundHitSound){
				soundVol = PlayerPrefs.GetFloat("SoundLevel");
				groundHitSound.audio.volume = soundVol;
				if (groundHitSound.audio.volume > 0)
					groundHitSound.audio.Play();
				didGroundHitSound = true;//only do this once
			}
			Vector3 groundAngles = transform.eulerAngles;
			groundAngles.z = 180;
			transform.eulerAngles = groundAngles;
		}
		
		Vector3 lockedPosition = transform.position;
		lockedPosition.z = theZ;
		transform.position = lockedPosition;
	}
	
	public virtual void doJump (){
		Vector3 jumpVelocity = rigidbody.velocity;
		jumpVelocity.y = jumpPower;
		rigidbody.velocity = jumpVelocity;
		jumpEnabled = false;
		// Jumping is re-enabled 0.2 s later, so the same contact cannot relaunch on the next
		// physics steps.
		Invoke("enableJump", 0.2f);
		float soundVol = PlayerPrefs.GetFloat("SoundLevel");
		jumpSound.audio.volume = soundVol;
		if (jumpSound.audio.volume > 0)
			jumpSound.audio.Play();
	}
	
	public virtual void enableJump (){
		jumpEnabled = true;
	}
	
	public virtual void gameStart (){
		jumpEnabled = true;
		canMove = true;
		rigidbody.isKinematic = false;
		doJump();
	}
	
	public virtual void gameEnd (){
		jumpEnabled = false;
		canMove = false;
	}
}
