/*
 * Holds the font family name that every icon source uses unless another is passed.
 */
namespace SelviRo.Core.Icons;

internal static class Constants
{
    public const string FONT_Custom = "FontAwesomeCustom";
}
