using CalveNor.Shared.Views;
using UnityEngine;

namespace CalveNor.Shared.Loader
{
    /// <summary>
    /// Sits in the menu's UI scene; the scene loader points the menu's canvases at the one camera
    /// it keeps.
    /// </summary>
    internal class MainMenuLoader : SingletonBaseView<MainMenuLoader>
    {
        internal string UIScene => gameObject.scene.name;

        internal void OverrideUICamera(Camera camera)
        {
            foreach (var canvas in GetComponentsInChildren<Canvas>(true))
                canvas.worldCamera = camera;
        }
    }
}
