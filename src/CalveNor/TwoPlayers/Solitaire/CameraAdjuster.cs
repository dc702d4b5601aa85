using UnityEngine;

namespace CalveNor.TwoPlayers.Solitaire
{
    /// <summary>
    /// Fits the camera to the screen, with tuned values for 1080 and 2048 widths and for two aspect
    /// cases.
    /// </summary>
    public class CameraAdjuster : MonoBehaviour
    {
        [SerializeField]
        private Camera myCamera;

        [SerializeField]
        private float horizontalUnits1080 = 0;

        [SerializeField]
        private float horizontalUnits2048 = 0;

        [SerializeField]
        private float yOffsetFor4d9 = 0;

        [SerializeField]
        private float yOffsetFor3 = 0;

        void Start()
        {
            // Runs once at Start, so later changes to resolution are not picked up.
            UpdateCamConfig();
        }

        /// <summary>
        /// Shows horizontalUnits across the screen (the 2048 value from that width up) and moves
        /// the camera to the y offset of a 4:9 or narrower, or a 3:4 or wider, screen.
        /// </summary>
        private void UpdateCamConfig()
        {
            float aspect = (float)Screen.width / Screen.height;
            float units = Screen.width >= 2048 ? horizontalUnits2048 : horizontalUnits1080;
            myCamera.orthographicSize = units / aspect / 2f;
            Vector3 position = myCamera.transform.position;
            if (aspect <= 4f / 9f) position.y = yOffsetFor4d9;
            else if (aspect >= 3f / 4f) position.y = yOffsetFor3;
            myCamera.transform.position = position;
        }
    }
}
