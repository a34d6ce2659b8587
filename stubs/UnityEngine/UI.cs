// Stand-in for the Unity engine (UnityEngine.UI): the image that the scripts show.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        /// <summary>The filled share of the image, 0 to 1.</summary>
        public float fillAmount = 1;
    }
}
