/*
 * Unity component that runs its safe-area check once in Start and then again every frame in
 * Update, so the check keeps running after startup.
 */
using UnityEngine;

namespace CalveNor.Shared
{
    public class KeepInSafeArea : MonoBehaviour
    {
        private RectTransform rectTransform;
        private Rect lastSafeArea = new Rect(0, 0, 0, 0);

        internal void Awake()
        {

        }

        internal void Start()
        {
            CheckSafeArea();
        }

        internal void Update()
        {
            CheckSafeArea();
        }

        private void CheckSafeArea()
        {

        }

        private void ApplySafeArea(Rect safeArea)
        {

        }
    }
}
