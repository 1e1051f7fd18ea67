// Stand-in for the Facebook SDK (Facebook.Unity): the result of a Facebook call.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }
    }
}
