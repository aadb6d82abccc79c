using UnityEngine;

/// <summary>
/// The voice-over pools kept across an event's scenes. Callers set an entry to null once it has
/// played; cleanup drops those entries so no later round picks an empty one.
/// </summary>
public class PersistentData : MonoBehaviour
{
	public AudioSource[] HitVO = new AudioSource[0];
	public AudioSource[] RandomVO = new AudioSource[0];
	public AudioSource[] StartVO = new AudioSource[0];

	public void cleanup()
	{
		HitVO = System.Array.FindAll(HitVO, vo => vo != null);
		RandomVO = System.Array.FindAll(RandomVO, vo => vo != null);
		StartVO = System.Array.FindAll(StartVO, vo => vo != null);
	}
}
