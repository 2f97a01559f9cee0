/*
 * Delegate signatures for level-load, location-visit, powerdown-countdown and rhythm-note events.
 */
using UnityEngine;

public delegate void LevelLoadEventHandler();

public delegate void LocationVisitEventHandler(Locations location);

public delegate void PowerdownCountdownEventHandler();

public delegate void RhythmEventHandler(Notes note);
