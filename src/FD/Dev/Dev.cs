// The tools library's namespace, which some scripts import; nothing of it is used in this game.
namespace FD.Dev
{
}
