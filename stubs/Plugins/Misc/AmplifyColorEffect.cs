// Stand-in for Amplify Color: the colour-grading camera effect; it keeps its lookup texture, nothing is drawn.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutTexture;
}
