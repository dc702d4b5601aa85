// The shared library's analytics namespace, which IapStore imports; nothing of it is used in this
// game.
namespace CalveNor.Shared.Analytics
{
}
