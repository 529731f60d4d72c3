// Stand-in for the Breezer framework (not served): identifier to CSS-name conversion.
using System.Text;

namespace Breezer.Utilities;

public static class StringConventionExtensions
{
    /// <summary>
    /// PascalCase to lower-case kebab form for CSS attribute values: "DisplayOrder" -> "display-order",
    /// "HTMLValue" -> "html-value"; spaces and underscores become hyphens. Null stays null.
    /// </summary>
    public static string cssformat(this string value)
    {
        if (value is null)
        {
            return null;
        }

        var result = new StringBuilder(value.Length + 8);
        for (var i = 0; i < value.Length; i++)
        {
            var c = value[i];
            var boundary = char.IsWhiteSpace(c) || c is '_' or '-'
                || (char.IsUpper(c) && i > 0 && (char.IsLower(value[i - 1]) || char.IsDigit(value[i - 1])
                    || (char.IsUpper(value[i - 1]) && i + 1 < value.Length && char.IsLower(value[i + 1]))));
            if (boundary && result.Length > 0 && result[^1] != '-')
            {
                result.Append('-');
            }

            if (!char.IsWhiteSpace(c) && c is not '_' and not '-')
            {
                result.Append(char.ToLowerInvariant(c));
            }
        }

        return result.ToString().TrimEnd('-');
    }
}
