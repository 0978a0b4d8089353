/*
 * A left click anywhere right of the screen's left 100 pixels swaps this object for the
 * controller's shared ragdoll. The ragdoll root takes this object's pose and its renderers are
 * shown. The camera then follows the ragdoll's drag handle, which starts dragging at once. Finally
 * the application state becomes grabbedBob and this object is deactivated.
 */
using UnityEngine;

public class RagdollSwapOnClick : MonoBehaviour {
  public Transform ragdollReplacement;

  CameraScrollingCannonball cameraScrolling;

  private bool ready;
  private GameControllerPlayground gameController;

  /// <summary>
  /// Copies dst's pose from src, then recurses into each child of dst that has a same-named child
  /// under src. Unmatched children keep their pose.
  /// </summary>
  public static void CopyTransformsRecurse(Transform src, Transform dst){
    dst.position = src.position;
    dst.rotation = src.rotation;
    foreach(object child in dst){
      // Calling child returns object. to URS, object is not transform. let's cast it
      Transform t = (Transform)child;
      Transform resultTransform = src.Find(t.name);
      if(resultTransform){
        CopyTransformsRecurse(resultTransform, t);
      }
    }
  }

  public void Start(){
    gameController = GameControllerPlayground.GetInstance();
    cameraScrolling = (CameraScrollingCannonball)Camera.main.GetComponent(typeof(CameraScrollingCannonball));
    ready = true;
  }

  public void Update(){
    if(Input.GetMouseButtonDown(0) && ready){
      // A zero x in the controller's default ragdoll position blocks the swap.
      if(Input.mousePosition.x > 100 && gameController && gameController.ragdollReplacementDefaultPosition.x != 0){
        replaceWithRagdoll();
      }
    }
  }

  public void replaceWithRagdoll(){
    if(ragdollReplacement){
      Transform ragdollObject = gameController.ragdollReplacementRoot;
      gameController.ragdollReplacementRoot.transform.position = gameObject.transform.position;
      gameController.ragdollReplacementRoot.transform.rotation = gameObject.transform.rotation;
      
      Component[] renderers = ragdollObject.GetComponentsInChildren(typeof(Renderer));
      foreach(Renderer r in renderers){
        r.enabled = true;
      }
      DragController dragController = (DragController)ragdollObject.gameObject.GetComponentInChildren(typeof(DragController));
      if(cameraScrolling && dragController){
        cameraScrolling.SetTarget(((DragController)ragdollObject.gameObject.GetComponentInChildren(typeof(DragController))).transform);
        dragController.enabled = true;
        dragController.setIsDragging(true);
      }
      gameController.SetApplicationState(ApplicationState.grabbedBob);

    }
    // This runs even when ragdollReplacement is unset, so a click always hides this object.
    gameObject.SetActiveRecursively(false);
  }
}
