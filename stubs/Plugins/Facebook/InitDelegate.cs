// Stand-in for the Facebook SDK (Facebook.Unity): called when initialization completes.
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
