/*
 * Moves a character back and forth along the x axis and turns it around at ledges or obstacles,
 * which three raycasts detect. Each Update casts the rays, flips forward and the probe vectors
 * when needed, faces forward and moves through the CharacterController. DidPunch spawns explosao
 * at the current pose and destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyIA1Hardcore2DPlatformer : MonoBehaviour
{
    public double runSpeed;

    public float rotateSpeed;

    public Vector3 forward;

    public Vector3 forwardTest;

    public Vector3 forwardTest2;

    public Vector3 forwardTest3;

    public float distdiag;

    public int layerMask;

    public GameObject explosao;

    private Vector3 direction;

    public EnemyIA1Hardcore2DPlatformer()
    {
        runSpeed = 6f;
        rotateSpeed = 500f;
        forward = Vector3.right;
        forwardTest = new Vector3(0.5f, -0.5f, 0f);
        forwardTest2 = new Vector3(1f, 0f, 0f);
        forwardTest3 = new Vector3(0.5f, 0.5f, 0f);
        distdiag = 1.8f;
        // -257 clears only bit 8, so the rays test every layer except layer 8.
        layerMask = -257;
    }

    public virtual void DidPunch()
    {
        Instantiate(explosao, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    public virtual void Update()
    {
        Debug.DrawRay(transform.position, forwardTest * distdiag, Color.yellow);
        Debug.DrawRay(transform.position, forwardTest2 * 1f, Color.yellow);
        Debug.DrawRay(transform.position, forwardTest3 * distdiag, Color.yellow);
        // The character turns when the down-diagonal ray finds no ground within distdiag, which is
        // a ledge. It also turns when the up-diagonal ray within distdiag or the horizontal ray
        // within 1 unit hits something.
        if (!Physics.Raycast(transform.position, forwardTest, distdiag, layerMask) || Physics.Raycast(transform.position, forwardTest3, distdiag, layerMask) || Physics.Raycast(transform.position, forwardTest2, 1f, layerMask))
        {
            if (forward == Vector3.right)
            {
                forward = -Vector3.right;
                forwardTest = new Vector3(-0.5f, -0.5f, 0f);
                forwardTest3 = new Vector3(-0.5f, 0.5f, 0f);
            }
            else
            {
                forward = Vector3.right;
                forwardTest = new Vector3(0.5f, -0.5f, 0f);
                forwardTest3 = new Vector3(0.5f, 0.5f, 0f);
            }
            // forwardTest2 has only an x component, so negating it mirrors the horizontal probe to
            // the new side.
            forwardTest2 = -forwardTest2;
        }
        direction = forward;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotateSpeed * Time.deltaTime);
        // Only yaw is kept so the body stays upright. With rotateSpeed 500, the Slerp factor is
        // above 1 at normal frame rates and gets clamped, so turning is effectively instant.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0f);
        // direction was just set to forward, so speedFactor is 1 and the speed is runSpeed, 6 units per
        // second.
        float speedFactor = Vector3.Dot(forward, direction.normalized);
        speedFactor = Mathf.Clamp01(speedFactor);
        direction = forward * (float)runSpeed * speedFactor;
        ((CharacterController)GetComponent(typeof(CharacterController))).SimpleMove(direction);
    }

    public virtual void Main()
    {
    }
}
