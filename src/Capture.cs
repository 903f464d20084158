/*
 * Renders the given camera once into a screen-sized render texture and copies its pixels into a
 * new RGB24 texture. The result is stored in Global.GameEndCapture, and GetCapture reads it back
 * from there.
 */
using UnityEngine;

public class Capture {

	public static void CaptureScreen(Camera camera) {
		Rect rect = new Rect(Screen.width * 0f, Screen.height*0f, Screen.width*1f, Screen.height*1f);

		RenderTexture renderTexture = new RenderTexture ((int)rect.width, (int)rect.height, 0);
		camera.targetTexture = renderTexture;
		camera.Render();  
		
		RenderTexture.active = renderTexture;  
		Texture2D screenShoot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false); 
		// ReadPixels reads from RenderTexture.active, which is why that is set to the camera's
		// target just before this call.
		screenShoot.ReadPixels(rect, 0, 0);  
		screenShoot.Apply();
		
		// Resets the camera target and the active render texture so the camera draws to the screen
		// again.
		camera.targetTexture = null;  
		RenderTexture.active = null;
		
		Global.GameEndCapture = screenShoot;
	}

	public static Texture2D GetCapture()
	{
		return Global.GameEndCapture;
	}

}
