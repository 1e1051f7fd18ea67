using UnityEngine;
using System;
using UnityEngine.UI;

public class HUDPlayerScore : MonoBehaviour, IComparable
{
    public Guid playerId;
    public Text playerName;
    public Text score;
    public Slider slider;
    /// <summary>
    /// Sorts by the number that the score label shows.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is HUDPlayerScore)
        {
            var s = (HUDPlayerScore)obj;
            return int.Parse(score.text).CompareTo(int.Parse(s.score.text));
        }
        // Any object that is not a player score sorts after this one.
        return -1;
    }
}
