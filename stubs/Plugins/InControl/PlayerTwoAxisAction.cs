// Stand-in for InControl: two pairs of actions read as a stick; no input reaches it, so it stays at zero.
using UnityEngine;

namespace InControl
{
    public class PlayerTwoAxisAction
    {
        public Vector2 Value
        {
            get { return Vector2.zero; }
        }

        public Vector2 Vector
        {
            get { return Vector2.zero; }
        }
    }
}
