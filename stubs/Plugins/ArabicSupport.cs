// Stand-in for the ArabicSupport plug-in (right-to-left text), which game_starter names only by its namespace.
namespace ArabicSupport
{
}
