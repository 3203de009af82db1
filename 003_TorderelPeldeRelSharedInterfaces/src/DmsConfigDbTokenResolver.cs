/*
 * Replaces ConfigDB placeholders in text with paths looked up for a component id.
 * ResolveTokenizedText walks the known token prefixes and hands each prefix it finds to that
 * prefix's own resolver. The prog-path resolver takes the eight-character id after the prefix,
 * looks up its path through a locked, process-wide cache backed by DmsConfigDb, and swaps the
 * whole placeholder for that path. Config-path placeholders are recognised but left as they are.
 * One call handles at most one distinct id per prefix, so callers that loop until the text stops
 * changing, as DmsTokenResolver does, resolve the remaining ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Torderel.PeldeRel.Shared.Interfaces {
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

    /// <summary>
    /// used to resolve TokenizedText, using ConfigDB (Components)
    /// </summary>
    internal static class DmsConfigDbTokenResolver {
        /// <summary>
        /// Ids are taken as exactly this many characters after the character that follows the
        /// prefix. Nothing checks that a closing parenthesis follows.
        /// </summary>
        private const int ComponentIdLength = 8;

        /// <summary>
        /// prog path of (DMS-)component
        /// sample: {{ComponentId.ProgPath(xxxxxxxx)}}
        /// </summary>
        private static readonly string ComponentProgPath = string.Format(CultureInfo.CurrentCulture, "{0}ComponentId.ProgPath", DmsTokenResolver.TokenBeginCharacter);

        /// <summary>
        /// config path of (DMS-)component
        /// sample: {{ComponentId.ConfigPath(xxxxxxxx)}}
        /// </summary>
        private static readonly string ComponentConfigPath = string.Format(CultureInfo.CurrentCulture, "{0}ComponentId.ConfigPath", DmsTokenResolver.TokenBeginCharacter);

        /// <summary>
        /// Filled lazily by KnownConfigDbTokens. The array order is the order in which
        /// ResolveTokenizedText tries the prefixes: prog path first, then config path.
        /// </summary>
        private static string[] _knownCconfigDbTokens;
        /// <summary>
        /// Maps keys built by MakeTokenKey to the prog path returned by the database, null results
        /// included. It lives for the whole process and nothing here ever clears it.
        /// </summary>
        private static IDictionary<string, string> _resolvedTokenCache;

        /// <summary>
        /// part of a key to store resolved token
        /// </summary>
        private const string KeyPartProgPath = "ComponentProgPath";

        /// <summary>
        /// part of a key to store resolved token
        /// </summary>
        private const string KeyPartConfigPath = "ComponentConfigPath";

        /// <summary>
        /// checks if tokenized text contains any valid token
        /// </summary>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns>true if tokenized text contains any valid token otherwise false</returns>
        internal static bool ContainsConfigDbTokens(string tokenizedText) {
            var contains = false;

            if (string.IsNullOrEmpty(tokenizedText) == false) {
                // This is an ordinal, case-sensitive substring test for a prefix only.
                // '{{ComponentId.ProgPath' counts even with no id or closing braces after it.
                contains = KnownConfigDbTokens.Any(tokenizedText.Contains);
            }

            return contains;
        }

        /// <summary>
        /// resolves known tokens found in tokenized text
        /// </summary>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns>resolved tokenized text</returns>
        internal static string ResolveTokenizedText(string tokenizedText) {
            string resolvedText = null;

            // Null or empty input skips resolution, so the method returns null rather than the
            // input.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbTokenResolverModule.ResolveTokenizedText, tokenizedText)) {
                if (string.IsNullOrEmpty(tokenizedText) == false) {
                    resolvedText = tokenizedText;

                    foreach (var token in KnownConfigDbTokens) {
                        resolvedText = ResolveConfigDbToken(token, resolvedText);

                        // Stops early once no known prefix remains. For example, after the only
                        // prog-path placeholder is replaced, the config-path pass is skipped.
                        if (ContainsConfigDbTokens(resolvedText) == false) {
                            break;
                        }
                    }
                }

                scope.SetScopeReturnValue(resolvedText);
            }

            return resolvedText;
        }

        /// <summary>
        /// returns all known tokens
        /// </summary>
        private static IEnumerable<string> KnownConfigDbTokens {
            get {
                // Static field initialisers run before any static member is used, so both prefixes
                // are already built when the array is first created here.
                return _knownCconfigDbTokens
                       ?? (_knownCconfigDbTokens = new[] {
                                                             ComponentProgPath, ComponentConfigPath
                                                         });
            }
        }

        /// <summary>
        /// a token cache
        /// </summary>
        private static IDictionary<string, string> ResolvedTokenCache {
            get {
                // LazyInitializer publishes a single dictionary even when first accesses race.
                // This instance is also the lock object in GetComponentProgPath, so it must never
                // be replaced.
                return _resolvedTokenCache ?? (_resolvedTokenCache = LazyInitializer.EnsureInitialized(
                    ref _resolvedTokenCache, () => new Dictionary<string, string>()));
            }
        }

        /// <summary>
        /// resolves given token, found in tokenized text
        /// </summary>
        /// <param name="token">token to resolve</param>
        /// <param name="tokenizedText">tokenized text</param>
        /// <returns>the resolved text</returns>
        private static string ResolveConfigDbToken(string token, string tokenizedText) {
            if(string.IsNullOrEmpty(token)) {
                throw new ArgumentNullException("token", "token is <null> or empty!");
            }

            if(string.IsNullOrEmpty(tokenizedText)) {
                throw new ArgumentNullException("tokenizedText", "tokenizedText is <null> or empty!");
            }

            string resolvedText=null;

            using (var scope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.ConfigDbTokenResolverModule.ResolveConfigDbToken, tokenizedText)) {
                // Only prefixes from KnownConfigDbTokens are passed in, so a prefix found in the
                // text always matches one of the two branches below.
                if (tokenizedText.Contains(token)) {
                    // check 'special' tokens first
                    if(token.Equals(ComponentProgPath)) {
                        resolvedText = ResolveComponentProgPath(tokenizedText);
                    } else if(token.Equals(ComponentConfigPath)) {
                        resolvedText = ResolveComponentConfigPath(tokenizedText);
                    }
                } else {
                    // token NOT found, no changes are necessary
                    scope.RecordInformation("token {0} NOT contained in text!", token, tokenizedText);
                    // The input is returned unchanged so the caller can pass the same text on to
                    // the remaining prefixes.
                    resolvedText = tokenizedText;
                }
            }

            return resolvedText;
        }

        /// <summary>
        /// resolves any found token {{ComponentProgPath(xxxxxxxx)}
        /// with prog path for component id xxxxxxxx
        /// </summary>
        /// <param name="tokenizedText">tokenized text ip</param>
        /// <returns>resolved text</returns>
        private static string ResolveComponentProgPath(string tokenizedText) {
            if (string.IsNullOrEmpty(tokenizedText)) {
                throw new ArgumentNullException("tokenizedText", "tokenizedText is <null> or empty!");
            }

            string resolvedText = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.LiveRecording, OpCodes.ConfigDbTokenResolverModule.ResolveComponentProgPath, tokenizedText)) {
                // Only the first occurrence of the prefix is examined. A later placeholder with a
                // different id is left for a further call.
                var componentId = ExtractComponentIdFromToken(tokenizedText, ComponentProgPath);

                if (string.IsNullOrEmpty(componentId) == false) {
                    scope.RecordInformation(componentId);

                    // Any exception from the lookup is not caught here and propagates up through
                    // ResolveTokenizedText to the caller.
                    var progPath = GetComponentProgPath(componentId);

                    if (string.IsNullOrEmpty(progPath) == false) {
                        // For '{{ComponentId.ProgPath(ABCDEFGH)}}\bin' the id is ABCDEFGH. Every
                        // copy of '{{ComponentId.ProgPath(ABCDEFGH)}}' is replaced by the path,
                        // which leaves '<path>\bin'.
                        resolvedText = ReplaceTokenWithText(tokenizedText, MakeFullComponentIdToken(ComponentProgPath, componentId), progPath);
                    } else {
                        scope.RecordInformation("NO prog-path for component {0}", componentId);
                        // With no path stored, the placeholder stays in the text. A looping caller
                        // then sees no change and stops.
                        resolvedText = tokenizedText;
                    }
                } else {
                    resolvedText = tokenizedText;
                }

                scope.SetScopeReturnValue(resolvedText);
            }

            return resolvedText;
        }

        /// <summary>
        /// handles any found token {{ComponentConfigPath(xxxxxxxx)}
        /// by returning the tokenized text unchanged
        /// </summary>
        /// <param name="tokenizedText">tokenized text ip</param>
        /// <returns>resolved text</returns>
        private static string ResolveComponentConfigPath(string tokenizedText) {
            // Config-path placeholders are detected but not replaced, so text that holds one keeps
            // the token after resolution.
            return tokenizedText;
        }

        /// <summary>
        /// extracs component id from giben token in given tokenized text
        /// </summary>
        /// <param name="tokenizedText">tokenized text to search for token</param>
        /// <param name="token">token to find in tokenized text</param>
        /// <returns></returns>
        private static string ExtractComponentIdFromToken(string tokenizedText, string token) {
            if (string.IsNullOrEmpty(tokenizedText)) {
                throw new ArgumentNullException("tokenizedText", "tokenizedText is <null> or empty!");
            }

            if (string.IsNullOrEmpty(token)) {
                throw new ArgumentNullException("token", "token is <null> or empty!");
            }

            string id = null;

            // The search is ordinal, so the prefix must match case exactly.
            var pos = tokenizedText.IndexOf(token, StringComparison.Ordinal);

            if (pos > -1) {
                // The prefix '{{ComponentId.ProgPath' has 22 characters. For text starting with
                // it, the id starts at index 23, skipping the '(' assumed at index 22, and spans 8
                // characters. If fewer than 8 characters remain, Substring throws
                // ArgumentOutOfRangeException.
                id = tokenizedText.Substring(pos + token.Length + "(".Length, ComponentIdLength);
            }

            return id;
        }

        /// <summary>
        /// returns prog path for given component id
        /// </summary>
        /// <param name="componentId">component id</param>
        /// <returns>prog path</returns>
        private static string GetComponentProgPath(string componentId) {
            if (string.IsNullOrEmpty(componentId)) {
                throw new ArgumentNullException("componentId", "componentId is <null> or empty!");
            }

            string progPath = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, OpCodes.ConfigDbTokenResolverModule.GetComponentProgPath, componentId)) {
                try {
                    // The lookup and the insert run under one lock, so two threads asking for the
                    // same id cannot both add the key, which would make Dictionary.Add throw. The
                    // database call also runs inside the lock, so all lookups are serialised.
                    lock (ResolvedTokenCache) {
                        var key = MakeTokenKey(KeyPartProgPath, componentId);

                        if (ResolvedTokenCache.ContainsKey(key)) {
                            progPath = ResolvedTokenCache[key];
                        } else {
                            progPath = DmsConfigDb.GetComponentProgPath(componentId);
                            // A null or empty path is cached too, so an id without a prog path is
                            // queried only once per process.
                            ResolvedTokenCache.Add(key, progPath);
                        }
                    }
                } catch (Exception e) {
                    DmsRecorder.RecordError(OpCodes.ConfigDbTokenResolverModule.GetComponentProgPath, e);
                    // Rethrows after recording, so callers see the original exception with its
                    // stack trace.
                    throw;
                }
            }

            return progPath;
        }

        /// <summary>
        /// Rebuilds the complete placeholder: '{{ComponentId.ProgPath' and ABCDEFGH give
        /// '{{ComponentId.ProgPath(ABCDEFGH)}}'. Returns null if either part is empty.
        /// </summary>
        private static string MakeFullComponentIdToken(string token, string componentId) {
            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(componentId)) {
                return null;
            }


            return string.Format(CultureInfo.CurrentCulture, "{0}({1}){2}", token, componentId, DmsTokenResolver.TokenEndCharacter);
        }

        private static string ReplaceTokenWithText(string tokenizedText, string token, string text) {
            string resolvedText = null;

            if (string.IsNullOrEmpty(tokenizedText)) {
                throw new ArgumentNullException("tokenizedText", "tokenizedText is <null> or empty");
            }

            if (string.IsNullOrEmpty(token)) {
                throw new ArgumentNullException("token", "token is <null> or empty");
            }

            // Returns null, not the input, when the exact placeholder is absent, for example when
            // the id is not followed by ')}}'.
            if (tokenizedText.Contains(token)) {
                // string.Replace is ordinal and replaces every occurrence, so repeated
                // placeholders for the same id are resolved in one step.
                resolvedText = tokenizedText.Replace(token, text);
            }

            return resolvedText;
        }

        private static string MakeTokenKey(string keyPart, string componentId) {
            if (string.IsNullOrEmpty(keyPart)) {
                throw new ArgumentNullException("keyPart", "keyPart is <null> or 'empty'!");
            }

            if (string.IsNullOrEmpty(componentId)) {
                throw new ArgumentNullException("componentId", "componentId is <null> or 'empty'!");
            }

            // ComponentProgPath and ABCDEFGH give 'ComponentProgPath_ABCDEFGH'. The key part keeps
            // prog-path and config-path entries for the same id apart in the shared cache.
            return string.Format(CultureInfo.CurrentCulture, "{0}_{1}", keyPart, componentId);
        }
    }
}
