/*
 * Runs a three-round ball-kicking game in one scene. Start clones NUM_BALLS balls and explosions
 * from templates, loads the goalie grid from the children of m_GoalieGrid, shuffles the kicker's
 * start spots and calls StartRound(0). Each frame, Update stops early for the first-run help
 * screen, for pause or for the post-game super shot, and counts down the round card. After that it
 * moves flying balls, counts down the round timer (starting the next round, or the super shot
 * after round 2), runs the bonus item, ticks _machine and walks the goalie along grid paths.
 * m_CurRound indexes every per-round array, and the ball arrays are parallel arrays indexed by the
 * ball ID that GoalieHit, WallHit, GoalScored and BonusItemHit receive.
 */
using System;
using System.Collections;
using UnityEngine;

public class Soccer : MonoBehaviour
{    
    /// <summary>
    /// Looked up from the "_MCP" scene object in Start; used to hide the bezel, log events, update
    /// achievements and report the final score.
    /// </summary>
    private MCP m_MCP = null;

    /// <summary>
    /// Moved in StartRound to the starting location picked for the current round.
    /// </summary>
    public GameObject m_Aladeen = null;

    /// <summary>
    /// Round index 0..2; it indexes ROUND_TIMES, GOALIE_DOWN_TIMES, GOAL_POINTS, GOALIE_HIT_POINTS,
    /// m_KickIndex, the hit and miss ranges, m_RoundCards, m_BonusItems and m_BonusPoints, so every
    /// one of them needs at least three entries.
    /// </summary>
    int m_CurRound = 0;
    /// <summary>
    /// Seconds left in the round, loaded from ROUND_TIMES and shown truncated in the HUD.
    /// </summary>
    float m_CurRoundTimer = 0.0f;
    /// <summary>
    /// Seconds the goalie stays down after a hit; while it is above zero, rounds 0 and 2 stop the
    /// goalie's path movement.
    /// </summary>
    float m_GoalieDownTimer = 0.0f;

    int m_CurScore = 0;

    /// <summary>
    /// Candidate positions for m_Aladeen. Index 1 is the reference: the ball start and the cannon
    /// are shifted by the chosen location minus this entry, so a round placed at index 1 keeps the
    /// template ball's own position.
    /// </summary>
    private Vector3[] m_StartingLocations = 
    {
        new Vector3(-394.0f, 119.0f, 0.0f),
        new Vector3(-309.7f, 37.7f, 0.0f),
        new Vector3(-253.0f, -130.0f, 0.0f)
    };

    /// <summary>
    /// Permutation of the three location indices, shuffled once in Start; round r uses
    /// m_StartingLocations[m_StartingOrder[r]], so each round gets a different spot.
    /// </summary>
    int[] m_StartingOrder = 
    { 
        0, 1, 2
    };

    /// <summary>
    /// Round lengths in seconds for rounds 0, 1 and 2.
    /// </summary>
    float[] ROUND_TIMES = 
    {
        15.0f, 30.0f, 45.0f
    };

    /// <summary>
    /// Knock-down time per round; it gets shorter as rounds advance.
    /// </summary>
    float[] GOALIE_DOWN_TIMES = 
    {
        3.0f, 2.0f, 1.0f
    };

    /// <summary>
    /// Points for a goal and, below, for a goalie hit, indexed by round.
    /// </summary>
    int[] GOAL_POINTS =
    {
        100, 300, 500
    };

    int[] GOALIE_HIT_POINTS =
    {
        50, 100, 150
    };

    /// <summary>
    /// Must equal the child count of m_GoalieGrid; otherwise Start logs an error and returns before
    /// setting up paths, goalies, bonus items or the first round.
    /// </summary>
    int NUM_GOALIE_GRID_POINTS = 15;
    /// <summary>
    /// Longest accepted drag from the aim anchor in UpdateCurLocator; the drag length is also used
    /// directly as the leg's rotation in degrees.
    /// </summary>
    float MAX_SHOOT_DISTANCE = 152.0f;
    /// <summary>
    /// Size of the ball pool; m_CurBall wraps around it.
    /// </summary>
    int NUM_BALLS = 5;

    /// <summary>
    /// Created in Start with IdleStateSoccer as the first state and ticked once per frame from
    /// Update.
    /// </summary>
    private SoccerStateMachine _machine;

    public GameObject m_GoalieGrid = null;
    /// <summary>
    /// Index into the current path; the goalie moves from path[i] to path[i+1].
    /// </summary>
    int m_CurGoalieGridPoint = 0;
    int m_CurGoaliePath = 0;
    int m_CurNumPathPoints = 0;
    /// <summary>
    /// Grid positions indexed by the number in each grid child's name.
    /// </summary>
    Vector3[] m_GoalieGridPoints;
    /// <summary>
    /// Nine paths of grid indices, three per round: round r cycles paths 3r, 3r+1 and 3r+2.
    /// </summary>
    int[][] m_GoaliePaths;

    /// <summary>
    /// Exactly two are required: [0] anchors at the press position and [1] follows the drag.
    /// </summary>
    public GameObject[] m_AimLocators;
    /// <summary>
    /// Positions the locators return to in StartIdle.
    /// </summary>
    Vector3[] m_AimStartLocations = null;
    /// <summary>
    /// World position of the last press that hit at least one collider, written in
    /// IsTaggedObjectClicked.
    /// </summary>
    Vector3 m_InputStartWorldPos = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// All goalies are hidden in Start and only index 0 is used, so the array cannot be empty.
    /// </summary>
    public GameObject[] m_Goalies;
    private GameObject m_Goalie = null;
    /// <summary>
    /// Lifetime goalie hit count, loaded from and saved to PlayerPrefs under "numGoalieHits".
    /// </summary>
    private int m_NumGoalieHits = 0;

    /// <summary>
    /// Templates: Start clones m_Ball and m_Explosion NUM_BALLS times and then deactivates the
    /// originals.
    /// </summary>
    public GameObject m_Ball = null;
    public GameObject m_Explosion = null;
    public GameObject m_Canon = null;
    public GameObject m_Leg = null;

    /// <summary>
    /// [0] shows the score, [1] the whole seconds left and [2] the one-based round number.
    /// </summary>
    public SpriteText[] m_HudText;

    /// <summary>
    /// Where the waiting ball sits this round: m_BallMiddlePosition shifted by the round's location
    /// offset.
    /// </summary>
    private Vector3 m_BallStartLocation = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Template ball position captured in Start; it is the base that matches
    /// m_StartingLocations[1].
    /// </summary>
    private Vector3 m_BallMiddlePosition = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Slot of the ball waiting to be kicked.
    /// </summary>
    private int m_CurBall = 0;
    private GameObject[] m_Balls = null;
    private GameObject[] m_Explosions = null;
    /// <summary>
    /// True while a ball is in flight and moved by UpdateBalls.
    /// </summary>
    private bool[] m_BallActive = null;
    /// <summary>
    /// Set by GoalScored so that WallHit skips the miss sound and explosion for that ball.
    /// </summary>
    private bool[] m_GoalScored = null;
    /// <summary>
    /// Per-ball velocity, applied as direction times 10 per second in UpdateBalls.
    /// </summary>
    private Vector3[] m_BallDir = null;
    /// <summary>
    /// Locator [1]'s position at release; the wind-up lerps from here back to the anchor.
    /// </summary>
    private Vector3 m_BallStartPos = new Vector3(0.0f, 0.0f, 0.0f);

    public GameObject[] m_BonusItems;
    /// <summary>
    /// Bonus item phases: not activated (counting to m_BonusItemTime), in transition (lerping
    /// between m_BonusStartLoc and m_BonusEndLoc), resting (counting again), and leaving once hit.
    /// </summary>
    private bool m_BonusItemActivated = false;
    private bool m_BonusItemInTransition = false;
    /// <summary>
    /// Set to -30000 at several points, which puts the next trigger far past the longest round of
    /// 45 seconds.
    /// </summary>
    private float m_BonusItemTimer = 0.0f;
    private float m_BonusItemTime = 0.0f;
    Vector3 m_BonusEndLoc = new Vector3(0.0f, 0.0f, 0.0f);
    Vector3 m_BonusStartLoc = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Lerp fraction per second, so 0.5 gives a 2-second move; round 2 sets it to 0.10 (10 seconds)
    /// and nothing shown sets it back.
    /// </summary>
    float BONUS_ITEM_SPEED = 0.50f;
    private bool m_BonusItemLeaving = false;
    /// <summary>
    /// Bonus points by round.
    /// </summary>
    int[] m_BonusPoints = 
    {
       500,
       1000,
       2000
    };

    /// <summary>
    /// One card per round, shown for ROUND_CARD_TIME seconds before play starts.
    /// </summary>
    public GameObject[] m_RoundCards;
    float m_RoundCardTimer = 0.0f;
    float ROUND_CARD_TIME = 1.0f;

    public GameObject m_PauseButton;
    public GameObject m_HelpButton;
    public GameObject m_QuitButton;
    public GameObject m_ResumeButton;
    public GameObject m_HelpScreen;

    /// <summary>
    /// Per-round sound sets; StartRound copies one into m_SoundClips, which the kick, hit and miss
    /// indices point into.
    /// </summary>
    public AudioClip[] m_Level1;
    public AudioClip[] m_Level2;
    public AudioClip[] m_Level3;
    private AudioClip[] m_SoundClips;

    public AudioSource m_Still;
    public AudioSource m_Kick;
    public AudioSource m_Hit;
    public AudioSource m_Miss;
    public AudioSource m_Crowd;
    public AudioSource m_VO;

    /// <summary>
    /// Index of the kick clip in m_SoundClips for each round.
    /// </summary>
    int[] m_KickIndex = 
    { 
        3, 0, 0 
    };
    /// <summary>
    /// (x, y) are passed as ints to Random.Range, which excludes y; round 0 picks clip 0 or 1,
    /// round 1 picks 4 or 5 and round 2 picks 1 or 2.
    /// </summary>
    Vector2[] m_HitRanges =
    {
        new Vector2(0, 2),
        new Vector2(4, 6),
        new Vector2(1, 3)
    };
    /// <summary>
    /// As for hits, y is excluded: rounds 0 and 2 always pick clip 4, and round 1 always picks clip
    /// 1.
    /// </summary>
    Vector2[] m_MissRanges =
    {
        new Vector2(4, 5),
        new Vector2(1, 2),
        new Vector2(4, 5)
    };

    /// <summary>
    /// Selects which of the round's five voice sets PlayVO draws from.
    /// </summary>
    private enum VO_TYPES
    {
        START = 0,
        AFTER_KICK,
        HIT_GOALIE,
        SCORE,
        STANDS,
        NUM_VO_TYPES
    };

    public AudioClip[] m_Start01;
    public AudioClip[] Start02;
    public AudioClip[] Start03;
    /// <summary>
    /// StartRound points this and the four other voice arrays below at the current round's sets.
    /// </summary>
    private AudioClip[] m_StartVOClips;

    public AudioClip[] m_AfterKick01;
    public AudioClip[] m_AfterKick02;
    public AudioClip[] m_AfterKick03;
    private AudioClip[] m_AfterKickVOClips;

    public AudioClip[] m_AfterHitGoalie01;
    public AudioClip[] m_AfterHitGoalie02;
    public AudioClip[] m_AfterHitGoalie03;
    private AudioClip[] m_AfterHitGoalieVOClips;

    public AudioClip[] m_Score01;
    public AudioClip[] m_Score02;
    public AudioClip[] m_Score03;
    private AudioClip[] m_ScoreVOClips;

    public AudioClip[] m_Stands01;
    public AudioClip[] m_Stands02;
    public AudioClip[] m_Stands03;
    private AudioClip[] m_StandsVOClips;

    /// <summary>
    /// Minimum seconds of silence before a new voice line may start.
    /// </summary>
    float VO_TIME = 1.5f;
    /// <summary>
    /// Grows only while m_VO is silent, so it measures silence rather than time since the last
    /// call.
    /// </summary>
    float m_VOTimer = 0.0f;
    /// <summary>
    /// Name of the last voice clip, so the same clip is not picked twice in a row.
    /// </summary>
    string m_LastVOName = null;

    bool m_isPaused = false;

	/// <summary>
	/// Disabled at the start of every Update but still given the current path index as text.
	/// </summary>
	public GUIText m_DEBUGText = null;
	
	// pregame help screen
	bool m_PreGameHelpScreen = false;
	
    
    void Start()
    {
        // Initialize MCP
        GameObject MCP_GameObject = GameObject.Find("_MCP");
        // The object and the component are checked separately, so either one missing gets its own
        // error log.
        if (MCP_GameObject == null)
        {
            Debug.LogError("ERROR: can't find _MCP object");
        }
        else
        {
            m_MCP = MCP_GameObject.GetComponent<MCP>();
        }

        if (m_MCP == null)
        {
            Debug.LogError("ERROR null m_MCP");
        }
        else
        {
            // Hides the bezel and logs the scene start through m_MCP.
            m_MCP.HideBezel();
			m_MCP.LogFlurryEvent("Start Soccer", false);
        }


        // setup aim locators
        if (m_AimLocators.Length != 2 ||
            m_AimLocators[0] == null ||
            m_AimLocators[1] == null)
        {
            // Returning here skips every later step of Start, including ball creation and
            // StartRound.
            Debug.LogError("ERROR: invalid aim locators");
            return;
        }

        m_AimStartLocations = new Vector3[2]; 
        // Hides both locators and saves their positions for StartIdle.
        for (int a = 0; a < 2; ++a)
        {
            m_AimLocators[a].active = false;
            m_AimStartLocations[a] = m_AimLocators[a].transform.localPosition;
        }

        // The super-shot and interruption flags are cleared again on every scene start.
        m_PostGameSuperShot = false;

        m_IsInterrupted = false;

        // balls
        m_BallStartLocation = m_Ball.transform.localPosition;
        // The template's position becomes the reference that StartRound offsets for each round.
        m_BallMiddlePosition = m_BallStartLocation;
        m_BallDir = new Vector3[NUM_BALLS];
        m_Balls = new GameObject[NUM_BALLS];
        m_Explosions = new GameObject[NUM_BALLS];
        m_BallActive = new bool[NUM_BALLS];
        m_GoalScored = new bool[NUM_BALLS];

        for (int a = 0; a < NUM_BALLS; ++a)
        {
            // ball instantiation
            m_Balls[a] = GameObject.Instantiate(m_Ball) as GameObject;
            // Clone a gets ID a, its slot in m_Balls and in the parallel arrays that the ballID
            // parameters index.
            m_Balls[a].GetComponent<SoccerObj>().SetID(a);

            // explosion instantiation
            m_Explosions[a] = GameObject.Instantiate(m_Explosion) as GameObject;
            // When an explosion's animation finishes, ExplosionAnimDone deactivates that
            // explosion.
            m_Explosions[a].GetComponent<PackedSprite>().SetAnimCompleteDelegate(ExplosionAnimDone);
        }

        // turn off original ball
        m_Ball.active = false;

        // turn off original explosion
        m_Explosion.active = false;

        // The state machine starts idle; StartRound switches it back to IdleStateSoccer on every
        // round.
        _machine = new SoccerStateMachine(this, new IdleStateSoccer());

        // goalie
        if (m_GoalieGrid == null ||
            m_GoalieGrid.transform.childCount != NUM_GOALIE_GRID_POINTS)
        {
            Debug.LogError("ERROR: incorrect goalie grid");
            return;
        }

        // Each path starts and ends at grid point 6, so when Update moves from one path to the
        // next, the goalie's position does not jump.
        m_GoalieGridPoints = new Vector3[NUM_GOALIE_GRID_POINTS];

        // Each child's name must parse as an integer from 0 to 14; Convert.ToInt16 throws on a
        // name that is not a number, and an index outside the array throws as well.
        foreach (Transform child in m_GoalieGrid.transform)
        {
            m_GoalieGridPoints[Convert.ToInt16(child.name)] = child.localPosition;
            // Fixed depth for every grid point, so the goalie keeps the same z wherever it moves.
            m_GoalieGridPoints[Convert.ToInt16(child.name)].z = -2.0f;
        }

        // set up paths
        m_GoaliePaths = new int[][]
        {
            // path 0
            new int[]{6, 9, 13, 11, 8, 5, 1, 3, 6},
            // path 1
            new int[]{6, 3, 1, 4, 7, 10, 13, 14, 11, 8, 5, 2, 1, 4, 7, 10, 13, 9, 6},
            // path 2
            new int[]{6, 3, 1, 5, 7, 6, 9, 13, 11, 7, 6},
            // path 3
            new int[]{6, 7, 5, 1, 3, 7, 11, 13, 9, 7, 6},
            // path 4
            new int[]{6, 4, 2, 1, 0, 4, 8, 10, 12, 13, 14, 10, 6},
            // path 5
            new int[]{6, 3, 4, 7, 10, 9, 6, 3, 0, 1, 5, 8, 11, 13, 12, 9, 6},
            // path 6
            new int[]{6, 3, 0, 1, 5, 7, 11, 13, 12, 9, 6},
            // path 7
            new int[]{6, 3, 0, 1, 4, 7, 6, 9, 12, 13, 10, 7, 6, 3, 0, 1, 2, 5, 8, 7, 6, 9, 12, 13, 14, 11, 8, 7, 6},
            // path 8
            new int[]{6, 0, 1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 14, 6}
        };
         
        // stuff
        m_HelpScreen.active = false;

        // Only m_Goalies[0] is shown and given the GoalieAnimDone callback.
        for (int a = 0; a < m_Goalies.Length; ++a)
        {
            m_Goalies[a].active = false;
        }
        m_Goalie = m_Goalies[0];
        m_Goalie.active = true;
        
        m_Goalie.GetComponent<PackedSprite>().SetAnimCompleteDelegate(GoalieAnimDone);

        // bonus items
        for (int a = 0; a < 3; ++a)
        {
            // There must be three bonus items, one per round, each reporting animation ends to
            // BonusItemAnimDone.
            m_BonusItems[a].GetComponent<PackedSprite>().SetAnimCompleteDelegate(BonusItemAnimDone);
        }

        // The shuffle must run before StartRound(0) so that round 0 already uses the shuffled
        // order.
        RandomizeStartLocs();   
        StartRound(0);

        m_NumGoalieHits = PlayerPrefs.GetInt("numGoalieHits"); 

        // On the first run only, this sets the flag and shows help; Update then does nothing until
        // HelpScreen clears m_PreGameHelpScreen.
        if (PlayerPrefs.GetInt("hasPlayedSoccer") == 0)
        {
            PlayerPrefs.SetInt("hasPlayedSoccer", 1);
            m_PreGameHelpScreen = true;
            m_HelpScreen.active = true;
        }

        if (m_Crowd != null)
        {
            m_Crowd.Play();
        }

        Localization.Localize();
    }

    void PlayKick()
    {
        // Stopping first restarts the kick sound even if the previous kick is still playing.
        m_Kick.Stop();
        m_Kick.clip = m_SoundClips[m_KickIndex[m_CurRound]];
        m_Kick.Play();

        // Random.Range(0, 100) gives 0..99, so values below 20 are a 20% chance; PlayVO can still
        // skip the line if there has not been enough silence.
        if (UnityEngine.Random.Range(0, 100) < 20)
        {
            PlayVO(VO_TYPES.AFTER_KICK);
        }
    }
    void PlayHit()
    {
        m_Hit.Stop();
        // Picks a hit sound within the round's range, with the upper bound excluded.
        m_Hit.clip = m_SoundClips[UnityEngine.Random.Range((Int32)m_HitRanges[m_CurRound].x, (Int32)m_HitRanges[m_CurRound].y)];
        m_Hit.Play();
    }

    void PlayMiss()
    {
        m_Miss.Stop();
        m_Miss.clip = m_SoundClips[UnityEngine.Random.Range((Int32)m_MissRanges[m_CurRound].x, (Int32)m_MissRanges[m_CurRound].y)];
        m_Miss.Play();
    }

    /// <summary>
    /// Animation indices on the goalie's PackedSprite.
    /// </summary>
    private enum eGoalieAnims
    {
        RUN_FORWARD=0,
        BENT_BACKWARD=1,
        RUN_ON_FIRE=2,
        DIVING=3,
        GET_UP=4,
        BLOWN_AWAY=5,
        NUM_GOALIE_ANIMS=6
    }

    /// <summary>
    /// Only the end of GET_UP does anything here: the goalie starts running again, and Update's
    /// movement, held back during GET_UP, resumes.
    /// </summary>
    void GoalieAnimDone(SpriteBase sprt)
    {
        if (m_Goalie.GetComponent<PackedSprite>().CurAnimIndex == (int)eGoalieAnims.GET_UP)
        {
            m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.RUN_FORWARD);
        }
    }

    /// <summary>
    /// Does not reset m_GoalieLerp; a partly finished lerp carries into the new path's first
    /// segment.
    /// </summary>
    void ResetGoaliePath(int path)
    {
        m_CurGoaliePath = path;
        m_CurGoalieGridPoint = 0;
        m_CurNumPathPoints = m_GoaliePaths[m_CurGoaliePath].Length;
    }

    /// <summary>
    /// Sets which of the four buttons are shown: play uses (true, false, false, false), the pause
    /// menu uses (false, true, true, true), and the round card and help screen hide all four.
    /// </summary>
    void TogglePause(bool pause, bool help, bool quit, bool resume)
    {
        m_PauseButton.active = pause;
        m_HelpButton.active = help;
        m_QuitButton.active = quit;
        m_ResumeButton.active = resume;
    }

    /// <summary>
    /// For one frame every ball is active and playing its waiting animation 2*round; then all are
    /// hidden again and only ball 0 is shown, which also resets m_CurBall.
    /// </summary>
    IEnumerator ResetBalls()
    {
        yield return new WaitForEndOfFrame();
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].active = true;
        }
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            // Ball animations come in pairs per round: 2r while waiting and 2r+1 once kicked.
            m_Balls[a].GetComponent<PackedSprite>().PlayAnim(2*m_CurRound);
        }
        yield return new WaitForEndOfFrame();
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].active = false;
        }
        m_CurBall = 0;
        m_Balls[0].active = true;
        m_Balls[0].GetComponent<PackedSprite>().PlayAnim(2*m_CurRound);
    }

    void UpdateHud()
    {
        // Casting truncates the timer, so 4.7 seconds shows "4".
        m_HudText[0].Text = "" + m_CurScore;
        m_HudText[1].Text = "" + (int)m_CurRoundTimer;
        m_HudText[2].Text = "" + (m_CurRound + 1);
    }

    private void RandomizePath()
    {
        // Shuffles path 8 in place, leaving its first and last entries (both 6) where they are:
        // for each a from Length-2 down to 2, it swaps entry a with a random entry from 1 to a-1.
        for (int a = m_GoaliePaths[8].Length - 2; a > 1; --a)
        {
            Int32 randInt = UnityEngine.Random.Range(1, a);
            Int32 tempInt = m_GoaliePaths[8][a];
            m_GoaliePaths[8][a] = m_GoaliePaths[8][randInt];
            m_GoaliePaths[8][randInt] = tempInt;
        }
    }

    private void RandomizeStartLocs()
    {
        // Shuffles the three start slots from the end down, swapping each slot with a random slot
        // at or below it.
        for (int a = m_StartingOrder.Length - 1; a > 0; --a)
        {
            // Random.Range with int arguments excludes the upper bound, so randInt falls in [0, a].
            Int32 randInt = UnityEngine.Random.Range(0, a + 1);
            Int32 tempInt = m_StartingOrder[a];
            m_StartingOrder[a] = m_StartingOrder[randInt];
            m_StartingOrder[randInt] = tempInt;
        }

    }

    public bool IsTaggedObjectClicked(string tag)
    {
        // True only on the frame the button goes down, and only if some collider under the pointer
        // has the given tag.
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);

            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            // RaycastAll returns every collider along the ray, so a tagged object behind another
            // still counts.
            RaycastHit[] rayHits = Physics.RaycastAll(ray);

            for (int a = 0; a < rayHits.Length; ++a)
            {
                // Runs for any hit, tagged or not, so a press that lands on a collider always
                // updates the position that GoToAimState uses.
                m_InputStartWorldPos = Camera.main.ScreenToWorldPoint(mousePos);
                RaycastHit aHit = rayHits[a];
                if (aHit.transform.tag.Equals(tag))
                {
                    return true;
                }
            }
        }
        return false;
    }

    void StartRound(int round)
    {
        m_CurRound = round;
        // For round r the location is m_StartingLocations[m_StartingOrder[r]].
        m_Aladeen.transform.localPosition = m_StartingLocations[m_StartingOrder[m_CurRound]];

        // If the round uses location 2, the offset from location 1 is (56.7, -167.7, 0), and the
        // ball start is m_BallMiddlePosition plus that offset.
        m_BallStartLocation = m_BallMiddlePosition + (m_StartingLocations[m_StartingOrder[m_CurRound]] - m_StartingLocations[1]);
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].transform.localPosition = m_BallStartLocation;
        }

        m_CurRoundTimer = ROUND_TIMES[m_CurRound];
        m_GoalieDownTimer = 0.0f;

        // The first path of round r is 3r.
        ResetGoaliePath(m_CurRound*3);
        m_GoalieDownTimer = 0.0f;
        m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.RUN_FORWARD);

        // While this timer runs, Update only counts it down: balls, the round timer and the goalie
        // stay still.
        m_RoundCardTimer = ROUND_CARD_TIME;

        for (int a = 0; a < 3; ++a)
        {
            m_RoundCards[a].active = (a == m_CurRound ? true : false);
        }

        // The goalie is paused until the card timer runs out and Update plays RUN_FORWARD.
        m_Goalie.GetComponent<PackedSprite>().PauseAnim();

		// Clears every ball's flight and goal flags and hides the explosions before ResetBalls
		// shows ball 0.
		for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].active = false;
            m_BallActive[a] = false;
            m_GoalScored[a] = false;
            m_Explosions[a].active = false;
        }

        StartCoroutine(ResetBalls());

        // The cannon only appears in round 2, and += shifts it from its current position by the
        // round's location offset.
        if (round != 2)
        {
            m_Canon.active = false;
        }
        else
        {
            m_Canon.active = true;
            m_Canon.transform.localPosition += (m_StartingLocations[m_StartingOrder[m_CurRound]] - m_StartingLocations[1]);
        }

        TogglePause(false, false, false, false);

        m_isPaused = false;

        // Round 2 also starts the m_Still audio source.
        switch (m_CurRound)
        {
            case 0:
                m_SoundClips = m_Level1;
                break;
            case 1:
                m_SoundClips = m_Level2;
                break;
            case 2:
                m_SoundClips = m_Level3;
                m_Still.Play();
                break;
        }

        for (int a = 0; a < 3; ++a)
        {
            m_BonusItems[a].active = false;
        }

        m_BonusItemActivated = false;
        m_BonusItemTimer = 0.0f;
        // The int overload excludes the upper bound, so this is always 2 seconds before the bonus
        // item appears.
        m_BonusItemTime = UnityEngine.Random.Range(2, 3);
        m_BonusItemLeaving = false;

        // Resets the leg to rotation 0 for the new round.
        m_LegRot = 0.0f;
        Vector3 newAim = new Vector3(0.0f, 0.0f, m_LegRot);
        m_Leg.transform.localRotation = Quaternion.Euler(newAim);

        switch (m_CurRound)
        {
            case 0:
                m_StartVOClips = m_Start01;
                m_AfterKickVOClips = m_AfterKick01;
                m_AfterHitGoalieVOClips = m_AfterHitGoalie01;
                m_ScoreVOClips = m_Score01;
                m_StandsVOClips = m_Stands01;
                break;
            case 1:
                m_StartVOClips = Start02;
                m_AfterKickVOClips = m_AfterKick02;
                m_AfterHitGoalieVOClips = m_AfterHitGoalie02;
                m_ScoreVOClips = m_Score02;
                m_StandsVOClips = m_Stands02;
                break;
            case 2:
                m_StartVOClips = Start03;
                m_AfterKickVOClips = m_AfterKick03;
                m_AfterHitGoalieVOClips = m_AfterHitGoalie03;
                m_ScoreVOClips = m_Score03;
                m_StandsVOClips = m_Stands03;
                break;
        }

        m_VOTimer = 0.0f;
        // The string "null" is not an empty reference, so getClipID has a name to compare with.
        m_LastVOName = "null";

        _machine.changeState<IdleStateSoccer>();
    }

    void UpdateVO()
    {
        if (m_VO.isPlaying == false)
        {
            // Time adds up only while no voice line is playing.
            m_VOTimer += Time.deltaTime;
        }
    }

    private int getClipID(AudioClip[] clips)
    {
        int rndClipId;

        // Keeps drawing until the chosen clip's name differs from the last one played.
        do
        {
            rndClipId = UnityEngine.Random.Range(0, clips.Length);
        } while (m_LastVOName == clips[rndClipId].name);

        return rndClipId;
    }

    void PlayVO(VO_TYPES voType)
    {
        // A voice line plays only after VO_TIME seconds of silence; Update sets the timer to
        // 100000 to force the round's START line.
        if (m_VOTimer >= VO_TIME)
        {
            m_VO.Stop();
            m_VOTimer = 0.0f;

            switch (voType)
            {
                case VO_TYPES.START:
                    m_VO.clip = m_StartVOClips[getClipID(m_StartVOClips)];
                    break;
                case VO_TYPES.AFTER_KICK:
                    m_VO.clip = m_AfterKickVOClips[getClipID(m_AfterKickVOClips)];
                    break;
                case VO_TYPES.HIT_GOALIE:
                    m_VO.clip = m_AfterHitGoalieVOClips[getClipID(m_AfterHitGoalieVOClips)];
                    break;
                case VO_TYPES.SCORE:
                    m_VO.clip = m_ScoreVOClips[getClipID(m_ScoreVOClips)];
                    break;
                case VO_TYPES.STANDS:
                    m_VO.clip = m_StandsVOClips[getClipID(m_StandsVOClips)];
                    break;
            }

            m_VO.Play();
            // The name is saved so that the next call to getClipID avoids repeating this clip.
            m_LastVOName = m_VO.clip.name;
        }

    }

    public bool IsInputUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    public void StartIdle()
    {
        // Hides both locators and puts them back where they were at Start.
        for (int a = 0; a < 2; ++a)
        {
            m_AimLocators[a].active = false;
            m_AimLocators[a].transform.localPosition = m_AimStartLocations[a]; 
        }
    }

    public void GoToAimState()
    {
        // The state changes before the null check, so the machine is in the aiming state even if
        // the function returns early.
        _machine.changeState<AimingStateSoccer>();

        if (m_AimLocators[0] == null)
        {
            Debug.LogError("ERROR: null aim locator");
            return;
        }

        for (int a = 0; a < 2; ++a)
        {
            // Both locators start at the press point and only [1] is shown; [0] is then pushed 1
            // unit in z.
            m_AimLocators[a].transform.localPosition = m_InputStartWorldPos;
            m_AimLocators[a].active = (a == 1 ? true : false);
        }
        m_AimLocators[0].transform.localPosition += new Vector3(0.0f, 0.0f, 1.0f);
    }

    public void UpdateCurLocator()
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));

        // Takes the angle from the pointer to the anchor and adds 90 degrees. A pointer straight
        // left of the anchor gives 0+90=90 and is accepted, up-left at 45 degrees gives exactly 45
        // and is accepted, and straight below gives 90+90=180 and is rejected.
        float angle = Mathf.Atan2(m_AimLocators[0].transform.localPosition.y - worldPos.y, m_AimLocators[0].transform.localPosition.x - worldPos.x);
        angle *= (180.0f / Mathf.PI);
        angle += 90.0f;

        float length = Vector3.Distance(m_AimLocators[0].transform.localPosition, worldPos);

        // A pointer outside 45..145 degrees, or farther than MAX_SHOOT_DISTANCE, leaves locator
        // [1] and the leg where the last valid position put them.
        if (angle > 145.0f || angle < 45.0f ||
            length > MAX_SHOOT_DISTANCE)
        {
            return;
        }

        m_AimLocators[1].transform.localPosition = worldPos;

        // The leg turns by minus the drag length in degrees, so a 100-unit drag gives -100.
        Vector3 newAim = new Vector3(0.0f, 0.0f, -length);
        m_Leg.transform.localRotation = Quaternion.Euler(newAim);
    }

    private float m_LerpVal = 0.0f;
    private float m_LegRot = 0.0f;
    private float m_GoalieLerp = 0.0f;
    private float m_BonusLerp = 0.0f;

    public bool StartBallShooting()
    {
        m_BallStartPos = m_AimLocators[1].transform.localPosition;
        m_LerpVal = 0.0f;
        // The drag length, negated, becomes the leg angle that the wind-up starts from.
        m_LegRot = -Vector3.Distance(m_AimLocators[0].transform.localPosition, m_AimLocators[1].transform.localPosition);

        m_AimLocators[1].active = false;

        // A drag of 45 units or less counts as no shot: for example, a drag of 30 gives -30, which
        // is at least -45, so the leg resets, the machine goes idle and false is returned.
        if (m_LegRot >= -45.0f)
        {
            m_LegRot = 0.0f;

            Vector3 newAim = new Vector3(0.0f, 0.0f, m_LegRot);
            m_Leg.transform.localRotation = Quaternion.Euler(newAim);

            _machine.changeState<IdleStateSoccer>();
            return false;
        }
        
        // The ball flies from the release point toward the anchor, opposite to the drag; adding -z
        // sets the z component to zero.
        m_BallDir[m_CurBall] = m_AimLocators[0].transform.localPosition - m_AimLocators[1].transform.localPosition;
        m_BallDir[m_CurBall] += new Vector3(0.0f, 0.0f, -m_BallDir[m_CurBall].z);

        return true;
    }

    float m_WindUpSpeed = 6.0f;
    public bool WindUp()
    {
        // In round 2, the leg and locator lerp back first; then cannon animation 1 starts, and
        // true is returned only on the frame that animation reaches frame position 2.
        if (m_CurRound == 2)
        {
            if (m_LerpVal < 1.0f)
            {
                // m_LerpVal is increased inside the argument, so the lerp uses the new value; at
                // speed 6 the lerp finishes in about 1/6 second.
                m_AimLocators[1].transform.localPosition = Vector3.Lerp(m_BallStartPos, m_AimLocators[0].transform.localPosition, m_LerpVal += m_WindUpSpeed * Time.deltaTime);
                Vector3 newAim = new Vector3(0.0f, 0.0f, Mathf.Lerp(m_LegRot, 0.0f, m_LerpVal));
                m_Leg.transform.localRotation = Quaternion.Euler(newAim);

                if (m_LerpVal >= 1.0f)
                {
                    m_Canon.GetComponent<PackedSprite>().PlayAnim(1);
                }

                return false;
            }
            else if (m_Canon.GetComponent<PackedSprite>().IsAnimating()
                    && m_Canon.GetComponent<PackedSprite>().GetCurAnim().GetCurPosition() == 2)
            {
                return true;
            }
            return false;
        }

        m_AimLocators[1].transform.localPosition = Vector3.Lerp(m_BallStartPos, m_AimLocators[0].transform.localPosition, m_LerpVal += m_WindUpSpeed * Time.deltaTime);
        Vector3 newAim_ = new Vector3(0.0f, 0.0f, Mathf.Lerp(m_LegRot, 0.0f, m_LerpVal));
        m_Leg.transform.localRotation = Quaternion.Euler(newAim_);

        // In rounds 0 and 1 the kick happens on the frame the lerp reaches 1.
        return (m_LerpVal >= 1.0f);
    }

    public void StartShootBall()
    {
        PlayKick();

        // Starts the kicked ball's flight, then moves to the next pool slot.
        m_Balls[m_CurBall].GetComponent<PackedSprite>().PlayAnim(2*m_CurRound + 1);
        m_BallActive[m_CurBall] = true;
        m_GoalScored[m_CurBall] = false;

        _machine.changeState<IdleStateSoccer>();

        // With five balls, ball 4 is followed by ball 0; a ball still flying in that slot is
        // pulled back to the start and stops moving.
        m_CurBall = (m_CurBall + 1) % NUM_BALLS;

        m_Balls[m_CurBall].active = true;
        m_BallActive[m_CurBall] = false;
        m_Balls[m_CurBall].transform.localPosition = m_BallStartLocation;
        m_Balls[m_CurBall].GetComponent<PackedSprite>().PlayAnim(2*m_CurRound);
    }

    public void GoalieHit(int ballID)
    {
        // During the super shot, only the first contact counts: the goalie plays BLOWN_AWAY (5),
        // its collider turns off, and UpdateSuperShot restarts its 2-second exit timer.
        if (m_PostGameSuperShot &&
            m_Goalie.GetComponent<BoxCollider>().enabled)
        {
            m_Goalie.GetComponent<PackedSprite>().PlayAnim(5);
            m_Goalie.GetComponent<BoxCollider>().enabled = false;
            m_SuperShotTimer = 0.0f;
            return;
        }

        UpdateScore(GOALIE_HIT_POINTS[m_CurRound]);

        // Reflecting about Vector3.left flips only x, so (30, 40, 0) becomes (-30, 40, 0).
        m_BallDir[ballID] = Vector3.Reflect(m_BallDir[ballID], Vector3.left);
        
        if (UnityEngine.Random.Range(0, 100) < 40)
        {
            PlayVO(VO_TYPES.HIT_GOALIE);
        }

       
        bool keepDoing = true;
        // Casts along the new direction and, while any hit is tagged "aladeen", adds 2 to x and
        // casts again, until the ray misses every such object.
        while (keepDoing)
        {
            keepDoing = false;
            Ray rayy = new Ray(m_Balls[ballID].transform.localPosition, m_BallDir[ballID]);

            RaycastHit[] rayHits = Physics.RaycastAll(rayy);

            for (int a = 0; a < rayHits.Length; ++a)
            {
                RaycastHit aHit = rayHits[a];
                if (aHit.transform.tag.Equals("aladeen"))
                {
                    keepDoing = true;
                    m_BallDir[ballID] += new Vector3(2.0f, 0.0f, 0.0f);
                }
            }
        }
        
        // Enforces a minimum speed of 100: (30, 40, 0) has length 50, so it is scaled by the
        // square root of 10000/2500, which is 2, giving (60, 80, 0).
        if (m_BallDir[ballID].sqrMagnitude < 10000.0f)
        {
            m_BallDir[ballID] *= (float)System.Math.Sqrt(10000.0f / m_BallDir[ballID].sqrMagnitude);
        }

        if (m_CurRound == 1)
        {
            m_Balls[ballID].GetComponent<PackedSprite>().PlayAnim(8);
        }
        else if (m_CurRound == 2)
        {
            m_Balls[ballID].GetComponent<PackedSprite>().PlayAnim(9);
        }

        // Each achievement fires only on the hit that reaches exactly 500 or 2000.
        int numberThisSession = m_NumGoalieHits;
        m_NumGoalieHits++;
        if (numberThisSession == 499 && m_NumGoalieHits == 500) m_MCP.AchievementUpdate(MCP.eAchievements.HIT_GOALIE_500_TIMES, 100.0f);
        if (numberThisSession == 1999 && m_NumGoalieHits == 2000) m_MCP.AchievementUpdate(MCP.eAchievements.HIT_GOALIE_2000_TIMES, 100.0f);

        // The count is saved on every hit so it carries across sessions.
        PlayerPrefs.SetInt("numGoalieHits", m_NumGoalieHits);

        switch (m_CurRound)
        {
            case 0:
                m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.BENT_BACKWARD);
                break;
            case 1:
                m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.RUN_ON_FIRE);
                break;
            case 2:
                m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.DIVING);
                break;
        }

        // The goalie stays down for the round's time; Update handles getting up.
        m_GoalieDownTimer = GOALIE_DOWN_TIMES[m_CurRound];

        PlayHit();
    }

    public void UpdateBalls()
    {
        for (int a = 0; a < NUM_BALLS; ++a )
        {
            if (m_Balls[a] == null)
            {
                Debug.LogError("ERROR: null ball " + a);
                continue;
            }

            if (m_BallActive[a] == false)
            {
                continue;
            }

            // Translate works in local space; the step is the ball's direction times 10 per
            // second.
            m_Balls[a].transform.Translate(m_BallDir[a] * (10.0f * Time.deltaTime));

            // A ball no camera can see stops and is hidden.
            if (m_Balls[a].renderer.isVisible == false)
            {
                m_BallActive[a] = false;
                m_Balls[a].active = false;
            }
        }
    }

    public void WallHit(int ballID)
    {
        m_BallActive[ballID] = false;
        m_Balls[ballID].active = false;

        // A ball that scored skips the miss sound and explosion; from round 1 on, a miss also
        // spawns the ball's explosion at a fixed offset from it.
        if (m_GoalScored[ballID] == false)
        {
            PlayMiss();

            if (m_CurRound > 0)
            {
                m_Explosions[ballID].active = true;
                m_Explosions[ballID].transform.localPosition = m_Balls[ballID].transform.localPosition - new Vector3(305.0f, 0.0f, 2.0f); 
                m_Explosions[ballID].GetComponent<PackedSprite>().PlayAnim(0);
            }
        }

        // Clears the goal flag so the next flight of this ball starts fresh.
        m_GoalScored[ballID] = false;

        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            PlayVO(VO_TYPES.STANDS);
        }
    }

    private void UpdateScore(int points)
    {
        int preScore = m_CurScore;
        m_CurScore += points;
        // The achievement fires only on the change that crosses 30000; for example, 29900 plus 500
        // crosses it.
        if (preScore < 30000 && m_CurScore >= 30000) m_MCP.AchievementUpdate(MCP.eAchievements.SCORE_30000_SOCCER, 100.0f);
    }

    public void GoalScored(int ballID)
    {
        UpdateScore(GOAL_POINTS[m_CurRound]);
       
        // The flag is read by WallHit, so a goal reported before the wall hit suppresses the miss
        // effects.
        m_GoalScored[ballID] = true; 
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            PlayVO(VO_TYPES.SCORE);
        }
        
    }

    /// <summary>
    /// Treats an index as column i%3 and row i/3: point 0 is (0, 0) and point 14 is (2, 4), so
    /// their distance is the square root of 20, about 4.47.
    /// </summary>
    float GetDistance(int start, int end)
    {
        int startX = start % 3;
        int startY = start / 3;
        int endX = end % 3;
        int endY = end / 3;

        float dist = Vector2.Distance(new Vector2(startX, startY), new Vector2(endX, endY));
        return dist;
    }
    /// <summary>
    /// Order of the super shot: wait, swing the leg back, swing it forward, wait for the cannon,
    /// then fly.
    /// </summary>
    enum eSuperShotStates
    {
        INTRO=0,
        WIND_UP=1,
        WIND_DOWN=2,
        SHOOT=3,
        SHOOTING=4,
    }
    eSuperShotStates m_SuperShotState = eSuperShotStates.INTRO;
    /// <summary>
    /// Times both the INTRO wait and the 2 seconds after the goalie is blown away.
    /// </summary>
    float m_SuperShotTimer = 0.0f;
    float m_SuperShotTime = 0.0f;
    bool m_PostGameSuperShot = false;
    bool m_VOWasPlaying = false;
    /// <summary>
    /// Flipped on every OnApplicationPause call.
    /// </summary>
    bool m_IsInterrupted = false;

    void UpdateSuperShot()
    {
        switch (m_SuperShotState)
        {
            case eSuperShotStates.INTRO:
                m_SuperShotTimer += Time.deltaTime;
                
                // INTRO waits m_SuperShotTime seconds, which is 2 when the super shot starts.
                if (m_SuperShotTimer >= m_SuperShotTime)
                {
                    m_SuperShotState = eSuperShotStates.WIND_UP;
                }
                break;

            case eSuperShotStates.WIND_UP:
                // Swings the leg from 0 to -145 degrees at the halved speed of 3 per second; the
                // speed is then tripled to 9 for the forward swing.
                Vector3 newAim = new Vector3(0.0f, 0.0f, Mathf.Lerp(m_LegRot, -145.0f, m_LerpVal += m_WindUpSpeed * Time.deltaTime));
                m_Leg.transform.localRotation = Quaternion.Euler(newAim);

                if (m_LerpVal >= 1.0f)
                {
                    m_LerpVal = 0.0f;
                    m_LegRot = -145.0f;
                    m_SuperShotState = eSuperShotStates.WIND_DOWN;
                    m_WindUpSpeed *= 3.0f;
                }

                break;
            case eSuperShotStates.WIND_DOWN:
                newAim = new Vector3(0.0f, 0.0f, Mathf.Lerp(m_LegRot, 0.0f, m_LerpVal += m_WindUpSpeed * Time.deltaTime));
                m_Leg.transform.localRotation = Quaternion.Euler(newAim);

                if (m_LerpVal >= 1.0f)
                {
                    m_LerpVal = 0.0f;
                    m_SuperShotState = eSuperShotStates.SHOOT;
                    // Once the leg is back at 0, cannon animation 3 starts, and SHOOT waits for
                    // it.
                    m_Canon.GetComponent<PackedSprite>().PlayAnim(3);
                }

                break;
            case eSuperShotStates.SHOOT:
                // At frame position 2 of the cannon animation, the ball is kicked with animation 7
                // toward the goalie's current position.
                if (m_Canon.GetComponent<PackedSprite>().IsAnimating()
                    && m_Canon.GetComponent<PackedSprite>().GetCurAnim().GetCurPosition() == 2)
                {
                    PlayKick();

                    m_Balls[m_CurBall].GetComponent<PackedSprite>().PlayAnim(7);
                    m_SuperShotState = eSuperShotStates.SHOOTING;
                    // The direction is not normalized, so the ball's speed grows with its distance
                    // from the goalie.
                    m_BallDir[m_CurBall] = m_Goalie.transform.localPosition - m_Balls[m_CurBall].transform.localPosition;
                }
                break;
            case eSuperShotStates.SHOOTING:
                Vector3 startPos = m_Balls[m_CurBall].transform.localPosition;
                // After GoalieHit disables the collider, the ball slows to 1x its direction per
                // second and the goalie moves by the same amount each frame, so they travel
                // together.
                if (m_Goalie.GetComponent<BoxCollider>().enabled == false)
                {
                    m_Balls[m_CurBall].transform.Translate(m_BallDir[m_CurBall] * (1.0f * Time.deltaTime));

                    m_Goalie.transform.localPosition += m_Balls[m_CurBall].transform.localPosition - startPos;

                    m_SuperShotTimer += Time.deltaTime;
                    // Two seconds after the hit, the score is reported and the podium scene loads.
                    if (m_SuperShotTimer >= 2.0f)
                    {
                        m_MCP.SetLatestScoreValue(MCP.eEvents.SOCCER, m_CurScore);
                        Application.LoadLevel("SoccerPodium");
                    }
                }
                else
                {
                    // Before contact, the ball covers 2x its direction vector per second.
                    m_Balls[m_CurBall].transform.Translate(m_BallDir[m_CurBall] * (2.0f * Time.deltaTime));
                }
                break;
        }
    }
    
    void Update()
    {
		m_DEBUGText.enabled = false;
		m_DEBUGText.text = "" + m_CurGoaliePath;
		
		// Each of these checks returns early, so at most one of help, pause or the super shot runs
		// in a frame.
		if (m_PreGameHelpScreen)
		{
			return;
		}
		
        if (m_isPaused)
        {
            return;
        }
        if (m_PostGameSuperShot)
        {
            UpdateSuperShot();
            return;

        }

        // When the card ends, the goalie runs, the card hides, the pause button appears, and the
        // START voice line plays.
        if (m_RoundCardTimer > 0.0f)
        {
            m_RoundCardTimer -= Time.deltaTime;
            if(m_RoundCardTimer <= 0.0f)
            {
                m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.RUN_FORWARD);
                m_RoundCards[m_CurRound].active = false;
                TogglePause(true, false, false, false);

                m_VOTimer = 100000.0f;
                PlayVO(VO_TYPES.START);
            }
            return;
        }

        UpdateBalls();

        UpdateVO();

        // The round timer only runs after the card is gone.
        m_CurRoundTimer -= Time.deltaTime;

        if (m_CurRoundTimer <= 0.0f)
        {
            m_MCP.LogFlurryEvent("Finish Soccer Level " + (m_CurRound + 1), false);
            // The end of round 2 starts the super shot instead of another round: only ball 0 is
            // shown, it plays animation 6, and the cannon plays animation 2.
            if (m_CurRound == 2)
            {
                m_PostGameSuperShot = true;

                m_Canon.GetComponent<PackedSprite>().PlayAnim(2);

                m_SuperShotState = eSuperShotStates.INTRO; 
                m_LegRot = 0.0f;
                Vector3 newAim = new Vector3(0.0f, 0.0f, m_LegRot);
                m_Leg.transform.localRotation = Quaternion.Euler(newAim);

                for (int a = 0; a < NUM_BALLS; ++a)
                {
                    m_Balls[a].active = false;
                    m_BallActive[a] = false;
                    m_GoalScored[a] = false;
                    m_Explosions[a].active = false;
                }
                m_CurBall = 0;
                m_Balls[m_CurBall].active = true;
                m_Balls[m_CurBall].transform.localPosition = m_BallStartLocation;
                m_Balls[m_CurBall].GetComponent<PackedSprite>().PlayAnim(6);

                m_LerpVal = 0.0f;
                // Halves the wind speed for WIND_UP; UpdateSuperShot triples it later.
                m_WindUpSpeed /= 2.0f;
                m_SuperShotTime = 2.0f;
                m_SuperShotTimer = 0.0f;
            }
            else
            {
                StartRound(m_CurRound + 1);
            }            
            return;
        }

        UpdateBonusItem();

        // The state machine ticks after the bonus item and before the HUD update.
        _machine.update(Time.deltaTime);

        UpdateHud();

        // When the down timer runs out, round 2 plays GET_UP and the other rounds go straight to
        // RUN_FORWARD.
        if (m_GoalieDownTimer > 0.0f)
        {
            m_GoalieDownTimer -= Time.deltaTime;
            if (m_GoalieDownTimer <= 0.0f)
            {
                if (m_CurRound == 2)
                {
                    m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.GET_UP);              
                }
                else
                {
                    m_Goalie.GetComponent<PackedSprite>().PlayAnim((int)eGoalieAnims.RUN_FORWARD);
                }
            }

            // In round 1 the goalie keeps moving while it is down.
            if (m_CurRound == 0 || m_CurRound == 2)
            {
                return;
            }
        }

        // While GET_UP is playing, the goalie stays in place.
        if (m_Goalie.GetComponent<PackedSprite>().IsAnimating())
        {
            if (m_Goalie.GetComponent<PackedSprite>().CurAnimIndex == (int)eGoalieAnims.GET_UP)
            {
                return;
            }
        }

        Vector3 startVec = m_GoalieGridPoints[m_GoaliePaths[m_CurGoaliePath][m_CurGoalieGridPoint]];
        Vector3 endVec = m_GoalieGridPoints[m_GoaliePaths[m_CurGoaliePath][m_CurGoalieGridPoint + 1]];
	
        // With GOALIE_SPEED 2, each segment between grid points takes half a second.
        m_Goalie.transform.localPosition = Vector3.Lerp(startVec, endVec, m_GoalieLerp += GOALIE_SPEED * Time.deltaTime);

        if (m_GoalieLerp >= 1.0f)
        {
            m_GoalieLerp = 0.0f;
            ++m_CurGoalieGridPoint;

            // At a path's last point the goalie moves to the next path of this round; in round 1,
            // path 5 gives (6%3)+3, which is path 3.
            if (m_CurGoalieGridPoint == m_CurNumPathPoints - 1)
            {
                ResetGoaliePath(((m_CurGoaliePath + 1)%3) + (m_CurRound * 3));
            }
        }
    }

	/// <summary>
	/// Fraction of a goalie path segment covered per second.
	/// </summary>
	float GOALIE_SPEED = 2.0f;

    void UpdateBonusItem()
    {
        // Once the item has been hit, nothing here runs until StartRound clears the flag.
        if (m_BonusItemLeaving)
        {
            return;
        }

        if (m_BonusItemActivated == false)
        {
            m_BonusItemTimer += Time.deltaTime;
            // Activation shows the current round's item. Round 0 rests where it stands, while
            // rounds 1 and 2 set up a lerp.
            if (m_BonusItemTimer >= m_BonusItemTime)
            {
                m_BonusItemActivated = true;
                m_BonusItemInTransition = true;
                m_BonusLerp = 0.0f;

                m_BonusItems[m_CurRound].active = true;
                m_BonusItems[m_CurRound].GetComponent<PackedSprite>().PlayAnim(0);

                m_BonusItemTimer = 0.0f;
                m_BonusItemTime = 3.0f;

                switch (m_CurRound)
                {
                    case 0:
                        m_BonusItemInTransition = false;
                        break;
                    case 1:
                        m_BonusStartLoc = m_BonusItems[1].transform.localPosition;
                        // Round 1 flies to a random point with x from 0 to 99 and y from -105 to
                        // 104; the int Range excludes both upper bounds.
                        m_BonusEndLoc.x = UnityEngine.Random.Range(0, 100);
                        m_BonusEndLoc.y = UnityEngine.Random.Range(-105, 105);
                        m_BonusEndLoc.z = -2.0f;
                        break;
                    case 2:
                        m_BonusStartLoc = m_BonusItems[2].transform.localPosition;
                        // Round 2 moves only along x to -375.7, plays animation 0 in reverse, and
                        // slows the lerp to 10 seconds.
                        m_BonusEndLoc = new Vector3(-375.7f, m_BonusStartLoc.y, m_BonusStartLoc.z);
                        m_BonusItems[m_CurRound].GetComponent<PackedSprite>().PlayAnimInReverse(0);
                        BONUS_ITEM_SPEED = 0.10f;
                        break;
                }
            }
        }
        else if (m_BonusItemInTransition)
        {
            m_BonusItems[m_CurRound].transform.localPosition = Vector3.Lerp(m_BonusStartLoc, m_BonusEndLoc, m_BonusLerp += BONUS_ITEM_SPEED * Time.deltaTime);

            // At the end of a move the timer is pushed to -30000. In round 2, and in round 1 if
            // the item ended off screen, the item is hidden and does not appear again this round.
            if (m_BonusLerp >= 1.0f)
            {
                m_BonusItemInTransition = false;
                m_BonusItemTimer = -30000.0f;

                switch (m_CurRound)
                {
                    case 1:
                        if (m_BonusItems[1].renderer.isVisible == false)
                        {
                            m_BonusItemActivated = false;
                            m_BonusItems[1].active = false;
                        }
                        else
                        {
                            // A round 1 item that is still visible plays animation 1; when it
                            // ends, BonusItemAnimDone starts a 3-second rest.
                            m_BonusItems[1].GetComponent<PackedSprite>().PlayAnim(1);
                        }
                        break;
                    case 2:
                        m_BonusItemActivated = false;
                        m_BonusItems[2].active = false;
                        break;
                }
            }
        }
        else if (m_BonusItemInTransition == false)
        {
            m_BonusItemTimer += Time.deltaTime;
            // When the rest ends, round 0 plays its appear animation in reverse and deactivates,
            // and round 1 flies back toward its start with x set to 610.
            if (m_BonusItemTimer >= m_BonusItemTime)
            {
                m_BonusItemTimer = -30000.0f;

                switch (m_CurRound)
                {
                    case 0:
                        m_BonusItems[m_CurRound].GetComponent<PackedSprite>().PlayAnimInReverse(0);
                        m_BonusItemActivated = false;
                        break;
                    case 1:
                        m_BonusItemInTransition = true;
                        // Swapping the ends makes the trip back start where the item stopped.
                        Vector3 tempLoc = m_BonusStartLoc;
                        m_BonusStartLoc = m_BonusEndLoc;
                        m_BonusEndLoc = tempLoc;
                        m_BonusEndLoc.x = 610.0f;
                        m_BonusLerp = 0.0f;
                        m_BonusItems[1].GetComponent<PackedSprite>().PlayAnim(0);
                        break;
                }
            }
        }
    }

    public void BonusItemHit(int ballID)
    {
        // Only the first hit in a round scores, because m_BonusItemLeaving stays set until
        // StartRound.
        if (m_BonusItemLeaving)
        {
            return;
        }

        m_BonusItemLeaving = true;
        UpdateScore(m_BonusPoints[m_CurRound]);

        // Pushes the ball's direction 180 units toward negative x.
        m_BallDir[ballID] += new Vector3(-180.0f, 0.0f, 0.0f);

        if (m_CurRound == 1)
        {
            m_Balls[ballID].GetComponent<PackedSprite>().PlayAnim(8);
        }
        else if (m_CurRound == 2)
        {
            m_Balls[ballID].GetComponent<PackedSprite>().PlayAnim(9);
        }

        // Round 0 plays animation 0 in reverse; the other rounds play the animation named "poof".
        switch (m_CurRound)
        {
            case 0:
                m_BonusItems[0].GetComponent<PackedSprite>().PlayAnimInReverse(0);
                break;
            default:
                m_BonusItems[m_CurRound].GetComponent<PackedSprite>().PlayAnim("poof");
                break;
        }
    }

    void ExplosionAnimDone(SpriteBase sqrt)
    {
        // The finished sprite is the explosion itself, so only its object is deactivated.
        sqrt.gameObject.active = false;
    }

    void BonusItemAnimDone(SpriteBase sqrt)
    {
        // Round 0: after a hit, or after the reverse animation on timeout, the item hides; while
        // active, the end of animation 0 starts animation 1. Round 1: the end of "poof" hides the
        // item, and the end of animation 1 starts animation 2 and a 3-second rest.
        switch (m_CurRound)
        {
            case 0:
                if (m_BonusItemLeaving)
                {
                    m_BonusItems[0].active = false;
                }
                else if (m_BonusItemActivated)
                {
                    m_BonusItems[0].GetComponent<PackedSprite>().PlayAnim(1);
                }
                else
                {
                    m_BonusItems[0].active = false;
                }
                break;
            case 1:
                if (m_BonusItems[1].GetComponent<PackedSprite>().GetCurAnim().name.Equals("poof"))
                {
                    m_BonusItems[m_CurRound].active = false;
                    return;
                }

                // Only the end of animation 1 starts the rest; any other animation ending is
                // ignored here.
                if (m_BonusItems[1].GetComponent<PackedSprite>().CurAnimIndex != 1)
                {
                    return;
                }

                m_BonusItemTime = 3.0f;
                m_BonusItemTimer = 0.0f;
                m_BonusItems[1].GetComponent<PackedSprite>().PlayAnim(2);
                break;
        }
    }

    void ResumeButton()
    {
        m_isPaused = false;
        TogglePause(true, false, false, false);

        // The goalie's animation 0 is started over rather than resumed, while the balls resume
        // from where they paused.
        m_Goalie.GetComponent<PackedSprite>().PlayAnim(0);
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].GetComponent<PackedSprite>().UnpauseAnim();
        }
        if (m_CurRound == 2)
        {
            m_Still.Play();
        }
        m_Crowd.Play();
        // The voice line resumes only if it was playing when the game paused.
        if (m_VOWasPlaying)
        {
            m_VO.Play();
        }
    }

    void QuitButton()
    {
		m_MCP.LogFlurryEvent("Quit Soccer", false);
        Application.LoadLevel("FrontEnd");
    }

    void PauseButton()
    {
        // With no goalie (for example if Start returned early), pausing does nothing.
        if (m_Goalie == null)
        {
            return;
        }

        m_isPaused = true;
        TogglePause(false, true, true, true);

        // Pauses the goalie and ball sprites and the audio, and records whether a voice line was
        // playing so ResumeButton can restart it.
        m_Goalie.GetComponent<PackedSprite>().PauseAnim();
        for (int a = 0; a < NUM_BALLS; ++a)
        {
            m_Balls[a].GetComponent<PackedSprite>().PauseAnim();
        }
        if (m_Still.isPlaying)
        {
            m_Still.Pause();
        }
        m_Crowd.Pause();
        if (m_VO.isPlaying)
        {
            m_VOWasPlaying = true;
            m_VO.Pause();
        }
        else
        {
            m_VOWasPlaying = false;
        }
    }

    private void OnApplicationPause()
    {
        // The method takes no parameter and flips the flag on every call, so it is true after
        // odd-numbered calls.
        m_IsInterrupted = !m_IsInterrupted;

		if (m_IsInterrupted && m_MCP != null)
		{
			m_MCP.LogFlurryEvent("Soccer Interrupt", false);
		}
		
        // Any call while the game is not paused pauses it; the game does not resume on its own.
        if (!m_isPaused)
        {
            PauseButton();
        }
    }

    void HelpScreen()
    {
        // Closing the first-time help screen starts the round card timer again. The pause menu
        // comes back only if the game was paused meanwhile.
        if (m_PreGameHelpScreen)
        {
            m_PreGameHelpScreen = false;
            m_RoundCardTimer = ROUND_CARD_TIME;
			m_HelpScreen.active = false;
            if (m_isPaused) TogglePause(false, true, true, true);
            return;
        }

        // Closing help opened from the pause menu shows the pause menu again.
        m_HelpScreen.active = false;
        TogglePause(false, true, true, true);
    }

    void HelpButton()
    {
        // Opens help and hides all four buttons; HelpScreen restores them.
        m_HelpScreen.active = true;
        TogglePause(false, false, false, false);
    }

}
