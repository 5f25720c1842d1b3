/*
 * Pixelates the camera image by copying it into a temporary texture divided by pixelizeX and
 * pixelizeY, then stretching it back with the chosen filter; Point filtering makes the cells
 * blocky.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Pixelizer")]
public class SimplePixelizer : MonoBehaviour {

	public FilterMode filterMode = FilterMode.Point;
	
	public int pixelizeX = 1;
	public int pixelizeY = 1;
	
	protected void Start () {
		if(!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		if (pixelizeX <= 0)
			pixelizeX = 1;
			
		if (pixelizeY <= 0)
			pixelizeY = 1;
	
		// For example 1920 wide with pixelizeX 4 gives 480; sizes below 1 are raised to 1.
		int rtW = source.width/pixelizeX;
		int rtH = source.height/pixelizeY;
		
		RenderTexture buffer = RenderTexture.GetTemporary(rtW > 0 ? rtW : 1, rtH > 0 ? rtH : 1, 0);

		buffer.filterMode = filterMode;
		
		Graphics.Blit (source, buffer);
		Graphics.Blit (buffer, destination);
		
		RenderTexture.ReleaseTemporary (buffer);
	}
}
