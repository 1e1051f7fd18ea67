// Stand-in for DOTween (DG.Tweening): a tween of one value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f);

        internal abstract void MakeFrom();
    }
}
