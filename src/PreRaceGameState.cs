/*
 * Sets up a heat before the race. init reads per-level arrays from GameController, indexed by
 * level minus one, to set the HUD, place the player and competitors in lanes, show the official
 * and start the opening sounds. update then waits for the countdown sound to end, or for three
 * seconds if there is none. After that, initSoundsCompleteHandler switches to the race state.
 */
using UnityEngine;

public class PreRaceGameState : IGameStateController {
	
	GameData _gameData;
	GameController _gameController;
	Aladeen _aladeen;
	GameObject _official;
	
	bool _waitingForVO;
	bool _waitingForCountdown;
	bool _waitingForStartCounter;
	
	float _startCounter;

	public PreRaceGameState(GameController gameController, GameData gameData) {
		_gameData = gameData;
		_gameController = gameController;
		_aladeen = _gameController.aladeen;
		_official = _gameController.official;
		// The official stays hidden until init has positioned it and set its sign.
		_official.SetActiveRecursively(false);
	}
	
	public void init() {
		_gameController.HUD.setCounter((int)_gameController.heatTimes[_gameData.level - 1]);
		_gameController.HUD.setScore(_gameData.score);
		// Depth is LANE_1_Z minus the lane number, so each higher lane sits one unit lower in z.
		_aladeen.transform.position = new Vector3(_gameController.aladeenStartPos[_gameData.level - 1], _gameController.laneY[_gameController.aladeenLane[_gameData.level - 1]] + _gameController.aladeenYOffset[_gameData.level - 1], GameController.LANE_1_Z - (_gameController.aladeenLane[_gameData.level - 1]));
		_aladeen.setState(Aladeen.States.LINED_UP);
		
		int topLane = _gameController.competitorTopLane[_gameData.level - 1];
		
		int secondNum = 0;
		int tempLane = 0;
		float lanesOffset = 0;
		float zTranslate = 0;
		
		for(int i = 0; i < _gameController.competitors.Length; i++) {
			
			// if on second successive pass
			if (i >= _gameController.totalLanes)
			{
				// if on a new pass
				if (i % _gameController.totalLanes == 0)
				{
					// Each new full pass of totalLanes competitors adds 0.25 to z and
					// multipleOpponentsInLaneOffset to y, so each later pass is offset from the
					// one before; lanes then start from secondCompetitorTopLane.
					zTranslate += 0.25f;
					lanesOffset += _gameController.multipleOpponentsInLaneOffset;
					secondNum++;
				}
				
				topLane = _gameController.secondCompetitorTopLane[_gameData.level - 1];
			}
			
			// Skips the player's lane. With 4 lanes, top lane 1 and the player in lane 2,
			// competitors 0 to 3 get lanes 1, 3, 4 and 0, so laneY needs totalLanes plus one
			// entries.
			tempLane = (i + topLane) % _gameController.totalLanes;
			if (tempLane >= _gameController.aladeenLane[_gameData.level - 1]) {
				tempLane++;
			}
			if (tempLane > _gameController.totalLanes + 1) {
				tempLane = 0;
			}
			
			
			GameObject competitor = _gameController.competitors[i];
			Competitor controller = competitor.GetComponent<Competitor>() as Competitor;
			
			controller.init();
			controller.maxRespawnDelay = _gameController.maxRespawnTime[_gameData.level - 1];
			controller.waypointMax = _gameController.competitorMaxWaypoint;
			controller.waypointMin = _gameController.competitorMinWaypoint;
			competitor.transform.position = new Vector3(_gameController.competitorStartPos[_gameData.level - 1], _gameController.laneY[tempLane] + lanesOffset, GameController.LANE_1_Z - tempLane + zTranslate);
			
			if (i >= _gameController.totalLanes)
			{
				// Competitors beyond the first pass start 500 units further back along x.
				competitor.transform.Translate(-500, 0, 0);
			}
			
			controller.deathAnim = _gameController.deathAnim[_gameData.level - 1];
			controller.finalDeathAnim = _gameController.finalDeathAnim[_gameData.level - 1];
			controller.setState(Competitor.States.LINED_UP);
		}
		if (_gameData.eventName == EventConstants.DASH) {				
			_official.transform.position = new Vector3(0, 208, GameController.OFFICIAL_Z);
		} else {
			_official.transform.position = new Vector3(0, 234, GameController.OFFICIAL_Z);
		}
		_official.GetComponent<Official>().setSignText(_gameData.level.ToString());
		_official.SetActiveRecursively(true);
		
		// In shoot-start levels the player runs toward x 25 over 3 seconds during the countdown;
		// initSoundsCompleteHandler later disables that movement.
		if (_gameController.shootStart[_gameData.level - 1])
		{
			_aladeen.setState(Aladeen.States.RUNNING);
			_aladeen.GetComponent<WaypointMovement>().wayPoint = new Vector3(25f,_aladeen.transform.position.y,_aladeen.transform.position.z);
			_aladeen.GetComponent<WaypointMovement>().movementSeconds = 3f;
			_aladeen.GetComponent<WaypointMovement>().enabled = true;
		}
		if (_gameController.aladeenPreStartSFX != null) {
			_gameController.aladeenPreStartSFX.Play();
		}
				
		// A level-specific start voice is preferred; otherwise one is drawn from the shared pool
		// in PersistentData.
		if(_gameController.levelStartVO.Length > 0)
		{
			int vosCount = _gameController.levelStartVO.Length;
			if(vosCount > 0)
			{
				int randomVo = Random.Range(0, vosCount);
				_gameController.levelStartVO[randomVo].Play();
			}
		}
		else
		{
			int startVosCount = _gameController.persistentData.GetComponent<PersistentData>().StartVO.Length;
			if (startVosCount > 0)
			{
				int randomStartVo = Random.Range(0, startVosCount);
				_gameController.persistentData.GetComponent<PersistentData>().StartVO[randomStartVo].Play();
				// The played entry is nulled, and PersistentData.cleanup drops it before the next
				// heat picks.
				_gameController.persistentData.GetComponent<PersistentData>().StartVO[randomStartVo] = null;
			}
		}
		
		// Exactly one of the two wait flags is set here, and that choice decides which branch
		// update uses.
		if (_gameController.countdownSFX != null) {
			_waitingForCountdown = true;
			_gameController.countdownSFX.Play();
		}
		else
		{
			_waitingForStartCounter = true;
		}
	}
	
	public void deinit() {}
	
	public void update() {
		if (_waitingForStartCounter)
		{
			_startCounter += Time.deltaTime;
			if (_startCounter > 3) // 3 second delay
			{ 
				_waitingForStartCounter = false;
				initSoundsCompleteHandler();
			}
		}
		else if (_waitingForCountdown && !_gameController.countdownSFX.isPlaying) {
			// countdown SFX just ended
			_waitingForCountdown = false;
			initSoundsCompleteHandler();
		}
	}
	
	/// <summary>
	/// In shoot-start levels it stops the pre-start movement and sets the arm angle; it then plays
	/// the start sound and hands control to RACE_GAME_STATE.
	/// </summary>
	private void initSoundsCompleteHandler() {
		
		if (_gameController.shootStart[_gameData.level - 1])
		{
			_aladeen.GetComponent<WaypointMovement>().enabled = false;
			_aladeen.setArmAngle(0.31415927f);
		}
		if (_gameController.startRaceSFX != null) {
			_gameController.startRaceSFX.Play();
		}
		
		_gameController.setGameState(GameController.RACE_GAME_STATE);
	}
	
	/// <summary>
	/// Pausing here reaches only the player; the competitors and the countdown sound are left
	/// running.
	/// </summary>
	public void pause (bool pauseVal){
		if (_aladeen != null)
		{
			_aladeen.setPause(pauseVal, true);
		}
	}
}
