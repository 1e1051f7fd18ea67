// Stand-in for the Facebook SDK (Facebook.Unity): the callback of a Facebook call.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
