// Stand-in for InControl: two pairs of actions read as a stick: x is the positive action's value less the negative's,
// and so is y.
using UnityEngine;

namespace InControl
{
    public class PlayerTwoAxisAction
    {
        private readonly PlayerAction negativeX, positiveX, negativeY, positiveY;

        internal PlayerTwoAxisAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            negativeX = negativeXAction;
            positiveX = positiveXAction;
            negativeY = negativeYAction;
            positiveY = positiveYAction;
        }

        public Vector2 Value
        {
            get { return Vector; }
        }

        public Vector2 Vector
        {
            get { return new Vector2(positiveX.Value - negativeX.Value, positiveY.Value - negativeY.Value); }
        }
    }
}
