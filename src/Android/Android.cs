using System;
using UnityEngine;

namespace Android
{
    /// <summary>
    /// Questions to the device.
    /// </summary>
    public class Android
    {
        /// <summary>
        /// Hands the screen's size in pixels to callback.
        /// </summary>
        public void GetScreenSize(Action<Vector2> callback)
        {
            callback(new Vector2(Screen.width, Screen.height));
        }
    }
}
