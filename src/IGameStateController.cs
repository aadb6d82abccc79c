/*
 * Lifecycle contract for a game state: setup, teardown, per-frame update and pausing.
 */
using UnityEngine;

public interface IGameStateController 
{
	void init();
	void deinit();
	void update();
	void pause(bool pauseVal);
}
