using UnityEngine;
using System.Collections;

public class Localization : MonoBehaviour
{
    private static System.Collections.Hashtable m_htLocalization;

    static Localization.eLangs m_CurrentLanguage = eLangs.ENGLISH;

    /// <summary>
    /// Declaration order sets the int values, so inserting a language shifts every value after it.
    /// </summary>
    public enum eLangs
    {
        BRAZILLIAN,     //Brazillian Portuguese. 
        ENGLISH,        //English is our default.
        GERMAN,        //German.
        SPANISH,        //Spanish.
        FRENCH,         //French.
        ITALIAN,        //Italian.
        LATIN,          //Latin.
        PORTUGUESE,     //Portugal Portuguese.
        RUSSIAN,        //Russian.
        NUM_LANGS,
        NUM_LANGUGAGES  //super hideous hack! the Hash table was already in use, and the database id's are
                        //inverted from what our project uses... so we're assuming that this enum list stays
                        //current with the languages available in the project.
    }

    /// <summary>
    /// Must run before GetCurrentLanguageSuffix or Localize, which use the table without a null
    /// check.
    /// </summary>
    public static void SetupCurrentLanguage()
    {
        // A fresh table each call, so calling again does not trip Add on duplicate keys.
        m_htLocalization = new Hashtable();

        m_htLocalization.Add(eLangs.BRAZILLIAN, "br");
        m_htLocalization.Add(eLangs.ENGLISH, "en");
        m_htLocalization.Add(eLangs.GERMAN, "de");
        m_htLocalization.Add(eLangs.SPANISH, "es");
        m_htLocalization.Add(eLangs.FRENCH, "fr");
        m_htLocalization.Add(eLangs.ITALIAN, "it");
        m_htLocalization.Add(eLangs.LATIN, "la");
        m_htLocalization.Add(eLangs.PORTUGUESE, "pt");
        m_htLocalization.Add(eLangs.RUSSIAN, "ru");

        // NUM_LANGUGAGES marks "no match yet" because it has no entry in the table.
        m_CurrentLanguage = eLangs.NUM_LANGUGAGES;          //we have no steenkin' language
        string key = "en";   //"en" as fall back is ok we should be setting on an IOS device key by API...
        // The loop does not stop on a match; with unique codes at most one key matches.
        foreach (eLangs e in m_htLocalization.Keys)         //loop through out valid languages
        {
            if (key.Equals(m_htLocalization[e]))            //and compare it to the one passed in
            {
                m_CurrentLanguage = e;                          //and set it.
                Debug.Log("we have a match for language: " + key + ". Setting m_CurrentLanguage to: " + m_CurrentLanguage);
            }
        }

        if (m_CurrentLanguage == eLangs.NUM_LANGUGAGES)     //give the devs a nice heads up
        {
            Debug.LogError("ERROR: no matching supported language: " + key + ".  We're defaulting to English");
            m_CurrentLanguage = eLangs.ENGLISH;
        }
    }

    public static string GetCurrentLanguageSuffix()
    {
        // Unreachable after SetupCurrentLanguage, which always leaves a listed language.
        if (!m_htLocalization.ContainsKey(m_CurrentLanguage))
        {
            Debug.LogError("ERROR: invalid m_CurrentLanguage " + m_CurrentLanguage);
            return "EN";
        }
        // Codes are stored lower case; callers get e.g. "DE".
        return m_htLocalization[m_CurrentLanguage].ToString().ToUpper();
    }

    public static Localization.eLangs GetCurrentLang()
    {
        return m_CurrentLanguage;
    }
    
    public static void Localize()
    {
        if (!m_htLocalization.ContainsKey(m_CurrentLanguage))
        {
            Debug.LogError("ERROR: invalid m_CurrentLanguage " + m_CurrentLanguage);
            return;
        }
        Debug.Log("System language is " + m_CurrentLanguage +" with suffix "+ m_htLocalization[m_CurrentLanguage]);

        // Every other language's root object, named by its upper-case code such as "FR", is
        // switched off with all its children; the current one is left as is.
        foreach (eLangs e in m_htLocalization.Keys)
        {
            //turn off all the other language game objects
            if (e != m_CurrentLanguage)
            {
                //the string is the game object name... let's see if it exists. be sure it's caps...
                //GameObject.Find() is very slow the first time it's called but quite fast after. the
                //Scene Graph caches it internally so that each subsequent call is very fast.
                GameObject languageObject = GameObject.Find(m_htLocalization[e].ToString().ToUpper());
                if (languageObject != null)
                {
                    //deactivate it
                    languageObject.SetActiveRecursively( false );
                }
                else
                {
                    // GameObject.Find only finds active objects, so calling Localize twice logs
                    // this for each one already switched off.
                    Debug.LogError("ERROR: no localized GameObject for language: " + m_htLocalization[e]);
                }
            }

        }
    }
    // Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
