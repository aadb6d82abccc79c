// Stand-in for the Unity engine's MonoBehaviour (no engine here): the base of scripts, which get messages by name and run coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}
	}
}
