using UnityEngine;


public class SpriteTexturesim : MonoBehaviour {

	// UV tile property - use it to adjust for your texture
	public int uvAnimationTileX = 27; //<---- MUST be INT
	/// <summary>
	/// Both tile counts must be above zero, since they divide the UV size and the frame count.
	/// </summary>
	public int uvAnimationTileY = 1; //<---- MUST be INT
	/// <summary>
	/// Example: 27x1 tiles at 10 fps, at 3.5 seconds, gives index 35 % 27 = 8. That is column 8,
	/// with U offset 8/27.
	/// </summary>
	public float framesPerSecond = 10.0f;
public Texture sprite;
    // Update is called once per frame
	void  Update (){
		//Calculate current sprite's index number
		int spriteIndex = (int)(Time.time*framesPerSecond);
		
		//Repeat when exhausting all frames
		spriteIndex = spriteIndex % (uvAnimationTileX * uvAnimationTileY); 
		
		// Size of every tile
		Vector2 size = new Vector2 ( 1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY );
		
		//Calculate current column number
        int iColumn = ( spriteIndex % uvAnimationTileX );
		
		//Calculate current row number
		int iRow = ( spriteIndex / uvAnimationTileX );
		
		// Create Vector2 for the UV
		Vector2 uvOffset = new Vector2 ( iColumn*size.x, 1.0f - size.y - iRow*size.y );
		
		//Set texture material and scale properties
		//Note that material is a property of the renderer component
		renderer.material.SetTextureOffset ("_MainTex", uvOffset);				
		// V runs from the bottom, so row 0 is offset to the top band.
		renderer.material.SetTextureScale ("_MainTex", size);				
	}
	}
