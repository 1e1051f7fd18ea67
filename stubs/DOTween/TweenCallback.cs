// Stand-in for DOTween (DG.Tweening): a tween callback.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
