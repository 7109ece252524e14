// Stand-in for UnityEngine.UI: the Image, Text and Button parts that the scripts set.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
