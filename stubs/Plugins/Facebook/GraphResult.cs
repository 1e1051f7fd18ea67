// Stand-in for the Facebook SDK (Facebook.Unity): a failed Graph API result.
namespace Facebook.Unity
{
    internal class GraphResult : ResultBase, IGraphResult
    {
        internal GraphResult(string error) : base(error)
        {
        }
    }
}
