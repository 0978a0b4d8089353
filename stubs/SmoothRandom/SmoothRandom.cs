// Stand-in of the outside smooth-noise helper: a vector that wanders smoothly over game time, each axis in -1..1.
using UnityEngine;

public static class SmoothRandom
{
	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * 0.01f * speed;
		return new Vector3(Noise(t, 0.3f), Noise(t, 11.7f), Noise(t, 23.1f));
	}

	// Three octaves of Perlin noise along one row of the noise plane.
	static float Noise(float t, float row)
	{
		float sum = 0f, amp = 1f, norm = 0f;
		for (int i = 0; i < 3; i++, t *= 2f, amp *= 0.5f) { sum += amp * (Mathf.PerlinNoise(t * 10f, row) * 2f - 1f); norm += amp; }
		return sum / norm;
	}
}
