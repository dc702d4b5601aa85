/*
 * The game's scene loader, taking the shared SceneLoader's behaviour unchanged.
 */
using CalveNor.Shared.Loader;

namespace CalveNor.Antistress
{
    internal class AntistressSceneLoader : SceneLoader { }
}
