/*
 * Holds a unit's name plate and revive marker; OnHealthValueChanged shows the marker only for a
 * dead non-NPC and touches it only when that state changes.
 */
using UnityEngine;

public class Healthbar : CachedMonoBehaviour
{       
    public TextMesh namePlate;
    public Color deadColor;

    public GameObject reviveMarker;
    public bool isDead;
    public bool npc;

    private bool showingRevive = true;

    public void OnHealthValueChanged()
    {
        var show = isDead && !npc;
        if (showingRevive != show && reviveMarker)
        {
            showingRevive = show;
            reviveMarker.gameObject.SetActive(showingRevive);
        }
    }
}
