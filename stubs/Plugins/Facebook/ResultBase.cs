// Stand-in for the Facebook SDK (Facebook.Unity): a failed result; Facebook is not available.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal class ResultBase : IResult
    {
        internal ResultBase(string error)
        {
            Error = error;
            ResultDictionary = new Dictionary<string, object>();
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult
        {
            get { return null; }
        }
    }
}
