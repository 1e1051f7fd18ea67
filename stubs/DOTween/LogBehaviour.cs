// Stand-in for DOTween (DG.Tweening): how much DOTween logs.
namespace DG.Tweening
{
    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }
}
