/*
 * Puts the costume material chosen in the GameController singleton on this object's renderer, at
 * Start and again each time the object is enabled, such as after a scene reload.
 */
using UnityEngine;

[System.Serializable]
public class ApplyChosenAvatarTextures : MonoBehaviour {
	
	Renderer bobModelRenderer;
	
	public void Start () {
		
		// texturieren
		bobModelRenderer 	=  gameObject.GetComponent(typeof(Renderer)) as Renderer;
		
		if(GameController.GetInstance()){
			bobModelRenderer.sharedMaterial =  GameController.GetInstance().GetChosenCostumeMaterial();
		}
		
	}
	
	
	public virtual void OnEnable (){
		// gets invoked when scene gets reloaded

		if(GameController.GetInstance()){
			// The renderer is looked up here too because Unity calls OnEnable before Start, when
			// bobModelRenderer is still unset.
			bobModelRenderer 	=  gameObject.GetComponent(typeof(Renderer)) as Renderer;			
			bobModelRenderer.sharedMaterial =  GameController.GetInstance().GetChosenCostumeMaterial();
		}

	}
	
}
