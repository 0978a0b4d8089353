using UnityEngine;

/// <summary>
/// The cave runner. It runs along z at Speed, which climbs back to MaxSpeed at a quarter of MaxSpeed a second, and
/// follows the pointer sideways (across the screen is 3 m left to 3 m right), TurnDamping setting how fast. A
/// click jumps, twice at most before it lands again: JumpState counts the jumps, 4 means none are left; the jump is
/// JumpChange times as high while JumpChangeTime lasts. After a hit the turning stays damped for HitAnimationTime.
/// It writes the metres run and the gems picked up into the GameControllerCaveRunner, and ends the level once it
/// has fallen 15 m below where it started.
/// </summary>
[System.Serializable]
public class PlayerControlsCaveRunner : MonoBehaviour
{
	public float MaxSpeed = 10;
	public float Speed;
	public float TurnDamping = 5;
	public string HitAnimation;
	public float HitAnimationTime;
	public float JumpChange = 1;
	public float JumpChangeTime;
	public int JumpState;
	private GameControllerCaveRunner gameController;
	private Vector3 start;
	private float turnDamping;
	private bool jump;

	public virtual void Start()
	{
		gameController = FindObjectOfType(typeof(GameControllerCaveRunner)) as GameControllerCaveRunner;
		start = transform.position;
		turnDamping = TurnDamping;
	}

	public virtual void Update()
	{
		jump |= Input.GetMouseButtonDown(0);
		if (HitAnimationTime > 0)
		{
			HitAnimationTime -= Time.deltaTime;
		}
		else
		{
			TurnDamping = turnDamping;
		}
		if (JumpChangeTime > 0)
		{
			JumpChangeTime -= Time.deltaTime;
		}
		else
		{
			JumpChange = 1;
		}
		gameController.TotalDistance = Mathf.Max(gameController.TotalDistance, transform.position.z - start.z);
		if (transform.position.y < start.y - 15 && enabled)
		{
			enabled = false;
			gameController.EndLevel();
		}
	}

	public virtual void FixedUpdate()
	{
		Speed = Mathf.MoveTowards(Speed, MaxSpeed, MaxSpeed * 0.25f * Time.deltaTime);
		Vector3 v = rigidbody.velocity;
		v.x = ((Input.mousePosition.x / Screen.width - 0.5f) * 6 - transform.position.x) * TurnDamping;
		v.z = Speed;
		if (v.y <= 0 && Physics.Raycast(transform.position, Vector3.down, collider.bounds.extents.y + 0.1f))
		{
			JumpState = 0;
		}
		if (jump && JumpState < 2)
		{
			v.y = 10 * JumpChange;
			JumpState++;
		}
		jump = false;
		rigidbody.velocity = v;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Gem")
		{
			gameController.TotalGems++;
			Destroy(other.gameObject);
		}
	}
}
