/*
 * Builds three parallax background layers as children of this object. Callers can then switch all
 * the layers on or off together, or set one scroll speed that each later layer receives slightly
 * reduced.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour
{
	List<ParallaxLayer> _layers = new List<ParallaxLayer>();
	
	// Use this for initialization
	void Start ()
	{
		GameObject go = (GameObject)GameObject.Instantiate(ResourceFactory.getResourcePath(ResourceFactory.BACKGROUND_01));
		go.transform.parent = transform;
		_layers.Add(go.GetComponent<ParallaxLayer>());
	
		go = (GameObject)GameObject.Instantiate(ResourceFactory.getResourcePath(ResourceFactory.BACKGROUND_02));
		go.transform.parent = transform;
		_layers.Add(go.GetComponent<ParallaxLayer>());
		
		go = (GameObject)GameObject.Instantiate(ResourceFactory.getResourcePath(ResourceFactory.BACKGROUND_03));
		go.transform.parent = transform;
		_layers.Add(go.GetComponent<ParallaxLayer>());
	}
	
	void Update()
	{
	}
	
	public void activateLayers()
	{
		// Until Start has filled the list, this and the other layer methods change nothing.
		foreach (ParallaxLayer layer in _layers)
		{
			layer.isActive = true;
		}
	}
	
	public void deactivateLayers()
	{
		foreach (ParallaxLayer layer in _layers)
		{
			layer.isActive = false;
		}
	}
	
	public void setScrollSpeed(float val)
	{
		float factor = 0.9f;
		// With val 10 the layers get 1, 0.9 and 0.81, in the order Start added them.
		val *= 0.1f;
		
		foreach (ParallaxLayer layer in _layers)
		{
			layer.scrollSpeed = val;
			
			val *= factor;
		}
	}
}
