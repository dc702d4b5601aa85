// Namespaces that files import from the author's other tools; nothing of them is used in this game.
namespace LorrariaAnimation
{
}

namespace Mirelix
{
}

// Namespaces of the author's other games that the screen protector imports; nothing of them is used.
namespace Book.UI
{
}

namespace GiocaAncora
{
}
