using UnityEngine;

/// <summary>
/// Keeps a fixed world width visible on any aspect ratio by setting the orthographic size from the
/// screen's height-to-width ratio.
/// </summary>
public class FixedWidthCamera : MonoBehaviour 
{
	Camera kamera;
	float size;
	float ratio;
	float screenHeight;

    public float screenWidth = 600;

    void Awake() 
	{
		kamera = GetComponent<Camera>();
		ratio = Screen.height/(float)Screen.width;
		screenHeight = screenWidth*ratio;
		// Example: 1080x1920 gives ratio 1.778, screenHeight 1066.7 and size 5.33. That shows
		// 2*size/ratio = 6 units of width, so the width is always screenWidth/100.
		size = screenHeight/200f;
		kamera.orthographicSize = size;
	}

    /// <summary>
    /// Repeats the Awake calculation every frame so rotation or window resizing keeps the width
    /// fixed.
    /// </summary>
    void Update()
    {
        kamera = GetComponent<Camera>();
        ratio = Screen.height / (float)Screen.width;
        screenHeight = screenWidth * ratio;
        size = screenHeight / 200f;
        kamera.orthographicSize = size;
    }
}
