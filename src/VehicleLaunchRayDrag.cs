/*
 * Runs a two-phase vehicle challenge. In edit mode the player drags objects hit by a mouse ray.
 * Pressing GO FOR IT switches to driving, where the chosen vehicle's CarController holds the
 * accelerator until a 100-second timer fires or the level reloads. addPoint counts points only
 * outside edit mode and copies the total to the global challenge score. OnGUI draws the camera
 * button, the start or reset button and a speed readout.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleLaunchRayDrag : MonoBehaviour
{
	public GameObject[] vehicles;
	public StandardGUI guiController;
	private GameController globalGameController;
	public int chosenVehicleIndex;
	private int points;
	private GameObject chosenVehicleGO;
	private CarController chosenVehiclesCarController;
	private bool isInEditMode;
	private bool shouldAccelerateVehicle;
	public CameraCTRLVelsaVex viewSwitcher;
	private bool rayHitted;
	private Transform ghostObject;
	public Camera myCam;
	private Vector3 initTargetPosition;
	private Vector3 initPosition;

	public VehicleLaunchRayDrag()
	{
		isInEditMode = true;
	}

	public virtual void enableCurrentVehicleGO()
	{
		chosenVehicleGO.SetActiveRecursively(true);
	}

	/// <summary>
	/// Caches the chosen GameObject and its CarController, which Update and OnGUI use later.
	/// </summary>
	public virtual void setChosenVehicleGO(int index)
	{
		chosenVehicleIndex = index;
		chosenVehicleGO = vehicles[chosenVehicleIndex];
		chosenVehiclesCarController = (CarController)chosenVehicleGO.GetComponent(typeof(CarController));
	}

	public virtual void Start()
	{
		guiController = (StandardGUI)UnityEngine.Object.FindObjectOfType(typeof(StandardGUI));
		globalGameController = GameController.GetInstance();
		points = 0;
		// Resets gravity to the standard downward 9.81 m/s², since Physics.gravity applies to the
		// whole scene.
		Physics.gravity = new Vector3(0f, -9.81f, 0f);
		setChosenVehicleGO(0);
	}

	public virtual void addPoint(int addValue)
	{
		if (!isInEditMode)
		{
			points += addValue;
			if (globalGameController)
			{
				globalGameController.totalScoreThisChallenge = points;
			}
		}
	}

	public virtual void Update()
	{
		if (!isInEditMode)
		{
			if (shouldAccelerateVehicle)
			{
				chosenVehiclesCarController.accelKey = true;
			}
			else
			{
				chosenVehiclesCarController.accelKey = false;
			}
		}
		else
		{
			if (Input.GetButtonDown("Fire1"))
			{
				bool picked = false;
				RaycastHit hit = default(RaycastHit);
				Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
				// The raycast mask hits every layer except layer 18.
				int layerMask = 1 << 18;
				layerMask = ~layerMask;
				if (Physics.Raycast(ray, out hit, 1000f, layerMask))
				{
					picked = true;
					ghostObject = hit.collider.gameObject.transform;
				}
				if (picked && ghostObject)
				{
					// Dragging works on ray directions scaled to 100 units rather than on world
					// hit points. The object moves by the change in that scaled direction since
					// the press, added to its position at press time.
					initPosition = ray.direction * 100f;
					initTargetPosition = ghostObject.transform.position;
				}
			}
			if (Input.GetButton("Fire1") && ghostObject)
			{
				Ray ray2 = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
				Debug.Log("ray2.origin:" + ray2.direction * 10f);
				Vector3 currentPosition = ray2.direction * 100f;
				Vector3 offset = currentPosition - initPosition;
				ghostObject.transform.position = initTargetPosition + offset;
			}
			if (Input.GetButtonUp("Fire1"))
			{
				ghostObject = null;
			}
		}
	}

	public virtual void disableVehicleAcceleration()
	{
		shouldAccelerateVehicle = false;
	}

	public virtual void setIsInEditMode(bool shouldBe)
	{
		isInEditMode = shouldBe;
		if (!isInEditMode)
		{
			shouldAccelerateVehicle = true;
			// Acceleration turns off after 100 seconds unless the Reset button cancels the pending
			// call first.
			Invoke("disableVehicleAcceleration", 100f);
		}
	}

	public virtual void OnGUI()
	{
		if (guiController)
		{
			GUI.skin = guiController.mySkin;
		}
		if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 140, 80f, 60f), "Cam"))
		{
			viewSwitcher.setNextView();
		}
		if (isInEditMode)
		{
			if (GUI.Button(new Rect(Screen.width - 200, Screen.height - 80, 180f, 60f), "GO FOR IT"))
			{
				setIsInEditMode(false);
			}
		}
		else
		{
			if (shouldAccelerateVehicle)
			{
				// Shows speed in km/h as the rigidbody speed in m/s times 3.6, floored. For
				// example, 10 m/s shows 36.
				GUI.Label(new Rect(0f, 60f, 110f, 200f), "km/h: " + Mathf.Floor(chosenVehicleGO.rigidbody.velocity.magnitude * 3.6f));
			}
			if (GUI.Button(new Rect(Screen.width - 200, Screen.height - 80, 180f, 60f), "Reset"))
			{
				CancelInvoke("disableVehicleAcceleration");
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	public virtual void Main()
	{
	}
}
