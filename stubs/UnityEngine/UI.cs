// Stand-in for the Unity engine's UI, not Unity itself: only the members that the game and examples/Play call.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// A plain delegate here, unlike Unity, where onClick is a UnityEvent.
        /// </summary>
        public System.Action onClick;
    }
}
