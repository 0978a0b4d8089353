/*
 * Paints a decal into a texture where the mouse ray hits a mesh collider, for as long as the left
 * button is held. Update raycasts, GrabTexture picks the hit renderer's main or normal-map
 * texture, optionally replacing it with a copy, and ApplyDecal blends the tinted decal into it.
 * The grabbed texture is cached in paintTex, so later hits on other objects still paint into the
 * first texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PaintOnTexture : MonoBehaviour {
	
	public Texture2D decalMap ;
	public float opacity =  1.0f ;
	public Color tintColor =  Color.white;
	public bool paintNormalMap  =  false;
	public bool instantiateModifiedTextures  =  true;
	private ArrayList instantiatedTextures  =  new ArrayList();
	private Texture2D paintTex;
	
	private Color[] decalPixels;
	
	public virtual void  Start (){
	}
	
	
	public virtual void  ApplyDecal ( Vector2 uv , Texture2D target  ){
		
		//calculate center pixel of decal
		int center_x = (int)(uv.x * target.width);
		// Example: UV (0.5, 0.5) on a 512x512 target gives centre (256, 256); a 64x64 decal then
		// covers 224 to 288 on each axis.
		int center_y = (int)(uv.y * target.height);

		//calculate which pixels of the texture we'll be decaling
		int corner1_x = center_x - decalMap.width / 2 ;
		int corner1_y = center_y - decalMap.height / 2 ;
		
		int x;
		int y;
		int x2;
		int y2;
		Color[] pixels;
		

		// Clamping keeps the copied region inside the target. The decal read offset x - corner1_x
		// then skips decal pixels cut off at the left or bottom edge: centre x 10 with a 64-wide
		// decal gives corner -22, x 0 and offset 22.
		x = Mathf.Clamp (center_x - decalMap.width / 2, 0, target.width);
		y = Mathf.Clamp (center_y - decalMap.height / 2, 0, target.height);
		x2 = Mathf.Clamp (center_x + decalMap.width / 2, 0, target.width);
		y2 = Mathf.Clamp (center_y + (decalMap.height / 2), 0, target.height);
		
			
		
		// A zero-width or zero-height region means the decal does not overlap the target.
		if (x == x2 || y == y2) {
			 //we're off the texture
			 
			 target.Apply();
			 return ;
		
			
		}
		
		
		
		pixels = target.GetPixels(x, y, x2 - x, y2 - y);
		
		// Get the decal pixels covering that area
		decalPixels = decalMap.GetPixels(x - corner1_x, y - corner1_y, x2 - x, y2 - y);
		float decalAlpha;
		
		
		for (int perPixel = 0;perPixel < pixels.Length; perPixel++) {
			
			
			// Each pixel moves toward the tinted decal colour by decal alpha times opacity, so
			// alpha 0.5 at opacity 1 gives an even mix.
			decalAlpha = decalPixels[perPixel].a * opacity;
			Color tintedColor = tintColor * decalPixels[perPixel];
			pixels[perPixel] = Color.Lerp(pixels[perPixel], tintedColor, decalAlpha);
		}
		
		
		target.SetPixels (x, y, x2 - x, y2 - y, pixels);
		// Apply uploads the changed pixels so the renderer shows them.
		target.Apply ();
	
	}
	
	
	public virtual Texture2D  GrabTexture ( Renderer renderer  ){
		
		Texture2D texToReturn = null;
		
		
		if (paintNormalMap) {
			texToReturn = renderer.sharedMaterial.GetTexture("_BumpMap") as Texture2D;
		} else {
			texToReturn = renderer.sharedMaterial.mainTexture as Texture2D;

		}
		// Accessing renderer.material gives the renderer its own material instance, so the new
		// texture does not replace the one on the shared material.
		if (instantiateModifiedTextures && instantiatedTextures.IndexOf(renderer) == -1) {
			Texture2D tmpTexture = null;
			if (texToReturn != null) {
				tmpTexture = new Texture2D(texToReturn.width, texToReturn.height);
				tmpTexture.SetPixels(texToReturn.GetPixels());
				texToReturn = tmpTexture;
			} else {
				// Without a source texture, a 256x256 fill is made: white, or (0.5, 0.5, 1) for a
				// flat normal map.
				tmpTexture = new Texture2D( 256 , 256 );
				Color[] fillColor = new Color[tmpTexture.width * tmpTexture.height];
				Color theFillColor = Color.white;
				if (paintNormalMap) {
					theFillColor = new Color(.5f, .5f, 1,1);
				}
				for (int i = 0; i < fillColor.Length; i++) {
					fillColor[i] = theFillColor;
				}
				
				tmpTexture.SetPixels(fillColor);
				texToReturn = tmpTexture;

			}
			
			if (paintNormalMap) {
				renderer.material.SetTexture("_BumpMap", texToReturn);
			} else {
				renderer.material.mainTexture = texToReturn;
			}
		}
		
		return texToReturn;
	}
	
	public virtual void  Update (){
		if(!Input.GetMouseButton(0))
			return;
		
		RaycastHit hit;
		// Needs a camera tagged MainCamera.
		if (!Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		

		Debug.Log("hit");
		Renderer rend = hit.collider.renderer;
		MeshCollider meshCollider = hit.collider as MeshCollider;


		// hit.textureCoord is only valid for mesh colliders, so other hits are ignored.
		if (rend == null || rend.sharedMaterial == null || meshCollider == null )
			return;
		
		Debug.Log("should paint");

		if(paintTex == null)
			paintTex = GrabTexture(rend);
		
		if(paintTex != null)
			ApplyDecal (hit.textureCoord, paintTex);

	}
}
