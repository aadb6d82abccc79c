// Stand-in for EZ GUI's SpriteText (no font here): keeps the text it is given.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	string m_Text = "";

	public string Text
	{
		get { return m_Text; }
		set { m_Text = value ?? ""; }
	}
}
