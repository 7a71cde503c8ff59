// Stand-in for Unity's UI (UnityEngine.UI): texts and images, shown by the host's console.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
