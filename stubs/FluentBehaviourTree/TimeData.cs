// Stand-in for FluentBehaviourTree: the time passed to each tick.
namespace FluentBehaviourTree
{
    public struct TimeData
    {
        public float deltaTime;

        public TimeData(float deltaTime)
        {
            this.deltaTime = deltaTime;
        }
    }
}
