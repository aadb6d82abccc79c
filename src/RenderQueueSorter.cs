/*
 * The first instance to wake assigns each group's render queue to its non-null materials, then
 * removes itself; the static flag makes later instances remove themselves without changing
 * anything.
 */
using System;
using UnityEngine;

public class RenderQueueSorter : MonoBehaviour
{
	[Serializable]
	public class QueueGroup
	{
		public int queue;
		public Material[] materials;
	}
	
	public QueueGroup[] queueGroups;
	
	static bool queuesSet = false;
	
	void Awake() {
		if(queuesSet){
			Destroy(this);
			return;
		}

		for(int i=0;i<queueGroups.Length;i++)
		{
			var group = queueGroups[i];
			for(int j=0;j<group.materials.Length;j++)
			{
				if(group.materials[j] != null)
				{
					group.materials[j].renderQueue = group.queue;
				}
			}
		}
		
		queuesSet = true;
		// we no longer need it.
		Destroy(this);
	}
}
