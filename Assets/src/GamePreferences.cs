/*
 * Serializable container of player settings; the field initializers supply defaults for a new
 * instance.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePreferences
{
    public bool joystickFollow;
    public bool soundEffects = true;
    public bool music = true;
    public int language = -1;
    public float renderQuality = 1f;
    public int targetFPS = 60;
}
