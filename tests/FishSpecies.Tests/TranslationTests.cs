/*
 * Checks the static TranslationManager dictionaries: every language must hold exactly the English
 * key set, and the name in currentLang picks which dictionary getUserSelectedLanguageDictionary
 * returns.
 */
using System.Linq;
using FishSpecies.Translations;
using Xunit;

namespace FishSpecies.Tests
{
    public class TranslationTests
    {
        [Fact]
        public void EveryLanguageHoldsTheEnglishKeys()
        {
            // Sorting both sides compares the key sets whatever order each dictionary enumerates
            // in.
            var keys = TranslationManager.English.Keys.OrderBy(k => k);
            Assert.Equal(keys, TranslationManager.Latvian.Keys.OrderBy(k => k));
            Assert.Equal(keys, TranslationManager.Spanish.Keys.OrderBy(k => k));
            Assert.Equal(keys, TranslationManager.Russian.Keys.OrderBy(k => k));
        }

        [Fact]
        public void AnUnknownLanguageGivesEnglish()
        {
            string chosen = TranslationManager.currentLang;
            try
            {
                // The lowercase name is not recognised, so matching is case sensitive and falls
                // back to English.
                TranslationManager.currentLang = "latvian";
                Assert.Same(TranslationManager.English, TranslationManager.getUserSelectedLanguageDictionary());
                TranslationManager.currentLang = "Latvian";
                Assert.Same(TranslationManager.Latvian, TranslationManager.getUserSelectedLanguageDictionary());
            }
            finally
            {
                // Restoring the shared static value keeps other tests from starting in the wrong
                // language.
                TranslationManager.currentLang = chosen;
            }
        }
    }
}
