/*
 * Holds sound name and source index arrays from construction; either is null when omitted.
 */
using UnityEngine;

public class LevelData 
{
	public string[] initSounds;
	public int[] initSoundSourceIndices;
	
	public LevelData( string[] initSoundsVal = null, int[] initSoundSourceIndiceVal = null )
	{
		initSounds = initSoundsVal;
		initSoundSourceIndices = initSoundSourceIndiceVal;
	}
}
