using UnityEngine;

/// <summary>
/// Lays the cave runner's platforms out ahead of the runner along z, starting at this object's place: each one
/// after a gap, with its width, length, top height, sideways shift and turn drawn from the ranges (x to y), and
/// with an obstacle in its first half at the chance ObstacleRate and a gem at the chance GemRate. Platforms far
/// behind the runner are removed, and so is what stood on them.
/// </summary>
[System.Serializable]
public class PlatformCreator : MonoBehaviour
{
	public Vector2 PlatformWidthRange = new Vector2(6, 10);
	public Vector2 PlatformLengthRange = new Vector2(20, 40);
	public Vector2 PlatformHeightRange = new Vector2(-1, 1);
	public Vector2 PlatformGapRange = new Vector2(2, 5);
	public Vector2 PlatformRotateRange = new Vector2(0, 0);
	public Vector2 PlatformShiftRange = new Vector2(-1, 1);
	public float ObstacleRate = 0.2f;
	public float GemRate = 0.5f;
	public GameObject Platform;
	public GameObject Obstacle;
	public GameObject Gem;
	private Transform runner;
	private float nextZ;
	private System.Collections.Generic.List<GameObject> laid = new System.Collections.Generic.List<GameObject>();

	public virtual void Start()
	{
		runner = GameObject.FindWithTag("PlayerCaveRunner").transform;
		nextZ = transform.position.z;
	}

	public virtual void Update()
	{
		while (nextZ < runner.position.z + 150)
		{
			nextZ += Random.Range(PlatformGapRange.x, PlatformGapRange.y);
			float length = Random.Range(PlatformLengthRange.x, PlatformLengthRange.y);
			float top = transform.position.y + Random.Range(PlatformHeightRange.x, PlatformHeightRange.y);
			float x = transform.position.x + Random.Range(PlatformShiftRange.x, PlatformShiftRange.y);
			GameObject platform = (GameObject)Instantiate(Platform, new Vector3(x, top - 0.5f, nextZ + length / 2), Quaternion.Euler(0, Random.Range(PlatformRotateRange.x, PlatformRotateRange.y), 0));
			platform.transform.localScale = new Vector3(Random.Range(PlatformWidthRange.x, PlatformWidthRange.y), 1, length);
			if (Random.value < ObstacleRate)
			{
				laid.Add((GameObject)Instantiate(Obstacle, new Vector3(x, top, nextZ + Random.Range(5, length / 2)), Quaternion.identity));
			}
			if (Random.value < GemRate)
			{
				laid.Add((GameObject)Instantiate(Gem, new Vector3(x, top + 1, nextZ + Random.Range(1, length - 1)), Quaternion.identity));
			}
			laid.Add(platform);
			nextZ += length;
		}
		foreach (GameObject behind in laid.FindAll(o => !o || o.transform.position.z + 100 < runner.position.z))
		{
			Destroy(behind);
			laid.Remove(behind);
		}
	}
}
