// Stand-in for DOTween (DG.Tweening): how a tween loops.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }
}
