/*
 * Moves this object's transform smoothly between a list of preset camera views, picked with the
 * View1 to View10 buttons or stepped through with setNextView. Each switch goes through
 * triggerSwitchToView, which clears canMove and starts the MoveCamera coroutine. Update ignores
 * the view buttons while canMove is false, and MoveCamera sets it back to true when the move ends.
 * View numbers are 1-based, so view n uses views[n - 1].
 */
using UnityEngine;
[System.Serializable]
public class CameraCTRLVelsaVex : MonoBehaviour
{
    public float moveTime = 0.5f;
    public int currentView = 1;
    public int targetView = 1;
    public bool canMove = true;
    public ViewInfo[] views= new ViewInfo[1];
    /// <summary>
    /// Steps one view forward and wraps past the last one; with three views, 3 becomes 4, which is
    /// over views.Length, so it goes back to 1. It does not check canMove.
    /// </summary>
    public virtual void setNextView()
    {
        targetView++;
        if (targetView > views.Length)
        {
            targetView = 1;
        }
        triggerSwitchToView(targetView);
    }
    public virtual void triggerSwitchToView(int paramTargetViewNumber)
    {
        // Only numbers no higher than views.Length get through; anything larger leaves every field
        // as it is.
        if (paramTargetViewNumber - 1 < views.Length)
        {
            targetView = paramTargetViewNumber;
            CancelInvoke();
            // Detaching the camera first makes the move happen in world space, with no parent
            // transform carrying it along.
            camera.transform.parent = null;
            // The move always takes 0.5 seconds here.
            StartCoroutine(MoveCamera(0.5f, (views[paramTargetViewNumber - 1]).viewTransform));
            currentView = paramTargetViewNumber;
            canMove = false;
        }
    }
    public virtual void Update()
    {
        if (canMove)
        {
            // Pressing the button of the view already shown does nothing.
            if (Input.GetButtonDown("View1"))
            {
                if (currentView != 1)
                {
                    targetView = 1;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View2"))
            {
                if (currentView != 2)
                {
                    targetView = 2;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View3"))
            {
                if (currentView != 3)
                {
                    targetView = 3;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View4"))
            {
                if (currentView != 4)
                {
                    targetView = 4;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View5"))
            {
                if (currentView != 5)
                {
                    targetView = 5;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View6"))
            {
                if (currentView != 6)
                {
                    targetView = 6;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View7"))
            {
                if (currentView != 7)
                {
                    targetView = 7;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View8"))
            {
                if (currentView != 8)
                {
                    targetView = 8;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View9"))
            {
                if (currentView != 9)
                {
                    targetView = 9;
                    triggerSwitchToView(targetView);
                }
            }
            if (Input.GetButtonDown("View10"))
            {
                if (currentView != 10)
                {
                    targetView = 10;
                    triggerSwitchToView(targetView);
                }
            }
        }
    }
    public virtual System.Collections.IEnumerator MoveCamera(float time, Transform toView)
    {
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;
        var originalTime = time;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The ratio falls from 1 to 0, so the position runs from the start pose to the target.
            // With 0.5 s, after 0.25 s the ratio is 0.5 and the camera is halfway. Lerp and Slerp
            // clamp the ratio, so a negative time on the last frame lands exactly on the target.
            transform.position = Vector3.Lerp(toView.position, pos, time / originalTime);
            transform.rotation = Quaternion.Slerp(toView.rotation, rot, time / originalTime);
            yield return null;
        }
        // This reads targetView when the loop ends, not the toView argument. If the view asks for
        // it, the camera is parented to the view transform's parent so it follows that object from
        // then on.
        if ((views[targetView - 1]).camShouldBecomeChildOfTargetWhenReached)
        {
            camera.transform.parent = (views[targetView - 1]).viewTransform.parent;
        }
        canMove = true;
    }
}
