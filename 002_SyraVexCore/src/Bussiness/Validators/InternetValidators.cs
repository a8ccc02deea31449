/*
 * Extracts a video id, which is the run of word characters and hyphens after "v=", "youtu.be/" or
 * "/embed/". For example, "watch?v=ab_1-2&t=9" yields "ab_1-2". Null input or no match yields an
 * empty string.
 */
using System.Text.RegularExpressions;

namespace SyraVex.Core.Bussiness.Validators
{
    public static class InternetValidators
    {
        static readonly Regex videoIdExpression = new Regex(@"(?:[?&]v=|youtu\.be/|/embed/)([\w-]+)");

        public static string ExtractVideoIdFromUri(string uri)
        {
            var match = videoIdExpression.Match(uri ?? string.Empty);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }
    }
}
