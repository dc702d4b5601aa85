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

        private void UpdateCamConfig()
        {
        }
    }
}
