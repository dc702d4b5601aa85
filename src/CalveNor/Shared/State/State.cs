// The shared library's state namespace, which IapStore imports; nothing of it is used in this
// game.
namespace CalveNor.Shared.State
{
}
