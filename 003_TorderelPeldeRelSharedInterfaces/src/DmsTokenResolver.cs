/*
 * Public entry point that repeatedly resolves '{{...}}' placeholders in text. On each pass
 * ResolveTokens picks a context for the current text and hands the text to that context's handler
 * from a lazily built map. It stops once the text lacks the begin or end marker, or a pass leaves
 * the text unchanged. Only the ConfigDb context, backed by DmsConfigDbTokenResolver, is
 * registered. Text whose markers belong to no known token maps to None and is returned as it is.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Torderel.PeldeRel.Shared.Interfaces {
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

    /// <summary>
    /// token resolver
    /// </summary>
    public static class DmsTokenResolver {
        /// <summary>
        /// character beginning a token section: '{{'
        /// </summary>
        internal const string TokenBeginCharacter = "{{";

        /// <summary>
        /// character ending a token section: '}}'
        /// </summary>
        internal const string TokenEndCharacter = "}}";

        /// <summary>
        /// Maps each context to the function that resolves text for it. It is built once on first
        /// use and read without locking afterwards.
        /// </summary>
        private static IDictionary<DmsTokenResolverContext, Func<string, string>> _tokenContextHandlers;

        /// <summary>
        /// resolves given tokenized text
        /// </summary>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns>resolved text (if tokenizedText contains any valid context, else given tokenized text</returns>
        public static string ResolveTokens(string tokenizedText) {
            string resolvedText = null;

            // Null or empty input returns null.
            if (string.IsNullOrEmpty(tokenizedText) == false) {
                using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.TokenResolverModule.ResolveTokens, tokenizedText)) {
                    try {
                        resolvedText = tokenizedText;

                        // One pass may resolve only part of the text, such as one component id, so
                        // the loop repeats. For example,
                        // '{{ComponentId.ProgPath(AAAAAAAA)}}\{{ComponentId.ProgPath(BBBBBBBB)}}'
                        // needs two passes. The equality check below ends the loop when remaining
                        // tokens cannot be changed.
                        while (ContainsTokens(resolvedText)) {
                            var nextText = ResolveTokensForContext(GetContext(resolvedText), resolvedText);

                            // stop if nothing more can be resolved
                            if (string.Equals(nextText, resolvedText, StringComparison.Ordinal)) {
                                break;
                            }

                            resolvedText = nextText;
                        }

                        scope.SetScopeReturnValue(resolvedText);
                    } catch (Exception e) {
                        DmsRecorder.RecordError(OpCodes.TokenResolverModule.ResolveTokens, e);
                        // Rethrows after recording, so handler exceptions such as a failed
                        // database lookup reach the caller unchanged.
                        throw;
                    }
                }
            }

            return resolvedText;
        }

        /// <summary>
        /// checks if given text contains any token
        /// </summary>
        /// <param name="tokenizedText">text to check</param>
        /// <returns>true if given text contains tokens; otherwise false</returns>
        public static bool ContainsTokens(string tokenizedText) {
            var contains = false;

            if (string.IsNullOrEmpty(tokenizedText) == false) {
                // Both markers only have to appear somewhere in the text, in any order; '}} {{'
                // also counts.
                contains = tokenizedText.Contains(TokenBeginCharacter) && tokenizedText.Contains(TokenEndCharacter);
            }

            return contains;
        }

        /// <summary>
        /// provides a map to context dependent token handlers
        /// </summary>
        private static IDictionary<DmsTokenResolverContext, Func<string, string>> TokenContextHandlers
        {
            get {
                if (_tokenContextHandlers == null) {
                    // Publishes a single dictionary even if the first calls race.
                    LazyInitializer.EnsureInitialized(ref _tokenContextHandlers,
                                                      () => new Dictionary<DmsTokenResolverContext, Func<string, string>>
                                                                {
                                                                        {
                                                                                DmsTokenResolverContext.ConfigDb,
                                                                                DmsConfigDbTokenResolver.ResolveTokenizedText
                                                                                } });
                }

                return _tokenContextHandlers;
            }
        }

        /// <summary>
        /// resolves any context within given tokenized text
        /// </summary>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns></returns>
        private static DmsTokenResolverContext GetContext(string tokenizedText) {
            var context = DmsTokenResolverContext.None;

            using (var scope = DmsRecorder.RecordScope(Reasons.LiveRecording,
                OpCodes.TokenResolverModule.GetContext, tokenizedText)) {
                if (string.IsNullOrEmpty(tokenizedText) == false) {
                    // check known tokens - context dependent
                    if (DmsConfigDbTokenResolver.ContainsConfigDbTokens(tokenizedText)) {
                        context = DmsTokenResolverContext.ConfigDb;
                    }
                }

                scope.SetScopeReturnValue(context);
            }

            return context;
        }

        /// <summary>
        /// resolves tokenized text for given context
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns>resolved text</returns>
        private static string ResolveTokensForContext(DmsTokenResolverContext context, string tokenizedText) {
            if (string.IsNullOrEmpty(tokenizedText)) {
                throw new ArgumentNullException("tokenizedText", "tokenizedText is <null> or empty");
            }

            string resolvedText;

            // None returns the input unchanged, which makes ResolveTokens stop at its next
            // comparison. A context other than None without an entry in the map would make the
            // indexer throw KeyNotFoundException.
            if (context == DmsTokenResolverContext.None) {
                resolvedText = tokenizedText;
            } else {
                // call given context dependent parameter
                resolvedText = TokenContextHandlers[context](tokenizedText);
            }

            DmsRecorder.Record(Reasons.LiveRecording, OpCodes.TokenResolverModule.ResolveTokensForContext, resolvedText);

            return resolvedText;
        }
    }
}
