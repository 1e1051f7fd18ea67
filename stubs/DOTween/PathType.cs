// Stand-in for DOTween (DG.Tweening): the kind of path of DOPath.
namespace DG.Tweening
{
    public enum PathType
    {
        Linear,
        CatmullRom
    }
}
