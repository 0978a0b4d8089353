/*
 * Obstacle that changes the player once when the object tagged PlayerCaveRunner enters its
 * trigger. Start finds that player by tag and applies Offset, Rotation and a random yaw. On a hit
 * it plays HitSound, scales the player's speed and turn damping, sets its velocity to Bounce and
 * hands over animation and jump settings. With StickToPlayer set, Update then keeps it on the
 * player until StickTime runs out.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : MonoBehaviour
{
	private GameObject Player;
	public float SpeedChange = 0.8f;
	public float TurnSpeedChange = 0.1f;
	public Vector3 Bounce = new Vector3(0, 10, 0);
	public float JumpChange = 1f;
	public float JumpChangeTime;
	public string HitAnimation = "Lava";
	public float HitAnimationTime;
	public bool AnimateObstacle;
	private bool HitPlayer;
	public AudioClip HitSound;
	public bool StickToPlayer;
	private bool StuckToPlayer;
	public float StickTime;
	public Transform DisperseEffect;
	public bool LookAtPlayer;
	public Vector3 Rotation = new Vector3(270, 0, 0);
	public Vector3 Offset = new Vector3(0, 0, 0);
	[HideInInspector]
	public float vol;


	void Awake() {
		vol = PlayerPrefs.GetFloat("SoundLevel");
	}



	// Use this for initialization
	void Start () {
		Player = GameObject.FindWithTag("PlayerCaveRunner");
		transform.Translate(Offset, Space.World);
		transform.eulerAngles = Rotation;
		// Only the y angle is randomised, so Rotation (270,0,0) with r = 90 becomes (270,90,0).
		float r = Random.value * 360;
		Vector3 v = this.transform.eulerAngles;
		v.y = r;
		this.transform.eulerAngles = v;
	}
	
	// Update is called once per frame
	void Update () {

		if(Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu) {
			return;
		}
		if(StickToPlayer==true){
			// StuckToPlayer turns true only in OnTriggerEnter, so this countdown starts at the hit
			// and ends by spawning DisperseEffect and destroying the obstacle.
			if (StickTime>0 && StuckToPlayer==true) {
				StickTime -= Time.deltaTime;
				if(Player) transform.position = Player.transform.position;
			} else if (StuckToPlayer==true) {
					StuckToPlayer = false;
					if(DisperseEffect) Instantiate(DisperseEffect,transform.position, Quaternion.identity);
					Destroy(this.gameObject);
			}
		}

		if(LookAtPlayer==true && Player){
					this.transform.LookAt(Player.transform.position);
					Vector3 e = this.transform.eulerAngles;
					e.x = 0;
					this.transform.eulerAngles = e;
					// Clearing x and then z leaves only yaw, so the obstacle turns toward the
					// player without tilting.
					e = this.transform.eulerAngles;
					e.z = 0;
					this.transform.eulerAngles = e;
		}
	}
	
	void OnTriggerEnter(Collider collision) {
		// HitPlayer is never reset, so each obstacle affects the player at most once.
		if (collision.tag == "PlayerCaveRunner" && HitPlayer == false && Player) {
			HitPlayer = true;
			audio.volume = vol;
			if(audio.volume>0) {
				if(StickToPlayer==false) audio.PlayOneShot(HitSound);
				else audio.Play();
			}
			PlayerControlsCaveRunner player = Player.GetComponent("PlayerControlsCaveRunner") as PlayerControlsCaveRunner;
			// For example, Speed 10 with SpeedChange 0.8 becomes 8, and later hits compound.
			player.Speed *= SpeedChange;
			player.rigidbody.velocity = Bounce;
			player.TurnDamping *= TurnSpeedChange;
			player.HitAnimation = HitAnimation;
			player.HitAnimationTime = HitAnimationTime;
			// A hit does not overwrite a jump change that is still counting down.
			if (player.JumpChangeTime<=0) {
				player.JumpChange = JumpChange;
				player.JumpChangeTime = JumpChangeTime;
			}
			if (StickToPlayer==true) {
				StuckToPlayer=true;
				transform.parent = Player.transform.parent;
			}
			if (AnimateObstacle==true) transform.animation.Play();
		}
	}

	void OnTriggerExit(Collider collision) {
		if (collision.tag == "PlayerCaveRunner" && Player) {
			PlayerControlsCaveRunner player = Player.GetComponent("PlayerControlsCaveRunner") as PlayerControlsCaveRunner;
			player.JumpState = 4;
		}
	}
}
