// The shared library's constants namespace, which AntistressUser imports; nothing of it is used in
// this game.
namespace CalveNor.Shared.Constants
{
}
