// Stand-in for InControl: the base of a set of player actions.
namespace InControl
{
    public abstract class PlayerActionSet
    {
        protected PlayerAction CreatePlayerAction(string name)
        {
            return new PlayerAction(name);
        }

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
        {
            return new PlayerTwoAxisAction();
        }

        public void Destroy()
        {
        }
    }
}
