using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets clicks through to this button only where the sprite pixel is more than 10% opaque.
/// </summary>
public class AlphaButtonClickMask: MonoBehaviour, ICanvasRaycastFilter
{
	protected Image _image;

	public void Start()
	{
	    _image = GetComponent<Image>();

	   Texture2D t2D = _image.sprite.texture;
	   bool error=false;
	   // Error detection
	   if(t2D!=null){
	       // Works well to test the readable state
	       try{
	           // This throws for a texture that is not marked readable, which makes it a
	           // readability probe. The pixels themselves are not used.
	           t2D.GetPixels32();
	       }catch(UnityException e){
	           Debug.LogError(e.Message);
	           error=true;
	       }
	   }else{
	       error=true;
	   }
	   if(error){
	       Debug.LogError("This script need an Image with a readbale Texture2D to work.");
	   }
   }

  	/// <summary>
  	/// Example: pivot 0.5 and rect width 200 with local x 50 gives 0.75. On a sprite at x 0 with
  	/// width 128 that is 96 px, which on a 256 px texture is 0.375.
  	/// </summary>
  	public bool IsRaycastLocationValid(Vector2 sp,Camera eventCamera)
  	{
    	Vector2 localPos;
    	RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform,sp,eventCamera,out localPos);

    	Vector2 pivot = _image.rectTransform.pivot;
    	// Convert Local position to percent position
    	Vector2 pp=new Vector2(pivot.x+(localPos.x/(_image.rectTransform.rect.width)),pivot.y+(localPos.y/(_image.rectTransform.rect.height)));
    	// Convert percent position to sprite position in px
    	Vector2 tp=new Vector2(_image.sprite.rect.x+(pp.x*_image.sprite.rect.width),_image.sprite.rect.y+(pp.y*_image.sprite.rect.height));
    	// ...and finaly convert position to percent of the sprite
    	tp.x/=_image.sprite.texture.width;
    	tp.y/=_image.sprite.texture.height;
    	//Set alpha limit
    	return _image.sprite.texture.GetPixelBilinear(tp.x, tp.y).a > 0.1f;
  	}
}
