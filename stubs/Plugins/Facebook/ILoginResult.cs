// Stand-in for the Facebook SDK (Facebook.Unity): the result of a log-in.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
