/*
 * Moves a cloned finger in a straight line from StartCoords to TapCoords over TotalAnimTime
 * seconds. When the move ends, it places a cloned tap indicator beside the finger and plays its
 * "tap" animation. Awake creates both clones and works out the travel offset. Each enable restarts
 * the move, and each disable hides both clones.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour
{
    public GameObject TapIndicator;
    public GameObject Finger;
    public Vector2 StartCoords, TapCoords;
    public float TotalAnimTime;

    //z-depth
    public float fingerZ = 101.0f, tapZ = 100.0f;
    /// <summary>
    /// These runtime clones are the only objects shown or hidden, so the assigned prefabs stay
    /// unchanged.
    /// </summary>
    GameObject _tapIndicator, _finger;

    /// <summary>
    /// Offset from start to tap, e.g. start (100,200) and tap (300,250) give (200,50).
    /// </summary>
    Vector2 _motionPath;
    float _elapsed;


    void Awake()
    {
        //clone all of this, or we lose the prefabs when we return
        _tapIndicator = (GameObject)Instantiate(TapIndicator);
        _tapIndicator.active = false;
        _finger = (GameObject)Instantiate(Finger);
        _finger.active = false;

        _motionPath.x = TapCoords.x - StartCoords.x;
        _motionPath.y = TapCoords.y - StartCoords.y;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_elapsed < TotalAnimTime)
        {
            _elapsed += Time.deltaTime;
            // On the last moving frame percent can pass 1. For example, TotalAnimTime 1 and
            // elapsed 0.98+0.05 give 1.03, so the finger ends slightly past TapCoords.
            float percent = _elapsed / TotalAnimTime;

            _finger.GetComponent<EZScreenPlacement>().PositionOnScreen(
                new Vector3(StartCoords.x + _motionPath.x * percent, StartCoords.y + _motionPath.y * percent, fingerZ));
        }
        else if (!_tapIndicator.active)
        {
            Vector3 fingerOnScreen = Camera.main.WorldToScreenPoint(_finger.transform.position);
            // The indicator goes 22 screen units left of the finger's projected screen position.
            _tapIndicator.GetComponent<EZScreenPlacement>().PositionOnScreen(
                new Vector3(fingerOnScreen.x - 22, fingerOnScreen.y, tapZ));
            // Setting active makes this branch run once per enable, until OnDisable clears it.
            _tapIndicator.active = true;

            //play animation
            ((PackedSprite)_tapIndicator.GetComponent<PackedSprite>()).PlayAnim("tap");
        }
    }

    void OnEnable()
    {
        if (_tapIndicator != null && _finger != null)
        {
            _finger.active = true;
            _finger.GetComponent<EZScreenPlacement>().PositionOnScreen(StartCoords);
            // Resetting the timer restarts the motion from StartCoords.
            _elapsed = 0;
        }
    }

    void OnDisable()
    {
        if (_tapIndicator != null && _finger != null)
        {
            _tapIndicator.active = false;
            _finger.active = false;
        }
    }
}
