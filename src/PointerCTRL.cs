/*
 * Drives a cursor marker that follows the mouse over Floor-tagged surfaces and spawns a bomb
 * prefab where the mouse ray hits when Fire1 is released. While another collider overlaps the
 * marker's trigger, firing is blocked and the marker turns red.
 */
using UnityEngine;
[System.Serializable]
public class PointerCTRL : MonoBehaviour
{
    public Color startColor;
    public GameObject singularityBomb;
    public GameObject singularityBombLQ;
    public GUIText mainGUI;
    public bool canFire = true;
    public virtual void Awake()
    {
        // The low-quality prefab replaces the normal one when MainCTRL.highQuality is false when
        // this Awake runs.
        if (!MainCTRL.highQuality)
        {
            singularityBomb = singularityBombLQ;
        }
        // Kept so OnTriggerExit can restore the marker's original color.
        startColor = renderer.material.color;
    }
    public virtual System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        // Hides the GUI text two seconds after start.
        mainGUI.enabled = false;
    }
    public virtual void Update()
    {
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit mouseRayHit;
        mouseRayHit = new RaycastHit();
        // When the ray misses, mouseRayHit keeps its default, with no collider, and no bomb is spawned.
        if (Physics.Raycast(mouseRay, out mouseRayHit))
        {
            if (mouseRayHit.transform.tag == "Floor")
            {
                // Only Floor hits move the marker.
                transform.position = mouseRayHit.point;
            }
        }
        if (Input.GetButtonUp("Fire1"))
        {
            // Firing needs any hit collider, not only a Floor one, so a bomb can appear on other
            // surfaces at the hit point.
            if (canFire && mouseRayHit.collider)
            {
                Instantiate(singularityBomb, mouseRayHit.point, Quaternion.identity);
            }
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        canFire = false;
        renderer.material.color = Color.red;
    }
    public virtual void OnTriggerExit(Collider other)
    {
        canFire = true;
        renderer.material.color = startColor;
    }
}
