using UnityEngine;

/// <summary>
/// Uses the Camera on this GameObject for all ray casts.
/// </summary>
public class splatterCast : MonoBehaviour {

  public GameObject splat;
  public bool createSplatterOnMousedown = false;

  private float startTime;

  public void Start(){
    // Real time, so the grace period below ignores timeScale.
    startTime = Time.realtimeSinceStartup; // try flag 1
  }

  public void Update () {

    if(Input.GetMouseButtonDown(0) && createSplatterOnMousedown){
      
      Ray ray = camera.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit = new RaycastHit();
      if(Physics.Raycast(ray, out hit, Mathf.Infinity))
      {
        // Placed 2.5 units out along the surface normal and removed after 2 seconds.
        GameObject splatInstance = (GameObject)Instantiate(splat, hit.point + hit.normal*2.5f, Quaternion.identity);
        Destroy(splatInstance, 2);   
      }
    }
  }

  public void createSplatter(Vector3 transformPosition){
    // Hits within two real seconds of Start make no splatter.
    if(Time.realtimeSinceStartup - startTime <= 2){  // try flag 1
      // not wholly succeeded hacking the first frame call
      // scene seems to be messed up when started from ragdoll transition level
      // windows edit: all this seems to be a side effect of screenPointToRay
      return;
    }

    // Casts back through the player's screen point and lands on the first collider along that
    // camera ray.
    Vector3 position = camera.WorldToScreenPoint(transformPosition); // player's position on screen
    Ray ray = camera.ScreenPointToRay(position);
    RaycastHit hit = new RaycastHit();
    if(Physics.Raycast(ray, out hit, Mathf.Infinity))
    {
      // Splatters made here are not destroyed by this script.
      GameObject splatInstance = (GameObject)Instantiate(splat, hit.point + hit.normal*2.5f, Quaternion.identity);
    }    
  }
}
