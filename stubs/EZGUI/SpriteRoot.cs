// Stand-in for EZ GUI's SpriteRoot (no art here): a sprite's width, bleed compensation and whether it is hidden.
public class SpriteRoot : AnimatedSprite
{
	public float width;

	bool m_Hidden;

	public override void Hide(bool tf)
	{
		m_Hidden = tf;
		base.Hide(tf);
	}

	public bool IsHidden()
	{
		return m_Hidden;
	}

	public void SetBleedCompensation(float x, float y)
	{
	}
}
