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
    /// Sorts by the score label text, so the comparison is ordinal by text rather than numeric.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is HUDPlayerScore)
        {
            var s = (HUDPlayerScore)obj;
            return string.Compare(score.text, s.score.text);
        }
        // Any object that is not a player score sorts after this one.
        return -1;
    }
}
