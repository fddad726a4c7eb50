/*
 * Minus and digits start editing; validateChars also allows comma, period and space.
 */
namespace ProcessPac.UI
{
    internal class ValidChars
    {
        public static string activateChars = "-0123456789";
        public static string validateChars = "-0123456789,. ";
    }

}
