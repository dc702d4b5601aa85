/*
 * Exposes Unity's Screen.safeArea, in pixels, reading it again on every access.
 */
using UnityEngine;

namespace CalveNor.Shared.Utils
{
    public class ScreenUtil
    {
        public static Rect safeArea => Screen.safeArea;
    }
}
