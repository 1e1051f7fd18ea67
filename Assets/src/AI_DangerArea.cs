using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;

public class AI_DangerArea : MonoBehaviour
{
    public float radius = 5f;
    [EnumFlags]
    public Team affectedTeams = Team.SUQUIS;

    public static List<AI_DangerArea> dangerAreas = new List<AI_DangerArea>();
    

    /// <summary>
    /// Get a safe position using the given ones as base
    /// </summary>
    /// <param name="team">
    /// Team that will check the position
    /// </param>
    /// <param name="currentPosition">
    /// Position to check
    /// </param>
    /// <param name="inDanger">
    /// True if a danger area was overlapping the currentPosition
    /// </param>
    /// <returns>
    /// A safe position, or the original position if none was found
    /// </returns>
    public static Vector3 GetSafePosition(Team team, Vector3 currentPosition, out bool inDanger)
    {
        // Up to 5 passes; each pass pushes the position out of the first danger area that still
        // overlaps it, then checks all areas again.
        inDanger = false;
        var reCheck = true;
        var defaultPosition = currentPosition;
        var attemps = 0;

        while (reCheck && attemps < 5)
        {
            reCheck = false;
            ++attemps;

            for (int i = 0; i < dangerAreas.Count; ++i)
            {
                // The area counts only if every flag in team is also set in affectedTeams.
                if ((dangerAreas[i].affectedTeams & team) == team)
                {
                    var pointInDanger = dangerAreas[i].transform.position;
                    var radius = dangerAreas[i].radius;

                    if (currentPosition.InRange(pointInDanger, radius))
                    {
                        inDanger = true;
                        reCheck = true;

                        var point = currentPosition - pointInDanger;
                        // Tilting the escape direction by 0 to 10 degrees keeps a unit from moving
                        // straight back and forth between overlapping areas.
                        var random = Quaternion.Euler(0, Random.value * 10, 0);
                        point = random * point;
                        // Moves a full radius from the current position, not to the edge. For
                        // example, 2 units from a centre with radius 5 ends up 7 units from it.
                        currentPosition += point.normalized * radius;
                        break;
                    }
                }
            }
        }

        // If we makde 5 attemps and still couldn't find a safe position, just keep the original position
        if (attemps >= 5)
        {
            // This also runs when the fifth pass found a safe position, because attemps is 5
            // either way, so that result is discarded and the original position comes back.
            inDanger = false;
            currentPosition = defaultPosition;
        }

        return currentPosition;
    }

    /// <summary>
    /// The static list holds only enabled areas, so disabling an area takes it out of the checks at
    /// once.
    /// </summary>
    private void OnEnable()
    {
        dangerAreas.Add(this);
    }

    private void OnDisable()
    {
        dangerAreas.Remove(this);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
