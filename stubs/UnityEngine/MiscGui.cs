// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout) and GUIText: nothing is drawn; GUIText keeps its settings.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }

    public static class GUILayout
    {
        public static void Box(string text)
        {
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
    }
}
