// Stand-in for EZ GUI's SpriteRoot (no art here): a sprite's width, bleed compensation and hiding, which turns its renderer off.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public float width;

	bool m_Hidden;

	public virtual void Hide(bool tf)
	{
		m_Hidden = tf;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.enabled = !tf;
		}
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}

	public void SetBleedCompensation(float x, float y)
	{
	}
}
