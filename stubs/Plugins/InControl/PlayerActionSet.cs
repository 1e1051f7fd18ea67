// Stand-in for InControl: the base of a set of player actions; the input manager updates its actions until Destroy.
using System.Collections.Generic;

namespace InControl
{
    public abstract class PlayerActionSet
    {
        private readonly List<PlayerAction> actions = new List<PlayerAction>();

        protected PlayerActionSet()
        {
            InputManager.AttachPlayerActionSet(this);
        }

        protected PlayerAction CreatePlayerAction(string name)
        {
            PlayerAction action = new PlayerAction(name);
            actions.Add(action);
            return action;
        }

        /// <summary>
        /// Unlike InControl, the set neither keeps nor updates the stick; it reads its actions when
        /// read.
        /// </summary>
        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
        }

        public void Destroy()
        {
            InputManager.DetachPlayerActionSet(this);
        }

        internal void Update(List<InputDevice> devices)
        {
            foreach (PlayerAction action in actions)
            {
                action.Update(devices);
            }
        }
    }
}
