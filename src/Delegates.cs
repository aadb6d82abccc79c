/*
 * Declares callback signatures for finish, kill, display and waypoint events; most pass the object
 * concerned, while helpClosedHandler and waypointReachedHandler take no arguments.
 */
using UnityEngine;

public delegate void AnimationSequenceCompleteDelegate(AnimationSequence sequence);
public delegate void competitorFinishedHandler(Competitor competitor);
public delegate void competitorKilledHandler(Competitor competitor);
public delegate void displayCompleteHandler(GameObject displayObject);
public delegate void helpClosedHandler();
public delegate void projectileFinishedHandler(Projectile projectile);
public delegate void waypointReachedHandler();
