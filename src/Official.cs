/*
 * Shows the given string on its assigned sign; signText must be set.
 */
using UnityEngine;

public class Official : MonoBehaviour
{
	public SpriteText signText;

	public void setSignText(string text)
	{
		signText.Text = text;
	}
}
