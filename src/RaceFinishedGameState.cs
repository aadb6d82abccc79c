/*
 * Ends a race. init sends the competitors to their final death, plays the finish sounds and sends
 * the player running toward an end waypoint. The state reports eventFinished when that waypoint is
 * reached, or once update has counted more than one unpaused second. deinit hides the ribbon and
 * pool-end objects and destroys the player.
 */
using UnityEngine;

public class RaceFinishedGameState : IGameStateController{
	
	GameController _gameController;
	Aladeen _aladeen;
	Background _background;
	float _rightBoundary;
	GameData _gameData;
	
	PackedSprite _ribbon;
	PackedSprite _ribbonGuy;
	
	GameObject _poolEnd;
	
	float _finishCount;
	
	bool _paused;
	
	public RaceFinishedGameState(GameController gameController, GameData gameData) {
		_gameController = gameController;
		_aladeen = _gameController.aladeen;
		_background = _gameController.background;
		_ribbon = _gameController.ribbon;
		_ribbonGuy = _gameController.ribbonGuy;
		_poolEnd = _gameController.poolEnd;
		// Half the screen width plus 250: on a 960-wide screen this is 730, so the dash waypoint
		// below becomes 930.
		_rightBoundary = Screen.width*.5f + 250;
		_gameData = gameData;
	}
	
	public void init() {
		_background.deactivateLayers();
		
		for (int i = 0; i < _gameController.competitorsNum[_gameData.level - 1]; i++) {
			Competitor controller = _gameController.competitors[i].GetComponent<Competitor>() as Competitor;
			controller.setState(Competitor.States.FINAL_DEATH);
		}
		
		if (_gameData.eventName == "dash") {
			_ribbon.PlayAnim("break");
			_ribbonGuy.PauseAnim();
		}
		
		if (_gameController.raceFinishedSFX != null) {
			_gameController.raceFinishedSFX.Play();
		}
		
		if (_gameController.raceFinishedVO != null) {
			_gameController.raceFinishedVO.Play();
		}
		
		_aladeen.velocity = 12f;
		_aladeen.accelleration = 0f;
		if (_gameData.eventName == "dash") {
			_aladeen.waypoint = _rightBoundary + 200f;
		} else if(_gameData.eventName == "swim") {
			_aladeen.waypoint = 200f;
		}
		_aladeen.waypointReached += new waypointReachedHandler(aladeenFinishedHandler);
		_aladeen.setState(Aladeen.States.RUNNING);
	}
	
	public void deinit() {
		// The ribbon is hidden together with the ribbon guy, and only when the ribbon guy exists.
		if (_ribbonGuy != null) {
			_ribbonGuy.gameObject.SetActiveRecursively(false);
			_ribbon.gameObject.SetActiveRecursively(false);
		}
		
		if (_poolEnd != null) {
			_poolEnd.SetActiveRecursively(false);
		}
		
		_aladeen.destroy();
	}

	public void update() {
		if (_paused) {
			return;
		}
		
		_finishCount += Time.deltaTime;
		if (_finishCount > 1) {
			aladeenFinishedHandler();
		}
	}
	
	public void pause(bool pauseVal){
		_paused = pauseVal;
		if (_aladeen != null)
		{
			_aladeen.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}
		
		// Pausing also reaches every spawned projectile and each competitor counted for this
		// level.
		for (int i = 0; i < _gameController.spawnedProjectiles.Length; i++) {
			if (_gameController.spawnedProjectiles[i] != null) {
				_gameController.spawnedProjectiles[i].GetComponent<Projectile>().setPause(pauseVal);
			}
		}
		
		for (int i = 0; i < _gameController.competitorsNum[_gameData.level - 1]; i++) {
			Competitor controller = _gameController.competitors[i].GetComponent<Competitor>() as Competitor;
			controller.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}
	}
	
	private void aladeenFinishedHandler() {
		_aladeen.setPause(true, false);
		// Removing a new delegate for the same method and target detaches the one added in init,
		// so the waypoint event stops calling this handler.
		_aladeen.waypointReached -= new waypointReachedHandler(aladeenFinishedHandler);
		_gameController.eventFinished();
	}
}
