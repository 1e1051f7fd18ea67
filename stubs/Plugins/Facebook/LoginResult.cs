// Stand-in for the Facebook SDK (Facebook.Unity): a failed log-in; no token is issued.
namespace Facebook.Unity
{
    internal class LoginResult : ResultBase, ILoginResult
    {
        internal LoginResult(string error) : base(error)
        {
        }

        public AccessToken AccessToken
        {
            get { return null; }
        }
    }
}
