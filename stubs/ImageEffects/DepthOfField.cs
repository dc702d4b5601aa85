// Stand-in for the depth-of-field image effect the game adds to its camera (global namespace): a component; nothing is drawn.
using UnityEngine;

public class DepthOfField : MonoBehaviour
{
}
