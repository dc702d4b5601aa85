// The shared library's presenters namespace, which RateAppBase imports; nothing of it is used in
// this game.
namespace CalveNor.Shared.Presenters
{
}
