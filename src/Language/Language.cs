/*
 * Manages translated strings kept as XML files: a default file in the application folder and
 * per-language files in its "languages" subfolder. LoadDefaultLanguage must run first, because it
 * sets the default path and the folder that SelectLanguage, SaveNew, GetLanguageList and
 * LoadLanguage read. SelectLanguage must succeed before LoadLanguage or SaveLanguage, which use
 * the selected path. LoadLanguage merges both files into a KEY/VALUE table and fills the
 * dictionary that GetWord reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Language
{
    public class Language
    {      
          /// <summary>
          /// Cleared and refilled only by LoadLanguage, so GetWord finds nothing until LoadLanguage
          /// has run.
          /// </summary>
          public Dictionary<string,string> dictionary = new Dictionary<string,string>();
        
        public string AppPath = String.Empty; 
        public string LanguagesFolder = String.Empty;
        public string DefaultLanguage = String.Empty;
        public string DefaultLanguagePath = String.Empty;
        public string SelectedLanguage = String.Empty;
        public string SelectedLanguagePath = String.Empty;

        public Language()
        {

        }
        /// <summary>
        /// From application path default language is loaded
        /// from language folder copy English.xml to application path with name language.xml 
        /// </summary>
        /// <param name="AppPath"></param>
        /// <returns></returns>
        public bool LoadDefaultLanguage(string AppPath)
        {
            // language.xml in the application folder is the default; if it is missing, English.xml
            // from the languages folder is copied there, overwriting allowed.
            string defaultLang = Path.Combine(AppPath, "language.xml");
            string languagesPath = Path.Combine(AppPath, "languages");
            string engLang = Path.Combine(languagesPath, "English.xml");
            
            // Both are reset first so that a failed call leaves them empty rather than keeping
            // values from an earlier call.
            DefaultLanguagePath = String.Empty;
            LanguagesFolder = String.Empty;
            
            if (File.Exists(defaultLang))
            {
                DefaultLanguagePath = defaultLang;
            }
            else if (File.Exists(engLang))
            {
                File.Copy(engLang, defaultLang, true);
                DefaultLanguagePath = defaultLang;
            }
            if (DefaultLanguagePath != String.Empty)
            {                
                LanguagesFolder = languagesPath;
                return true;
            }
            return false;
        }


        public bool SelectLanguage(string name)
        {
            // The name is a file name without extension, e.g. "Slovenian" becomes
            // languages/Slovenian.xml, the same form GetLanguageList returns.
            string lang = Path.Combine(LanguagesFolder, name + ".xml");
            if (File.Exists(lang))
            {
                SelectedLanguage = name;
                SelectedLanguagePath = lang;
                return true;
            }
            return false;
        }


        public void SaveNew(string Kljuc, string Vrednost)
        {
            // Appends one row to the default file's first table, with column 0 as key and column 1
            // as value, then rewrites the whole file; an existing key is not checked, so a
            // duplicate can be added.
            DataSet def = new DataSet();

            def.ReadXml(DefaultLanguagePath);            
            
            DataRow row = def.Tables[0].NewRow();
            row[0] = Kljuc;
            row[1] = Vrednost;
            def.Tables[0].Rows.Add(row); 
            def.WriteXml(DefaultLanguagePath);            
            
        }

        /// <summary>
        /// Loads DefaultLanguage (ENGLISH) and SelectedLanguage (e.g. SLOVENIAN)
        /// and merge them to one to get all KEYs - VALUE is then from SelectedLanguage
        /// if there is no KEY in SelectedLanguage it automaticaly take it from Default one
        /// </summary>
        public DataTable LoadLanguage()
        {
            dictionary.Clear();

            DataSet def = new DataSet();
            DataSet sel = new DataSet();
            DataTable defDT = new DataTable();
            DataTable selDT = new DataTable();

            def.ReadXml(DefaultLanguagePath);
            sel.ReadXml(SelectedLanguagePath);
            
            def.Tables[0].TableName = "default";
            sel.Tables[0].TableName = "selected";

            defDT = def.Tables[0].Copy();
            selDT = sel.Tables[0].Copy();

            // The primary key lets Rows.Find look up each default key; setting it throws if the
            // selected file repeats a KEY.
            selDT.PrimaryKey = new DataColumn[]{selDT.Columns["KEY"]};

            DataTable DT = new DataTable();
            DT.Columns.Add("KEY", typeof(string));
            DT.Columns.Add("VALUE", typeof(string));

            // Output follows the default file's rows, so keys found only in the selected file are
            // dropped. Example: default A=Open, B=Close and selected A=Odpri, B empty give
            // A=Odpri, B=Close. A key repeated in the default file makes dictionary.Add throw.
            foreach (DataRow dr in defDT.Rows)
            {
                // Column lookup by name ignores case here, so "key" and "value" find the KEY and
                // VALUE columns.
                string key = dr["key"].ToString();
                DataRow selectedDR = selDT.Rows.Find(key);
                if (selectedDR == null)//if this key is not in selected language, we take it from default language						                 
                {
                    DT.Rows.Add(dr["key"], dr["value"]);
                    dictionary.Add(dr["key"].ToString(), dr["value"].ToString());
                }
                //if key exists
                else
                {
                    if (selectedDR["value"].ToString() != "")
                    {
                        DT.Rows.Add(dr["key"], selectedDR["value"]);
                        dictionary.Add(dr["key"].ToString(), selectedDR["value"].ToString());

                    }
                    else//if there is no value in key we take the one from default language
                    {
                        DT.Rows.Add(dr["key"], dr["value"]);
                        dictionary.Add(dr["key"].ToString(), dr["value"].ToString());
                    }
                }
            }

            return DT;
        }

        public void SaveLanguage(DataTable DT)
        {
            // Overwrites the selected language file; rows are named after the selected language
            // and the schema is written with them.
            DT.TableName = SelectedLanguage;
            DT.WriteXml(SelectedLanguagePath,true);
        }


        /// <summary>
        /// Gets all languages
        /// </summary>
        /// <returns></returns>
        public List<string> GetLanguageList()
        {
            List<string> langs = new List<string>();

            if (Directory.Exists(LanguagesFolder))
            {
                DirectoryInfo di = new DirectoryInfo(LanguagesFolder);
                FileInfo[] fi = di.GetFiles("*.xml");

                foreach (FileInfo file in fi)
                {
                    // Replace strips ".xml" wherever it occurs in the name, not only at the end.
                    langs.Add(file.Name.Replace(".xml",""));
                }
            }
        return langs;
        }
        
public string GetWord(string key)
{
            string result="";
            // For a missing key TryGetValue sets result to null, so unknown keys return null, not
            // an empty string.
            dictionary.TryGetValue(key, out result);
            return result;
}

    }
}
