/*
 * Plays fight sounds through two assigned AudioSources: the bell as set up, and a punch clip
 * picked at random from the array for the round.
 */
using UnityEngine;

public class FightingAudioHandler : MonoBehaviour {
	
	public AudioSource m_StartBellSFXSource;
	
	public AudioSource m_AttackHitSource;
	public AudioClip[] m_PunchHit01Clips;
	public AudioClip[] m_PunchHit02Clips;
	public AudioClip[] m_PunchHit03Clips;
	
	
	public void PlayBell()
	{
		if (m_StartBellSFXSource != null)
		{
			m_StartBellSFXSource.Play();
		}
		else
		{
			Debug.LogError("ERROR: null start bell");
		}
	}
	
	public void PlayBoxingPunch(int round)
	{
		AudioClip clip = null;
		// Rounds 0 to 2 pick the three arrays in order; any other round leaves clip null, so
		// nothing plays. Integer Random.Range excludes its upper bound, so a length of 3 gives
		// index 0, 1 or 2.
		switch(round)
		{
			case 0:
				clip = m_PunchHit01Clips[Random.Range(0, m_PunchHit01Clips.Length)];
				break;
			case 1:
				clip = m_PunchHit02Clips[Random.Range(0, m_PunchHit02Clips.Length)];
				break;
			case 2:
				clip = m_PunchHit03Clips[Random.Range(0, m_PunchHit03Clips.Length)];
				break;
			default:
				break;
		}
		
		if (clip != null)
		{
			m_AttackHitSource.clip = clip;
			m_AttackHitSource.Play();
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
}
