// Stand-in for Torderel.Framework (utility): replaces each {Name} token in a text by the given additional
// token, else by the environment variable of that name; a token without a value becomes empty.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Torderel.Framework.Utility
{
    public class TokenReplacer : ITokenReplacer
    {
        public string ReplaceTokens(string text)
        {
            return ReplaceTokens(text, null);
        }

        public string ReplaceTokens(string text, IDictionary<string, string> additionalTokens)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Regex.Replace(text, @"\{([^{}]+)\}", match =>
            {
                string value;
                if (additionalTokens != null && additionalTokens.TryGetValue(match.Groups[1].Value, out value))
                    return value;
                return System.Environment.GetEnvironmentVariable(match.Groups[1].Value) ?? string.Empty;
            });
        }
    }
}
