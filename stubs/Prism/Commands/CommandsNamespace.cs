// Stand-in for Prism's Prism.Commands namespace: the app names it in usings but uses none of its commands,
// so it holds only this type, which gives the namespace to those usings.
namespace Prism.Commands
{
    internal static class CommandsNamespace
    {
    }
}
