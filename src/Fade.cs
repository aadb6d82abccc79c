/*
 * Fades the renderer's alpha from 1 to 0 over fadeTime seconds after each startFade call. With
 * deactivateAutomatically set, the object starts inactive, restarts the fade whenever it is
 * enabled, and switches itself off when alpha reaches zero.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	Color _alpha = new Color(1f, 1f, 1f, 1f);
	float _count;
	
	public float fadeTime = 1f;
	public bool deactivateAutomatically = true;
	
	void Awake()
	{
		if (deactivateAutomatically)
			gameObject.active = false;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		_count += Time.deltaTime;
		// With fadeTime 1, alpha is 0.75 after 0.25 s; once it reaches zero it is no longer
		// written to the material.
		_alpha.a = 1f - (_count / fadeTime);
		
		if (_alpha.a <= 0f)
		{
			if (deactivateAutomatically)
				gameObject.active = false;
		}
		else
		{
			renderer.material.color = _alpha;
		}
	}
	
	void OnEnable()
	{
		if (deactivateAutomatically)
			startFade();
	}
	
	public void startFade()
	{
		_alpha = new Color(1f, 1f, 1f, 1f);
		renderer.material.color = _alpha;
		
		_count = 0f;
	}
}
