using UnityEngine;

/// <summary>
/// Draws an immediate-mode GUI button with the texture that logs when pressed.
/// </summary>
public class VDgui : MonoBehaviour
{
    public Texture2D text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnGUI()   
    {   
        // The rectangle is in screen pixels: position (40,40), size 80 by 20.
        if (GUI.Button(new Rect(40,40,80, 20), text))     
        { 
            print("but1");     
        }
    } 
}
