/*
 * Base class of the menu screens. It holds the alreadyTriggeredSwitchToNextScene flag, which
 * screens use to block repeated navigation. It also declares virtual Unity messages and drawing
 * hooks with empty or default bodies for the screens to override.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuScreenBaseClass : MonoBehaviour {

		public bool alreadyTriggeredSwitchToNextScene = false;
		public bool shouldShowLoadingTexture = false;

		public virtual void OnGUI () {	
			
			// The base OnGUI returns early when the object is inactive or the component is
			// disabled, and otherwise draws nothing.
			if (!gameObject.active){
				return;
			}
			
			if (!enabled)
				return;
		}

		public virtual void OnSceneEnabled() {
			alreadyTriggeredSwitchToNextScene  = false;
		}
		
		public virtual void OnSceneDisabled () {
		}
		
		public virtual void HideAssets(){
			bool showThis = true;
			
			var thisDeeperMenu = this;
			
			if (!gameObject.active){
				return;
			}
			
			if (!enabled){
				return;
			}
			
			// The components on this object and its children are reduced to distinct GameObjects,
			// root first, keeping only those whose legacy active flag equals showThis.
			Component[] allXComponentsInMenu = gameObject.transform.gameObject.GetComponentsInChildren(typeof(Component));
			ArrayList allXGoInMenu = new ArrayList();
			
			allXGoInMenu.Add(gameObject.transform.gameObject);
			
			foreach(Component xComponent in allXComponentsInMenu){
				if(!allXGoInMenu.Contains(xComponent.gameObject) && xComponent.gameObject.active == showThis){
					allXGoInMenu.Add(xComponent.gameObject);
				}
			}
	
			StartCoroutine(thisDeeperMenu.InActivateGameObjects(allXGoInMenu));
		}
		
		private IEnumerator InActivateGameObjects(ArrayList gameObjects){
			// Waits until the end of the current frame before the coroutine finishes.
			yield return new WaitForEndOfFrame();
		}

		// Unity messages and the hooks that the menu screens override.
		public virtual void Awake () {}
		public virtual void Start () {}
		public virtual void OnEnable () {}
		public virtual void DidPause ( bool paused ) {}
		/// <summary>
		/// The default builds a new scaled Rect: a factor of 2 turns (3, 284, 116, 50) into (6,
		/// 568, 232, 100).
		/// </summary>
		public virtual Rect MultiplyRectBy ( Rect myRect, float factor ) { return new Rect(myRect.x * factor, myRect.y * factor, myRect.width * factor, myRect.height * factor); }
		public virtual void writeTextWithOutline ( string textToWrite, Rect posRec ) {}
		public virtual void writeHeaderTextWithOutline ( string textToWrite, Rect posRec ) {}
		public virtual void writeSmallTextWithOutline ( string textToWrite, Rect posRec ) {}
		public virtual void writeButtonLabelWithOutline ( string textToWrite, Rect posRec ) {}
		public virtual void writeTextWithOutlineBlueLabelVersion ( string textToWrite, Rect posRec ) {}
		public virtual void writeTextWithOutlineRedLabelVersion ( string textToWrite, Rect posRec ) {}
		public virtual void drawLoadingText () {}
		public virtual void drawModeCompletedGUI () {}
		public virtual void drawPauseMenu () {}
		public virtual void getAudioSource () {}
		public virtual void switchToStart () {}
}
