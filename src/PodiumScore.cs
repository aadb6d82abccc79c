/*
 * Caches the three score labels of a podium scoreboard and writes numbers into them; each label is
 * the SpriteText on a child named Score under a named child.
 */
using UnityEngine;

public class PodiumScore : MonoBehaviour {

	private SpriteText _aladeenScore;
	private SpriteText _opponentScore01;
	private SpriteText _opponentScore02;

	// Use this for initialization
	void Awake ()
	{
		_aladeenScore = transform.FindChild("AladeenScore").FindChild("Score").GetComponent<SpriteText>();
		_opponentScore01 = transform.FindChild("OpponentScore01").FindChild("Score").GetComponent<SpriteText>();
		_opponentScore02 = transform.FindChild("OpponentScore02").FindChild("Score").GetComponent<SpriteText>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setScores(int aladeenScore, int opponentScore01, int opponentScore02)
	{
		// Each label is written only if Awake found it, so a missing label is skipped.
		if(_aladeenScore != null)
		{
			_aladeenScore.Text = aladeenScore.ToString();
		}

		if(_opponentScore01 != null)
		{
			_opponentScore01.Text = opponentScore01.ToString();
		}

		if(_opponentScore02 != null)
		{
			_opponentScore02.Text = opponentScore02.ToString();
		}
	}
}
