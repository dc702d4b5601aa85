using UnityEngine;

namespace Tuvi.Utility
{
    public static class Math
    {
        /// <summary>
        /// The angle in degrees between the plane and the camera's ray through a point of the screen:
        /// positive when the ray goes toward the side the plane's normal faces, 0 along the plane.
        /// </summary>
        public static float RotationAngleWithPlane(Plane piano, Vector3 posizioneSchermo)
        {
            Ray raggio = Camera.main.ScreenPointToRay(posizioneSchermo);
            return 90f - Vector3.Angle(raggio.direction, piano.normal);
        }
    }
}
