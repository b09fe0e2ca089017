/*
 * The program's texts in the language of the user setting Language, read from the plain data
 * file Language.<language>.json beside the exe (section -> key -> text); English is the default.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace websocket_sharp_server.Texte
{
    public class appStrings
    {
        private const string defaultLanguage = "English";
        private JObject texts;

        public appStrings()
        {
            var file = fileOf(global::websocket_sharp_server.Properties.Settings.Default.Language);
            if (!File.Exists(file))
                file = fileOf(defaultLanguage);
            texts = JObject.Parse(File.ReadAllText(file));
        }

        public static string fileOf(string language)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language." + language + ".json");
        }

        /// <summary>
        /// The languages that have a file beside the exe.
        /// </summary>
        public static string[] languages()
        {
            return Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Language.*.json")
                .Select(file => Path.GetFileName(file).Split('.')[1]).OrderBy(language => language).ToArray();
        }

        public string giveString(string section, string key)
        {
            return giveString(section, key, true);
        }

        /// <summary>
        /// The text of key in section; a missing text gives the key itself, reported when
        /// reportMissing is set.
        /// </summary>
        public string giveString(string section, string key, bool reportMissing)
        {
            var text = (string)texts[section]?[key];
            if (text != null)
                return text;
            if (reportMissing)
                Console.WriteLine("no text for " + section + "/" + key);
            return key;
        }
    }

    /// <summary>
    /// Asks for the language of the texts and stores it in the user setting Language.
    /// </summary>
    public class DialogSelectLanguage : Form
    {
        internal ComboBox cbLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 20, Top = 20, Width = 200 };
        internal Button bOk = new Button { Text = "OK", Left = 230, Top = 19, DialogResult = DialogResult.OK };

        public DialogSelectLanguage()
        {
            Text = "Language";
            ClientSize = new System.Drawing.Size(330, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = bOk;
            cbLanguage.Items.AddRange(appStrings.languages());
            cbLanguage.SelectedItem = global::websocket_sharp_server.Properties.Settings.Default.Language;
            if (cbLanguage.SelectedIndex < 0 && cbLanguage.Items.Count > 0)
                cbLanguage.SelectedIndex = 0;
            Controls.Add(cbLanguage);
            Controls.Add(bOk);
            bOk.Click += delegate
            {
                global::websocket_sharp_server.Properties.Settings.Default.Language = (string)cbLanguage.SelectedItem;
                global::websocket_sharp_server.Properties.Settings.Default.Save();
            };
        }
    }
}
