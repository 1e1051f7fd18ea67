// Stand-in for the A* Pathfinding Project (Pathfinding): requests paths for its object. A path is the
// straight line, handed to the callbacks at the end of the frame, before the next frame's updates, as the
// pathfinder hands a path it has found.
using System.Collections;
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        public StartEndModifier startEndModifier = new StartEndModifier();
        public int[] tagPenalties = new int[32];
        public OnPathDelegate pathCallback;
        public OnPathDelegate preProcessPath;
        public OnPathDelegate postProcessPath;

        public Path StartPath(Vector3 start, Vector3 end)
        {
            var p = ABPath.Construct(start, end);
            if (preProcessPath != null)
            {
                preProcessPath(p);
            }
            p.Calculate();
            StartCoroutine(ReturnPath(p));
            return p;
        }

        private IEnumerator ReturnPath(Path p)
        {
            yield return new WaitForEndOfFrame();
            if (postProcessPath != null)
            {
                postProcessPath(p);
            }
            if (pathCallback != null)
            {
                pathCallback(p);
            }
        }
    }
}
