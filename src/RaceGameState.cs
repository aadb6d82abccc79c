/*
 * Runs one timed heat of the race. init sets up competitors, the official and Aladeen. update is
 * called each frame: it reads clicks, fires pooled projectiles, schedules voice lines and ambient
 * sounds, and counts the heat down. deinit removes the event handlers. Projectiles move between
 * the controller's projectiles array (ready) and spawnedProjectiles (in flight), and come back
 * through projectileFinishedHandler. Kills arrive through competitorKilledHandler, which scores,
 * checks achievements and may play a hit line. Every voice line goes through playVO, so at most
 * one plays at a time.
 */
using System;
using UnityEngine;

public class RaceGameState : IGameStateController
{
	/// <summary>
	/// True from the frame Fire1 is pressed until it is released, so holding the button fires a
	/// single shot.
	/// </summary>
	private bool _inputIsDown = false;
	/// <summary>
	/// Seconds counted while no ambient clip plays and none is pending; after this, a random
	/// ambient clip may start.
	/// </summary>
	private const float MAX_AMBIENT_SFX_COUNT = 5;	// 5 secs.
	/// <summary>
	/// Seconds without a shot before a no-shot voice line is tried; each shot resets the counter.
	/// </summary>
	private const float NO_SHOT_COUNT = 20;		// 20 secs.
	private Vector3 _inputWorldCoords;
	private GameData _gameData;
	private GameController _gameController;
	private Aladeen _aladeen;
	private PackedSprite _ribbonGuy;
	private PackedSprite _ribbon;
	private Background _background;
	/// <summary>
	/// Seconds elapsed in the current heat. init resets it, and it is compared with heatTimes for
	/// the level.
	/// </summary>
	private float _raceCount = 0;
	/// <summary>
	/// Seconds before the heat's end at which the finishing moves start. It is also their movement
	/// time, so they arrive as the time runs out.
	/// </summary>
	private float _beginRaceFinishTime = 3;
	private HUD _hud;
	private float _ambientSFXCount = 0.0f;
	private bool _playRandomAmbient = false;
	private bool _raceFinishing = false;
	/// <summary>
	/// Last whole-second countdown sent to the HUD, kept so that setCounter is called only when the
	/// value changes.
	/// </summary>
	private float _counter = 0;
	private GameObject _official = null;
	private GameObject _poolEnd = null;
	private bool _isPaused = false;
	private float _noShotCounter = 0;
	private GameObject[] _spawnedProjectiles = null;
	
	private AudioSource _currentlyPlayingVO = null;
	private AudioSource _currentlyPlayingAmbient = null;
	private int _totalHits = 0;
	/// <summary>
	/// Kill count at which the next hit voice line is tried.
	/// </summary>
	private int _randomVOHit = 0;
	/// <summary>
	/// Lines played so far, checked against the controller's totalHitVOs and totalRandomVOs caps.
	/// </summary>
	private int _hitVOsPlayed = 0;
	private int _randomVOsPlayed = 0;
	
    //=========================================================================
    //  Constructor
    //=========================================================================
    public RaceGameState(GameController gameController, GameData gameData)
    {
		_gameData = gameData;
		_gameController = gameController;
		_aladeen = _gameController.aladeen;
		_ribbonGuy = _gameController.ribbonGuy;
		_ribbon = _gameController.ribbon;
		_hud = _gameController.HUD;
		_background = _gameController.background;
		_official = _gameController.official;
		_poolEnd = _gameController.poolEnd;
    }
	
    //=========================================================================
    //  Init
    //=========================================================================
	public void init()
	{
		_raceCount = 0;
		_background.activateLayers ();
		
		_raceFinishing = false;
		
		// The countdown starts at the full heat length. level is 1-based, so level 1 reads index
		// 0.
		_counter = _gameController.heatTimes[_gameData.level - 1];
		
		_noShotCounter = 0;
		
		// Integer Random.Range excludes its upper bound, so the first hit line waits for 15 to 24
		// kills in dash level 1 (10..19 plus 5) and 10 to 19 kills otherwise.
		if(_gameController.eventName == "dash" && _gameData.level == 1)

		{
		   _randomVOHit = UnityEngine.Random.Range(10,20) + 5;
        }
		else
		
		{
		 _randomVOHit = UnityEngine.Random.Range(5,15) + 5;
		}
		
		Competitor competitor;
		// Only the competitors this level uses get the kill handler and are set to STARTING.
		for (int i = 0; i < _gameController.competitorsNum[_gameData.level - 1]; i++) {
			competitor = _gameController.competitors[i].GetComponent<Competitor> ();
			competitor.killed += new competitorKilledHandler(competitorKilledHandler);
			competitor.setState(Competitor.States.STARTING);
		}
		
		// The official walks to x = -800 over 8 seconds, and Aladeen moves to the level's start x
		// in 1 second, keeping his y and z.
		_official.GetComponent<WaypointMovement>().wayPoint = new Vector3(-800,_official.transform.position.y,GameController.OFFICIAL_Z);
		_official.GetComponent<WaypointMovement>().movementSeconds = 8;
		_official.GetComponent<WaypointMovement>().acceleration = 0.01f;
		_official.GetComponent<WaypointMovement>().enabled = true;
	
		_aladeen.GetComponent<WaypointMovement>().wayPoint = new Vector3(_gameController.aladeenStartWaypoint[_gameData.level - 1],_aladeen.transform.position.y,_aladeen.transform.position.z);
		_aladeen.GetComponent<WaypointMovement>().movementSeconds = 1;
		_aladeen.GetComponent<WaypointMovement>().enabled = true;
		
		if(_gameController.aladeenStartSFX != null)
		{
			_gameController.aladeenStartSFX.Play();
		}
		
		// RUNNING_SHOOTING is left as it is; any other state becomes RUNNING.
		if(_aladeen.currentState != Aladeen.States.RUNNING_SHOOTING)
		{
			_aladeen.setState(Aladeen.States.RUNNING);
		}
		
	}
	
    //=========================================================================
    //  Deinit
    //=========================================================================
	public void deinit()
	{
		Competitor competitor;
		// This loop covers every competitor, not only this level's. Removing a handler that was
		// never added leaves the event unchanged. A new delegate instance removes the earlier one
		// because delegates compare by target and method.
		for (int i = 0; i < _gameController.competitors.Length; i++) {
			competitor = _gameController.competitors[i].GetComponent<Competitor> ();
			competitor.finished -= new competitorFinishedHandler(competitorFinishedHandler);
			competitor.killed -= new competitorKilledHandler(competitorKilledHandler);
		}		
		
		Projectile projectile;
		// Only projectiles still in flight hold a finished handler, because
		// projectileFinishedHandler detaches it when the projectile returns.
		for (int i = 0; i < _gameController.spawnedProjectiles.Length; i++) {
			if(	_gameController.spawnedProjectiles[i] != null)
			{
				projectile = _gameController.spawnedProjectiles[i].GetComponent<Projectile> ();
				if(projectile != null)
				{
					projectile.finished -= new projectileFinishedHandler(projectileFinishedHandler);				
				}
			}	
		}		
	}
	
    //=========================================================================
    //  Update
    //=========================================================================
	public void update ()
	{
		// References to clips that have stopped are dropped, so the next voice line or ambient
		// clip may start.
		if(	_currentlyPlayingVO != null)
		{
			if(	_currentlyPlayingVO.isPlaying == false)
			{
				_currentlyPlayingVO = null;
			}
		}
		
		if(	_currentlyPlayingAmbient != null)
		{
			if(	_currentlyPlayingAmbient.isPlaying == false)
			{
				_currentlyPlayingAmbient = null;
			}
		}
		
		
		// The looping race sound starts once the start sound has finished, or straight away when
		// there is no start sound.
		if((_gameController.aladeenStartSFX != null && _gameController.aladeenStartSFX.isPlaying == false) ||
			_gameController.aladeenStartSFX == null
		  )
		{
			if(_gameController.aladeenRaceSFX != null && _gameController.aladeenRaceSFX.isPlaying == false)
			{
				_gameController.aladeenRaceSFX.loop = true;
				_gameController.aladeenRaceSFX.Play();
			}
		}
		
		//process input
		if(!_inputIsDown && Input.GetButtonDown("Fire1"))
		{
			// The ray origin is moved to z = -1000 before the cast, so the cast begins at that
			// depth whatever the camera's position.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));										
			Vector3 origin = ray.origin;											
			origin.z = -1000;					
			ray.origin = origin;
			RaycastHit hit;
			GameObject target = null;
			if(Physics.Raycast(ray, out hit))										
			{			
				// Returning here skips the rest of this frame's update, including the timers, and
				// leaves _inputIsDown false.
				if(hit.transform.name == "PauseButton")
				{
					return;
				}
				
				if(hit.transform.name == "Competitor(Clone)")
				{
					target = hit.transform.gameObject;
				}
			}
			
			_inputIsDown = true;
			_inputWorldCoords = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Shot depth: just in front of a clicked competitor. Otherwise, if the click is above
			// the y of Aladeen's lane, one lane nearer than that lane; if not, past the last lane.
			// For example, with Aladeen in lane 2, a click above that lane's y gets z = LANE_1_Z -
			// 3.
			if(target != null)
			{
				_inputWorldCoords.z = target.transform.position.z - 1;
			}
			else if(_inputWorldCoords.y > _gameController.laneY[_gameController.aladeenLane[_gameData.level - 1]])
			{
				_inputWorldCoords.z = GameController.LANE_1_Z - _gameController.aladeenLane[_gameData.level - 1] - 1;
			}
			else
			{
				_inputWorldCoords.z = GameController.LANE_1_Z - _gameController.totalLanes;
			}
			
			float dx = _inputWorldCoords.x - _aladeen.transform.position.x;
			float dy = _inputWorldCoords.y - _aladeen.transform.position.y;
			float dist = Mathf.Sqrt(dx * dx + dy * dy);
			
			// Shots go only to the right of Aladeen and beyond his arm. With armRadius 40, the
			// click must be more than 50 units from his position.
			if(_inputWorldCoords.x > _aladeen.transform.position.x && dist > _aladeen.armRadius + 10)			
			{
				float angle = Mathf.Atan2(dy, dx);
				
				// setArmAngle turns the arm and returns the point where the projectile starts.
				Vector3 projectileStart = _aladeen.setArmAngle(angle);
				
				int projectileIndex = -1;
				// The loop keeps the last non-null slot, so the highest-indexed ready projectile
				// is used.
				for(int i=0; i<_gameController.projectiles.Length; ++i)
				{
					if(_gameController.projectiles[i] != null)
					{
						projectileIndex = i;
					}
				}
				
				if(projectileIndex < _gameController.projectiles.Length && projectileIndex != -1)
				{					
					GameObject go = _gameController.projectiles[projectileIndex];
					if(go != null)
					{
						// Moving the object from projectiles to spawnedProjectiles marks it as in
						// flight; projectileFinishedHandler moves it back by collectionIndex.
						_gameController.spawnedProjectiles[projectileIndex] = go;
						_gameController.projectiles[projectileIndex] = null;
						Projectile projectile = go.GetComponent<Projectile>();
						projectile.target = target;		
						projectile.finished += new projectileFinishedHandler(projectileFinishedHandler);
						projectile.collider.enabled = true;
						projectile.init(projectileStart, _inputWorldCoords);
						
						_noShotCounter = 0;
						
						Debug.Log ("*SOUND* Weapon fired sound");
						if(_gameController.weaponShotSFX != null)
						{
							if(_gameController.weaponShotClip != null)
							{
								_gameController.weaponShotSFX.PlayOneShot(_gameController.weaponShotClip);
							}
							else
							{
								_gameController.weaponShotSFX.Play();
							}
						}
					}
				}
			}
		}
		else if(_inputIsDown && Input.GetButtonUp("Fire1"))
		{
			_inputIsDown = false;
		}
		
		// update no shot
		_noShotCounter += Time.deltaTime;
		if(_noShotCounter > RaceGameState.NO_SHOT_COUNT)
		{
			// The timer resets whether or not the line plays, so a refused line waits another 20
			// seconds.
			_noShotCounter = 0;
			int totalVO = _gameController.noShotVO.Length;
			if(totalVO > 0)
			{
				playRandomVO(_gameController.noShotVO[UnityEngine.Random.Range(0, totalVO)]);
			}
		}
		
		// update ambient sfx
		if( _currentlyPlayingAmbient == null && _playRandomAmbient == false)
		{
			_ambientSFXCount += Time.deltaTime;
			if(_ambientSFXCount > RaceGameState.MAX_AMBIENT_SFX_COUNT)
			{
				_ambientSFXCount = 0;
				_playRandomAmbient = true;
			}
		}
		
		// Once a clip is pending, each frame has a 1 percent chance to start one, which spreads
		// the start out after the 5-second wait.
		if(_playRandomAmbient == true && UnityEngine.Random.Range(0.0f, 1.0f) > 0.99)
		{
			_playRandomAmbient = false;
			int totalAmbient = _gameController.ambientSFX.Length;
			if(totalAmbient > 0)
			{
				playAmbient(_gameController.ambientSFX[UnityEngine.Random.Range(0, totalAmbient)]);
			}
		}
			
		// After 15 seconds, each frame has a 0.5 percent chance to try a line. When the in-game
		// list is non-empty, it is used about 45 percent of the time; otherwise the line comes
		// from the persistent list.
		if(_raceCount > 15 && UnityEngine.Random.Range(0.0f, 1.0f) > 0.995)
		{
			if(_gameController.randomInGameVO.Length > 0 && UnityEngine.Random.Range(0.0f, 1.0f) > 0.55)
			{
				int totalVO = _gameController.randomInGameVO.Length;
				if(totalVO > 0)
				{
					int reqvoIndex = UnityEngine.Random.Range(0, totalVO);
					if(playRandomVO(_gameController.randomInGameVO[reqvoIndex]))
					{
						 _randomVOsPlayed++;
					}
				}
			}
			else
			{
				int totalVO = _gameController.persistentData.GetComponent<PersistentData>().RandomVO.Length;
				if(totalVO > 0)
				{
					int reqvoIndex = UnityEngine.Random.Range(0, totalVO);
					if(playRandomVO(_gameController.persistentData.GetComponent<PersistentData>().RandomVO[reqvoIndex]))
					{
						_randomVOsPlayed++;
						// The played entry is cleared, so later picks of that index reach playVO
						// as null and are refused.
						_gameController.persistentData.GetComponent<PersistentData>().RandomVO[reqvoIndex] = null;
					}
				}	
			}
		}
		
		// update race timer
		_raceCount += Time.deltaTime;
		// Seconds left, rounded to whole seconds: with a 60-second heat and 12.4 elapsed, 47.6
		// becomes 48. Math.Round rounds halves to even.
		float temp = (float)Math.Round(_gameController.heatTimes[_gameData.level - 1] - _raceCount);
		if(temp != _counter)
		{
			_counter = temp;
			_hud.setCounter((int)_counter);
		}
		
		// Past the heat's end, the game switches to the race-finished state. Before that, the
		// finishing branch runs once, _beginRaceFinishTime seconds early: at 57 seconds of a
		// 60-second heat.
		if(_raceCount > _gameController.heatTimes[_gameData.level - 1])
		{
			_gameController.setGameState(GameController.RACE_FINISHED_GAME_STATE);
		}
		else if(_raceCount > _gameController.heatTimes[_gameData.level - 1] - _beginRaceFinishTime && _raceFinishing == false)
		{
			Competitor competitor;
			for (int i = 0; i < _gameController.competitors.Length; i++) {
				competitor = _gameController.competitors[i].GetComponent<Competitor> ();
				competitor.moveToFinishingWaypoint();
			}
			
			// Dash brings the ribbon holder and the ribbon in from the right, and swim brings the
			// pool end in. Each uses the same 3-second movement, so all arrive as the heat ends.
			if(_gameData.eventName == EventConstants.DASH)
			{
				_ribbonGuy.transform.position = new Vector3(500, 180, GameController.RIBBON_GUY_Z);
				_ribbonGuy.GetComponent<WaypointMovement>().wayPoint = new Vector3(200, 180, 0);
				_ribbonGuy.GetComponent<WaypointMovement>().movementSeconds = _beginRaceFinishTime;
				_ribbonGuy.GetComponent<WaypointMovement>().acceleration = 0;
				_ribbonGuy.GetComponent<WaypointMovement>().enabled = true;
				_ribbonGuy.gameObject.SetActiveRecursively(true);
				_ribbonGuy.PlayAnim("walk");

				_ribbon.transform.position = new Vector3(650, -120, GameController.RIBBON_Z);
				_ribbon.GetComponent<WaypointMovement>().wayPoint = new Vector3(350, -120, 0);
				_ribbon.GetComponent<WaypointMovement>().movementSeconds = _beginRaceFinishTime;
				_ribbon.GetComponent<WaypointMovement>().acceleration = 0;
				_ribbon.GetComponent<WaypointMovement>().enabled = true;
				_ribbon.gameObject.SetActiveRecursively(true);
				_ribbon.PlayAnim("walk");

			}
			else if(_gameData.eventName == EventConstants.SWIM)
			{
				_poolEnd.transform.position = new Vector3(1200, -124, GameController.POOL_END_Z);
				_poolEnd.GetComponent<WaypointMovement>().wayPoint = new Vector3(500, -124, GameController.POOL_END_Z);
				_poolEnd.GetComponent<WaypointMovement>().movementSeconds = _beginRaceFinishTime;
				_poolEnd.GetComponent<WaypointMovement>().enabled = true;
				_poolEnd.SetActiveRecursively(true);
				_poolEnd.active = true;			
			}
			
			// Aladeen moves to the level's finishing x in the same time.
			_aladeen.GetComponent<WaypointMovement>().wayPoint = new Vector3(_gameController.aladeenFinishingWaypoint[_gameData.level - 1],_aladeen.transform.position.y,_aladeen.transform.position.z);
			_aladeen.GetComponent<WaypointMovement>().movementSeconds = _beginRaceFinishTime;
			_aladeen.GetComponent<WaypointMovement>().enabled = true;
			
			_raceFinishing = true;
			if(_gameController.endCrowdSFX != null)
			{
				_gameController.endCrowdSFX.Play();
			}
		}
	}
	
	public void addToScore(int val)
	{
		_gameData.score += val;
		// scoreReached makes the score achievement fire once, on the first call that reaches
		// SCORE_TARGET.
		if(_gameData.score >= GameData.SCORE_TARGET && !_gameData.scoreReached)
		{
			_gameData.scoreReached = true;
			_gameController.updateAchievement(GameController.achievements.SCORE_ACHIEVEMENT);
		}
		
		_hud.setScore(_gameData.score);
	}
	
	public void projectileFinishedHandler(Projectile projectile)
	{
		// Returns the projectile to the ready pool. collectionIndex must be the slot it was taken
		// from, or the two arrays fall out of step.
		projectile.finished -= new projectileFinishedHandler(projectileFinishedHandler);
		projectile.collider.enabled = false;
		_gameController.projectiles[projectile.collectionIndex] = projectile.gameObject ;
		_gameController.spawnedProjectiles[projectile.collectionIndex] = null;
	}
	
	public void competitorFinishedHandler(Competitor competitor)
	{
		competitor.setState(Competitor.States.RUNNING);
	}
	
	public void competitorKilledHandler(Competitor competitor)
	{	
		addToScore(100);
		
		_gameData.totalKills ++;
		// Exact equality fires each kill achievement once, on the kill that reaches its target.
		if(_gameData.totalKills ==  GameData.KILLS_TARGET_1)
		{
			_gameController.updateAchievement(GameController.achievements.KILLS_ACHIEVEMENT_1);
		}
		else if(_gameData.totalKills ==  GameData.KILLS_TARGET_2)
		{
			_gameController.updateAchievement(GameController.achievements.KILLS_ACHIEVEMENT_2);
		}
		
		_totalHits ++;
		// Once kills reach the threshold, a hit line from PersistentData is tried on every kill
		// until one plays.
		if(_totalHits >= _randomVOHit)
		{
			int totalVO = _gameController.persistentData.GetComponent<PersistentData>().HitVO.Length;
			if(totalVO > 0)
			{
				int reqvoIndex = UnityEngine.Random.Range(0, totalVO);
				if(playHitVO(_gameController.persistentData.GetComponent<PersistentData>().HitVO[reqvoIndex]))
				{
					_hitVOsPlayed++;
					// The next hit line is 1 to 4 kills later. A refused line is tried again on
					// the next kill.
					_randomVOHit = UnityEngine.Random.Range(_totalHits + 1, _totalHits + 5);
					_gameController.persistentData.GetComponent<PersistentData>().HitVO[reqvoIndex] = null;
				}
			}
		}
		
		// A random pain sound plays on every kill.
		int totalAmbient = _gameController.painSFX.Length;
		if(totalAmbient > 0)
		{
			_gameController.painSFX[UnityEngine.Random.Range(0, totalAmbient)].Play();
		}
	}
	
	public void pause(bool pauseVal)
	{
		// Pausing freezes the background layers, waypoint movers, sprite animations, Aladeen, this
		// level's competitors and the race sound; unpausing starts them again.
		if(pauseVal )
		{
			_background.deactivateLayers();
		}
		else
		{
			_background.activateLayers();
		}
				
		if(_official != null)
		{
			_official.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}

		if(_ribbonGuy != null)
		{
			if(pauseVal)
			{
				_ribbonGuy.GetComponent<PackedSprite>().PauseAnim();
			}
			else
			{
				_ribbonGuy.GetComponent<PackedSprite>().UnpauseAnim();
			}
			_ribbonGuy.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}
		
		if(_ribbon != null)
		{
			if(pauseVal)
			{
				_ribbon.GetComponent<PackedSprite>().PauseAnim();
			}
			else
			{
				_ribbon.GetComponent<PackedSprite>().UnpauseAnim();
			}			
			_ribbon.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}
		
		if(_poolEnd != null)
		{
			_poolEnd.GetComponent<WaypointMovement>().isPaused = pauseVal;
		}
		
		if(_aladeen != null)
		{
			_aladeen.setPause(pauseVal, true);
		}
		
		for (int i = 0; i < _gameController.competitorsNum[_gameData.level - 1]; i++) {
			_gameController.competitors[i].GetComponent<Competitor>().setPause(pauseVal);
		}
		
		if(_gameController.aladeenRaceSFX != null)
		{
			if(pauseVal)
			{
				_gameController.aladeenRaceSFX.Pause();
			}
			else
			{
				_gameController.aladeenRaceSFX.Play();
			}
		}	
	}
	
	private bool playHitVO(AudioSource source)
	{
		// Refused when the hit-line cap is reached or another line is playing.
		if(_hitVOsPlayed >= _gameController.totalHitVOs ||
			_currentlyPlayingVO != null)
		{
			return false;
		}
			
		return playVO(source);
	}
	
	private bool playRandomVO(AudioSource source)
	{
		if(_randomVOsPlayed >= _gameController.totalRandomVOs ||
			_currentlyPlayingVO != null)
		{
			return false;
		}
		
		return playVO(source);
	}
	
	private bool playVO(AudioSource source)
	{
		// A null source is refused; this covers entries cleared from PersistentData.
		if(source == null)
		{
			return false;
		}
		
		// A line is refused if the clip is longer than the seconds left in the heat.
		if(_currentlyPlayingVO != null || source.clip.length > _gameController.heatTimes[_gameData.level - 1] - _raceCount)
		{
			return false;
		}
		
		_currentlyPlayingVO = source;
		_currentlyPlayingVO.Play();
		
		return true;
	}
	
	private bool playAmbient(AudioSource source)
	{
		if(source == null)
		{
			return false;
		}
		
		if(_currentlyPlayingAmbient != null || source == null)
		{
			return false;
		}
		
		// Only one ambient clip is tracked at a time; update clears it when it stops.
		_currentlyPlayingAmbient = source;
		_currentlyPlayingAmbient.Play();
		
		return true;
	}
}
