// Stand-in for SplineMesh's SplineExtrusion (with the shape of the game's version): keeps the profile; no mesh is generated, as nothing is drawn.
using UnityEngine;

namespace SplineMesh
{
    public class SplineExtrusion : MonoBehaviour
    {
        public Shape2D shape = new Shape2D();

        public void Rebuild() { }
    }
}
