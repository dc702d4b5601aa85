// Stand-in for Kino's MotionBlur image effect: a component the game turns on and off; nothing is drawn.
using UnityEngine;

namespace Kino
{
    public class MotionBlur : MonoBehaviour
    {
    }
}
