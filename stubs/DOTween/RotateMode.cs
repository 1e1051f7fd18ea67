// Stand-in for DOTween (DG.Tweening): how a rotation tween turns.
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }
}
