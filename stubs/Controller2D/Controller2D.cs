// Stand-in of the outside platformer controller: the arrow keys run, the Jump button jumps, SuperJump launches,
// Fire1 punches; it moves its CharacterController in the x/y plane under its own gravity.
using UnityEngine;

public class Controller2D : MonoBehaviour
{
	public float runSpeed = 6f, jumpHeight = 2.5f, gravity = 20f, punchReach = 1.2f;
	public Vector3 facing = Vector3.right;
	float vy;

	public virtual void Update()
	{
		CharacterController cc = (CharacterController)GetComponent(typeof(CharacterController));
		float x = Input.GetAxis("Horizontal") * runSpeed;
		if (x != 0f) facing = new Vector3(Mathf.Sign(x), 0f, 0f);
		if (cc.isGrounded && vy < 0f) vy = 0f;
		if (cc.isGrounded && Input.GetButtonDown("Jump")) vy = Mathf.Sqrt(2f * jumpHeight * gravity);
		vy -= gravity * Time.deltaTime;
		if ((cc.Move(new Vector3(x, vy, 0f) * Time.deltaTime) & CollisionFlags.Above) != 0 && vy > 0f) vy = 0f;
		// A punch reaches what stands just in front; the enemies take it as DidPunch.
		if (Input.GetButtonDown("Fire1"))
			foreach (Collider c in Physics.OverlapSphere(transform.position + facing * punchReach, punchReach * 0.5f))
				if (c.gameObject != gameObject) c.gameObject.SendMessage("DidPunch", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Launches straight up so that the jump peaks the given height above here.</summary>
	public virtual void SuperJump(float height)
	{
		vy = Mathf.Sqrt(2f * height * gravity);
	}
}
