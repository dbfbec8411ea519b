/*
 * Loads the default language from the executable's folder, lists the languages, selects the one
 * named by the first argument and prints each later argument's translation, returning 1 if loading
 * or selecting fails.
 */
using System;

// With no arguments, prints usage and still exits with code 0.
if (args.Length == 0)
{
    Console.WriteLine("usage: LanguageExample <language> [<key> ...]");
    return 0;
}

Language.Language language = new Language.Language();
if (!language.LoadDefaultLanguage(AppContext.BaseDirectory))
{
    Console.WriteLine("No language.xml nor languages/English.xml in " + AppContext.BaseDirectory);
    return 1;
}
Console.WriteLine("Languages: " + String.Join(", ", language.GetLanguageList()));
if (!language.SelectLanguage(args[0]))
{
    Console.WriteLine("No such language: " + args[0]);
    return 1;
}
language.LoadLanguage();
for (int i = 1; i < args.Length; i++)
{
    Console.WriteLine(args[i] + " = " + language.GetWord(args[i]));
}
return 0;
