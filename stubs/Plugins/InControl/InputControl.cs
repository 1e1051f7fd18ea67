// Stand-in for InControl: one control of a device; no input reaches it.
namespace InControl
{
    public class InputControl
    {
        public bool Enabled { get; set; } = true;
    }
}
