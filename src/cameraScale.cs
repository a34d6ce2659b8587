using UnityEngine;

/// <summary>
/// Forces the main camera to a fixed aspect ratio.
/// </summary>
public class cameraScale : MonoBehaviour
{
    public float width;
    public float height;

    // Start is called before the first frame update
    void Start()
    {
        // width / height are floats; for example, 16 and 9 give about 1.78. A height of 0 gives
        // infinity.
        Camera.main.aspect = width / height;
    }
}
