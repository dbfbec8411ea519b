/*
 * Tests Language against a new temporary folder for each test: the constructor writes English and
 * Slovenian files under languages, and Dispose deletes the folder. Open loads the default and
 * selects a language, and the tests then cover the default copy, listing, selection, word
 * fallback, saving an edited table and adding a key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

namespace Language.Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// A random name gives each test instance its own folder, so files written by one test are
        /// not seen by another.
        /// </summary>
        private readonly string appPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public LanguageTests()
        {
            Directory.CreateDirectory(Path.Combine(appPath, "languages"));
            Write("English", "<Row><KEY>File</KEY><VALUE>File</VALUE></Row><Row><KEY>Edit</KEY><VALUE>Edit</VALUE></Row><Row><KEY>Exit</KEY><VALUE>Exit</VALUE></Row>");
            // Slovenian has no Exit row and an empty Edit value, and the fallback test relies on
            // both.
            Write("Slovenian", "<Row><KEY>File</KEY><VALUE>Datoteka</VALUE></Row><Row><KEY>Edit</KEY><VALUE></VALUE></Row>");
        }

        public void Dispose()
        {
            Directory.Delete(appPath, true);
        }

        private void Write(string name, string rows)
        {
            File.WriteAllText(Path.Combine(appPath, "languages", name + ".xml"), "<Language>" + rows + "</Language>");
        }

        private Language Open(string name)
        {
            Language language = new Language();
            Assert.True(language.LoadDefaultLanguage(appPath));
            Assert.True(language.SelectLanguage(name));
            return language;
        }

        [Fact]
        public void LoadDefaultLanguage_CopiesEnglishOnceAndFailsWithNeither()
        {
            string defaultPath = Path.Combine(appPath, "language.xml");
            Assert.True(new Language().LoadDefaultLanguage(appPath));
            Assert.Equal(File.ReadAllText(Path.Combine(appPath, "languages", "English.xml")), File.ReadAllText(defaultPath));

            // Overwriting language.xml and loading again shows that an existing file is kept and
            // not copied from English again.
            File.WriteAllText(defaultPath, "<Language />");
            Assert.True(new Language().LoadDefaultLanguage(appPath));
            Assert.Equal("<Language />", File.ReadAllText(defaultPath));

            // The languages folder has no language.xml and no languages subfolder, so loading
            // fails.
            Assert.False(new Language().LoadDefaultLanguage(Path.Combine(appPath, "languages")));
        }

        [Fact]
        public void GetLanguageList_NamesTheLanguageFiles()
        {
            Language language = new Language();
            language.LoadDefaultLanguage(appPath);
            List<string> names = language.GetLanguageList();
            // The list is sorted because the test relies on no particular order from
            // GetLanguageList.
            names.Sort();
            Assert.Equal(new[] { "English", "Slovenian" }, names);
        }

        [Fact]
        public void SelectLanguage_FalseForALanguageWithNoFile()
        {
            Language language = Open("Slovenian");
            Assert.False(language.SelectLanguage("Klingon"));
        }

        [Fact]
        public void GetWord_FallsBackToDefaultForMissingOrEmptyValue()
        {
            Language language = Open("Slovenian");
            language.LoadLanguage();
            Assert.Equal("Datoteka", language.GetWord("File"));
            // Edit is empty in Slovenian and Exit is missing there, so both return the English
            // text.
            Assert.Equal("Edit", language.GetWord("Edit"));
            Assert.Equal("Exit", language.GetWord("Exit"));
        }

        [Fact]
        public void SaveLanguage_EditedTableComesBack()
        {
            Language language = Open("Slovenian");
            DataTable table = language.LoadLanguage();
            table.Rows[0]["VALUE"] = "Mapa";
            language.SaveLanguage(table);

            // A new instance reads from disk, so this check sees the saved file and not the edited
            // table in memory.
            language = Open("Slovenian");
            language.LoadLanguage();
            Assert.Equal("Mapa", language.GetWord("File"));
        }

        [Fact]
        public void SaveNew_AddsKeyToDefault()
        {
            Language language = Open("Slovenian");
            // Help is in neither file, so getting Contents back shows that SaveNew stored the key
            // where the Slovenian lookup finds it.
            language.SaveNew("Help", "Contents");
            language.LoadLanguage();
            Assert.Equal("Contents", language.GetWord("Help"));
        }
    }
}
