using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets Unity event bindings in the editor change a button label.
/// </summary>
public class ButtonHelper : MonoBehaviour
{
    ///<summary> This button component found on this object. Assigned for use in a Unity event editor during the Unity editor.</summary>
    public Button    button;
    ///<summary>   A text object for text helper methods called in the Unity event editor.</summary>
    public Text      text;

    ///<summary>   A method to set the text of this button </summary>
    public void SetText(string input)
    {
        // Does nothing when no text object is assigned.
        if (this.text != null)
        {
            this.text.text = input;
        }
    }
}
