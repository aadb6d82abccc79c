// Stand-in for the Unity engine's GUIText (no engine here): keeps its text, draws nothing.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
