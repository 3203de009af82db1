// Stand-in for Torderel.Framework (utility): replaces the tokens in a text by their values.
namespace Torderel.Framework.Utility
{
    public interface ITokenReplacer
    {
        string ReplaceTokens(string text);

        string ReplaceTokens(string text, System.Collections.Generic.IDictionary<string, string> additionalTokens);
    }
}
