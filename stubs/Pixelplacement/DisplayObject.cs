// Stand-in for Pixelplacement (Surge): src/ only imports the namespace and calls none of its members.
namespace Pixelplacement
{
    public class DisplayObject : UnityEngine.MonoBehaviour
    {
    }
}
