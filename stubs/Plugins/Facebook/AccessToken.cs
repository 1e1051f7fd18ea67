// Stand-in for the Facebook SDK (Facebook.Unity): the token of a logged-in user; none is ever issued.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
