/*
 * Handles a kite-game trigger. The first time a layer-9 collider enters, it reports to the kite
 * controller either as a queued mark (25 points, with myIndex) or as a ring (15 points), then
 * shows a plane renderer. Start and the reset call both find that renderer among the parent's
 * MeshRenderers.
 */
using System;
using UnityEngine;

[Serializable]
public class RingHitHandlerKite2D : MonoBehaviour
{
	public bool alreadyHitDetectedWithPlayer;
	public int myIndex;
	public bool detectInQueue;
	public bool isACountedMandatoryGoalTrigger;
	private GameControllerKite challengeGameController;
	private MeshRenderer planeMeshRenderer;

	public virtual void resetLevelObjectsOnLevelReload()
	{
		alreadyHitDetectedWithPlayer = false;
		// Keeps the last MeshRenderer under the parent that is not on this object. If there is
		// none, planeMeshRenderer keeps its previous value.
		Component[] componentsInChildren = transform.parent.gameObject.GetComponentsInChildren(typeof(MeshRenderer));

		int i = 0;
		int length = componentsInChildren.Length;
		while (i < length)
		{
			MeshRenderer meshRenderer = (MeshRenderer)componentsInChildren[i];
			if (meshRenderer.gameObject != gameObject)
			{
				planeMeshRenderer = meshRenderer;
			}
			i++;
		}

		// Queued marks hide their plane on reset, so the plane appears only once the mark is
		// passed again.
		if (planeMeshRenderer && detectInQueue)
		{
			planeMeshRenderer.enabled = false;
		}
	}

	public virtual void Start()
	{
		challengeGameController = GameControllerKite.GetInstance();
		Component[] componentsInChildren = transform.parent.gameObject.GetComponentsInChildren(typeof(MeshRenderer));

		int i = 0;
		int length = componentsInChildren.Length;
		while (i < length)
		{
			MeshRenderer meshRenderer = (MeshRenderer)componentsInChildren[i];
			if (meshRenderer.gameObject != gameObject)
			{
				planeMeshRenderer = meshRenderer;
			}
			i++;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!alreadyHitDetectedWithPlayer && 9 == other.gameObject.layer)
		{
			alreadyHitDetectedWithPlayer = true;
			if (detectInQueue)
			{
				challengeGameController.OnQueuedPointTriggerHit(25, "mark passed", isACountedMandatoryGoalTrigger, myIndex);
			}
			else
			{
				challengeGameController.OnRingHit(15, "ring passed", isACountedMandatoryGoalTrigger);
			}
			planeMeshRenderer.enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
