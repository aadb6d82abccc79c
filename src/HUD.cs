/*
 * Shows the score, heat and counter in three child SpriteText labels. A setter called before init
 * has found the labels stores its value; init looks the labels up, applies any stored values and
 * clears them.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	private SpriteText _scoreText;
	private SpriteText _heatText;
	private SpriteText _counterText;
	
	/// <summary>
	/// -1 marks "no stored value", so init overwrites only the labels that received a value early.
	/// </summary>
	private int _cachedScore = -1;
	private int _cachedHeat = -1;
	private int _cachedCounter = -1;
	
	void Start () {
		init(null);
	}
	
	public void init (PositionData positionData) {
		_scoreText = transform.FindChild("ScoreText").GetComponent<SpriteText>();
		_heatText = transform.FindChild("HeatText").GetComponent<SpriteText>();
		_counterText = transform.FindChild("CounterText").GetComponent<SpriteText>();
		
		if(_cachedScore != -1){
			_scoreText.Text = _cachedScore.ToString();
		}
		if(_cachedHeat != -1){
			// Heat is shown with a leading zero; for example, heat 2 appears as "02".
			_heatText.Text = "0" + _cachedHeat.ToString();
		}
		if(_cachedCounter != -1){
			_counterText.Text = _cachedCounter.ToString();
		}
		_cachedScore = -1;
		_cachedHeat = -1;
		_cachedCounter = -1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setScore(int score){
		if(_scoreText == null){
			_cachedScore = score;
		}else{
			_scoreText.Text = score.ToString();
		}
	}
	
	public void setHeat(int heat){
		if(_heatText == null){
			_cachedHeat = heat;
		}else{
			_heatText.Text = ("0" + heat.ToString());
		}
	}
	
	public void setCounter(int counter){
		if(_counterText == null){
			_cachedCounter = counter;
		}else{
			_counterText.Text = counter.ToString();
		}
	}
}
