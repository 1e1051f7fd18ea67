// Stand-in for InControl: a named action bound to controls; no input reaches it, so it is never pressed.
namespace InControl
{
    public class PlayerAction
    {
        internal PlayerAction(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool IsPressed
        {
            get { return false; }
        }

        public bool WasPressed
        {
            get { return false; }
        }

        public bool WasReleased
        {
            get { return false; }
        }

        public void AddDefaultBinding(InputControlType control)
        {
        }
    }
}
