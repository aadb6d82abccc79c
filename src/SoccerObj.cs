/*
 * Reports collisions with goalie, goal, bonus and wall objects, told apart by tag, to its Soccer
 * game along with this object's id.
 */
using UnityEngine;

public class SoccerObj : MonoBehaviour {
    public Soccer m_SoccerGame;

    private int m_id;
    
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// The id set here is what each collision report passes, so the game can tell which object hit.
    /// </summary>
    public void SetID(int val)
    {
        m_id = val;
    }

    public int GetID()
    {
        return m_id;
    }

    /// <summary>
    /// Only logs; trigger contacts report nothing to the game.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter");
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("goalie"))
        {
            m_SoccerGame.GoalieHit(m_id);
        }

        else if (collision.gameObject.tag.Equals("goal"))
        {
            m_SoccerGame.GoalScored(m_id);
        }

        if (collision.gameObject.tag.Equals("bonus"))
        {
            m_SoccerGame.BonusItemHit(m_id);
        }

        if (collision.gameObject.tag.Equals("wall"))
        {
            m_SoccerGame.WallHit(m_id);
        }
        
    }
    
    
}
