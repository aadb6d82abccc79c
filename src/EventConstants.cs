/*
 * Holds shared event-name strings and lane numbers as static fields, readable without creating an
 * instance.
 */
using UnityEngine;

public class EventConstants {

    public static string DASH = "dash";
    public static string SWIM = "swim";
    public static string BOXING = "boxing";
    public static string FENCING = "fencing";

    /// <summary>
    /// Lane numbers are zero-based: lane 1 is 0, lane 5 is 4.
    /// </summary>
    public static int ID_LANE_1_Z = 0;
    public static int ID_LANE_2_Z = 1;
    public static int ID_LANE_3_Z = 2;
    public static int ID_LANE_4_Z = 3;
    public static int ID_LANE_5_Z = 4;
	
}
