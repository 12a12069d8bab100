/*
 * STAND-IN for the code that turns ExportOSTtoPSTData's hidden string keys back into text. Those
 * strings stay hidden: nothing here decodes them and no plain text stands in for them. Every key
 * gives the empty string, so the screen's Export only closes it (see the README).
 */
namespace EMLtoNSFConverter
{
    internal static class AesUtil
    {
        public static string ai(string key)
        {
            return string.Empty;
        }
    }
}
