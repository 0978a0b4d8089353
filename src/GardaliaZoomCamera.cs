/*
 * Zooms a camera each physics step from the mouse wheel and the plus and minus keys, clamping the
 * result to a configured range. For an orthographic camera it changes orthographicSize between
 * orthographicSizeMin and orthographicSizeMax. For a perspective camera it moves the camera's z
 * position between perspectiveDistanceMin and perspectiveDistanceMax. Start and OnEnable fall back
 * to the main camera and seed currentDistanceValue from the camera, and every zoom path rewrites
 * currentDistanceValue with the clamped result.
 */
using System;
using UnityEngine;

[Serializable]
public class GardaliaZoomCamera : MonoBehaviour
{
	public float zoomSpeed;
	public Camera myCam;
	public float orthographicSizeMin;
	public float orthographicSizeMax;
	public float perspectiveDistanceMin;
	public float perspectiveDistanceMax;
	public bool plusMinusZoomDirectionIsInverted;
	public bool mouseWheelZoomDirectionIsInverted;
	[HideInInspector]
	public float currentDistanceValue;

	public GardaliaZoomCamera()
	{
		zoomSpeed = 80f;
		orthographicSizeMin = 2f;
		orthographicSizeMax = 15f;
		perspectiveDistanceMin = 4f;
		perspectiveDistanceMax = 64f;
	}

	public virtual void Start()
	{
		// Falls back to the scene's main camera when none is assigned in the inspector.
		if (!myCam)
		{
			myCam = Camera.main;
		}
		if (myCam.orthographic)
		{
			currentDistanceValue = myCam.orthographicSize;
		}
		else
		{
			currentDistanceValue = myCam.transform.position.z;
		}
	}

	/// <summary>
	/// Repeats Start's setup so that re-enabling picks up any size or position change made while
	/// disabled. OnEnable also runs before Start on first activation, so this setup runs twice
	/// then.
	/// </summary>
	public virtual void OnEnable()
	{
		if (!myCam)
		{
			myCam = Camera.main;
		}
		if (myCam.orthographic)
		{
			currentDistanceValue = myCam.orthographicSize;
		}
		else
		{
			currentDistanceValue = myCam.transform.position.z;
		}
	}

	/// <summary>
	/// Scales wheel zoom by Time.deltaTime, which inside FixedUpdate returns the fixed timestep.
	/// Wheel zoom per step is therefore axis times zoomSpeed times the fixed step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (myCam.orthographic)
		{
			// With the inverted flag, a positive wheel axis shrinks the size. Without it, the
			// double negation in the else branch grows the size. For example, axis 0.1, speed 80
			// and step 0.02 give a change of 0.16.
			if (mouseWheelZoomDirectionIsInverted)
			{
				myCam.orthographicSize = myCam.orthographicSize + Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
			}
			else
			{
				myCam.orthographicSize = myCam.orthographicSize - Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
			}
			// Clamps after applying the wheel delta, so the size never stays outside the range.
			// For example, 15.1 with a maximum of 15 becomes 15.
			currentDistanceValue = Mathf.Clamp(myCam.orthographicSize, orthographicSizeMin, orthographicSizeMax);
			myCam.orthographicSize = currentDistanceValue;
		}
		else
		{
			if (mouseWheelZoomDirectionIsInverted)
			{
				Vector3 zoomed = myCam.transform.position;
				zoomed.z = myCam.transform.position.z + Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
				myCam.transform.position = zoomed;
			}
			else
			{
				Vector3 zoomed = myCam.transform.position;
				zoomed.z = myCam.transform.position.z - Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
				myCam.transform.position = zoomed;
			}
			// Applies the bounds as two separate writes. A z below the minimum is first raised to
			// it, and then anything above the maximum is lowered. If the minimum exceeded the
			// maximum, the maximum would win because it is applied last.
			Vector3 clampedLow = myCam.transform.position;
			clampedLow.z = Mathf.Max(myCam.transform.position.z, perspectiveDistanceMin);
			myCam.transform.position = clampedLow;
			Vector3 clampedHigh = myCam.transform.position;
			clampedHigh.z = Mathf.Min(myCam.transform.position.z, perspectiveDistanceMax);
			myCam.transform.position = clampedHigh;
			currentDistanceValue = myCam.transform.position.z;
		}
		// Holding plus changes the zoom by a fixed 0.225 per physics step, regardless of zoomSpeed
		// or the timestep. Without the inverted flag it reduces size or z; with the flag it
		// increases them.
		if (Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.KeypadPlus))
		{
			if (plusMinusZoomDirectionIsInverted)
			{
				if (myCam.orthographic)
				{
					myCam.orthographicSize = myCam.orthographicSize + 0.225f;
					myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, orthographicSizeMin, orthographicSizeMax);
					currentDistanceValue = myCam.orthographicSize;
				}
				else
				{
					Vector3 zoomed = myCam.transform.position;
					zoomed.z = myCam.transform.position.z + 0.225f;
					myCam.transform.position = zoomed;
					Vector3 clampedLow = myCam.transform.position;
					clampedLow.z = Mathf.Max(myCam.transform.position.z, perspectiveDistanceMin);
					myCam.transform.position = clampedLow;
					Vector3 clampedHigh = myCam.transform.position;
					clampedHigh.z = Mathf.Min(myCam.transform.position.z, perspectiveDistanceMax);
					myCam.transform.position = clampedHigh;
					currentDistanceValue = myCam.transform.position.z;
				}
			}
			else if (myCam.orthographic)
			{
				myCam.orthographicSize = myCam.orthographicSize - 0.225f;
				myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, orthographicSizeMin, orthographicSizeMax);
				currentDistanceValue = myCam.orthographicSize;
			}
			else
			{
				Vector3 zoomed = myCam.transform.position;
				zoomed.z = myCam.transform.position.z - 0.225f;
				myCam.transform.position = zoomed;
				Vector3 clampedLow = myCam.transform.position;
				clampedLow.z = Mathf.Max(myCam.transform.position.z, perspectiveDistanceMin);
				myCam.transform.position = clampedLow;
				Vector3 clampedHigh = myCam.transform.position;
				clampedHigh.z = Mathf.Min(myCam.transform.position.z, perspectiveDistanceMax);
				myCam.transform.position = clampedHigh;
				currentDistanceValue = myCam.transform.position.z;
			}
		}
		// Plus and minus are checked independently, so holding both applies opposite steps in one
		// call that cancel unless a clamp intervenes.
		if (!Input.GetKey(KeyCode.Minus) && !Input.GetKey(KeyCode.KeypadMinus))
		{
			return;
		}
		// Minus mirrors plus: without the inverted flag it adds 0.225, and with the flag it
		// subtracts 0.225.
		if (plusMinusZoomDirectionIsInverted)
		{
			if (myCam.orthographic)
			{
				myCam.orthographicSize = myCam.orthographicSize - 0.225f;
				myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, orthographicSizeMin, orthographicSizeMax);
				currentDistanceValue = myCam.orthographicSize;
			}
			else
			{
				Vector3 zoomed = myCam.transform.position;
				zoomed.z = myCam.transform.position.z - 0.225f;
				myCam.transform.position = zoomed;
				Vector3 clampedLow = myCam.transform.position;
				clampedLow.z = Mathf.Max(myCam.transform.position.z, perspectiveDistanceMin);
				myCam.transform.position = clampedLow;
				Vector3 clampedHigh = myCam.transform.position;
				clampedHigh.z = Mathf.Min(myCam.transform.position.z, perspectiveDistanceMax);
				myCam.transform.position = clampedHigh;
				currentDistanceValue = myCam.transform.position.z;
			}
		}
		else if (myCam.orthographic)
		{
			myCam.orthographicSize = myCam.orthographicSize + 0.225f;
			myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, orthographicSizeMin, orthographicSizeMax);
			currentDistanceValue = myCam.orthographicSize;
		}
		else
		{
			Vector3 zoomed = myCam.transform.position;
			zoomed.z = myCam.transform.position.z + 0.225f;
			myCam.transform.position = zoomed;
			Vector3 clampedLow = myCam.transform.position;
			clampedLow.z = Mathf.Max(myCam.transform.position.z, perspectiveDistanceMin);
			myCam.transform.position = clampedLow;
			Vector3 clampedHigh = myCam.transform.position;
			clampedHigh.z = Mathf.Min(myCam.transform.position.z, perspectiveDistanceMax);
			myCam.transform.position = clampedHigh;
			currentDistanceValue = myCam.transform.position.z;
		}
	}

	public virtual void Main()
	{
	}
}
