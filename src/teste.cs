/*
 * Walks a CharacterController back and forth along the world X axis, turning around at ledges and
 * obstacles. Each Update casts three rays from the object's position in the facing direction: one
 * diagonally down, one straight ahead and one diagonally up. If the down ray finds nothing, or
 * either other ray hits, the facing and all three ray vectors are mirrored, and the object then
 * faces that way and moves at runSpeed.
 */
using System;
using UnityEngine;
[Serializable]
public class teste : MonoBehaviour
{
    public double runSpeed;
    public float rotateSpeed;
    public Vector3 forward;
    public Vector3 forwardTest;
    public Vector3 forwardTest2;
    public Vector3 forwardTest3;
    public float distdiag;
    public int layerMask;
    private Vector3 direction;
    public teste()
    {
        this.runSpeed = 6;
        this.rotateSpeed = 500;
        this.forward = Vector3.right;
        this.forwardTest = new Vector3(0.5f, -0.5f, 0);
        this.forwardTest2 = new Vector3(1, 0, 0);
        this.forwardTest3 = new Vector3(0.5f, 0.5f, 0);
        this.distdiag = 1.8f;
        // -257 is the bitwise complement of 1 << 8, so every raycast tests all layers except layer
        // 8.
        this.layerMask = -257;
    }
    public virtual void Update()
    {
        Debug.DrawRay(this.transform.position, this.forwardTest * this.distdiag, Color.yellow);
        Debug.DrawRay(this.transform.position, this.forwardTest2 * 1f, Color.yellow);
        Debug.DrawRay(this.transform.position, this.forwardTest3 * this.distdiag, Color.yellow);
        // Turn when there is no ground ahead and below, or something is hit ahead and above, or
        // within one unit straight ahead.
        if (!Physics.Raycast(this.transform.position, this.forwardTest, this.distdiag, this.layerMask) || Physics.Raycast(this.transform.position, this.forwardTest3, this.distdiag, this.layerMask) || Physics.Raycast(this.transform.position, this.forwardTest2, 1f, this.layerMask))
        {
            if ((this.forward == Vector3.right))
            {
                this.forward = -Vector3.right;
                this.forwardTest = new Vector3(-0.5f, -0.5f, 0);
                this.forwardTest3 = new Vector3(-0.5f, 0.5f, 0);
            }
            else
            {
                this.forward = Vector3.right;
                this.forwardTest = new Vector3(0.5f, -0.5f, 0);
                this.forwardTest3 = new Vector3(0.5f, 0.5f, 0);
            }
            this.forwardTest2 = -this.forwardTest2;
        }
        this.direction = this.forward;
        // With rotateSpeed 500 and a 0.02 s frame, t is 10; Slerp clamps t to 1, so the turn
        // completes in a single frame.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(this.direction), this.rotateSpeed * Time.deltaTime);
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
        // direction was just set to forward, a unit vector, so a is 1 and the full runSpeed is
        // applied.
        var a = Vector3.Dot(this.forward, this.direction.normalized);
        a = Mathf.Clamp01(a);
        this.direction = this.forward * ((float) this.runSpeed) * a;
        ((CharacterController) this.GetComponent(typeof(CharacterController))).SimpleMove(this.direction);
    }
    public virtual void Main()
    {
    }
}
