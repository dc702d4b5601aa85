// Namespaces that files import from the author's other tools; nothing of them is used in this game.
namespace LorrariaAnimation
{
}

namespace Mirelix
{
}
