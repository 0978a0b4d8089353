/*
 * On creation, casts random rays up to 10 units out, about 42 to 81 in all. Each hit spawns a drip
 * just off the surface, aligned to its normal, with x and z shrunk by one random factor and spun
 * randomly. Drips last 5 seconds when autoDestroy is set. A time scale of zero spawns none.
 */
using UnityEngine;

public class splatterCore : MonoBehaviour {

  public GameObject drip;
  public RaycastHit hit;
  public bool autoDestroy = true;

  public void Awake () {								
    int dripCount = Random.Range(40,80);
    for(int i = -1; i <= dripCount; i++) {
      if(Time.timeScale > 0){
        Vector3 direction = transform.TransformDirection(Random.onUnitSphere * 5);
        if (Physics.Raycast(transform.position, direction, out hit, 10)) {
          GameObject dripInstance = (GameObject)Instantiate(drip, hit.point + hit.normal * 0.1f, Quaternion.FromToRotation(Vector3.up, hit.normal));
          float fixedRandomValue = Random.value;
          Vector3 dripScale = dripInstance.transform.localScale;
          dripScale.x = dripScale.x * fixedRandomValue;
          dripScale.z = dripScale.z * fixedRandomValue;
          dripInstance.transform.localScale = dripScale;
          dripInstance.transform.RotateAround(hit.point, hit.normal, Random.Range(0, 359));
          if(autoDestroy){
            Destroy(dripInstance, 5);
          }
        }
      }
    }
  }
}
