/*
 * Gathers the program's file, speech and resource helpers in one static class. Each public method
 * that touches a file writes a start marker and an end marker to the trace log, so after a crash
 * the log's last line shows the last step reached. The vocabulary files are tab-separated text
 * kept in the executable's folder or in a folder named in the registry. The settings and the data
 * settings are XML in a per-user folder, with one data settings file for each vocabulary file.
 * Loading a vocabulary runs loadRows, then LoadDataSettingsFromXMLFile, then checkColumnOrders,
 * because each step uses what the step before set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Speech.Synthesis;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace EasyLearn
{
    /// <summary>
    /// The trace log, speech, resource strings and the files the program reads and writes: the
    /// vocabulary files, the settings and the per-file data settings.
    /// </summary>
    public static class Util
    {
        private static object logLock = new object();
        private static SpeechSynthesizer synthesizer;

        /// <summary>
        /// The per-user folder of the settings, the data settings and the trace log.
        /// </summary>
        private static string dataFolder()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EasyLearn");
            // Creating a folder that already exists does nothing, so every caller can rely on the
            // folder being there.
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static string logFileName()
        {
            return Path.Combine(dataFolder(), "EasyLearn.log");
        }

        /// <summary>
        /// Appends a marker to the trace log, so the last line shows the last step reached.
        /// </summary>
        public static void log(string marker)
        {
            // The lock keeps calls from several threads from writing the file at the same time;
            // the file is opened and closed on each call.
            lock (logLock)
            {
                File.AppendAllText(logFileName(), marker + Environment.NewLine);
            }
        }

        public static void clearLog()
        {
            lock (logLock)
            {
                File.WriteAllText(logFileName(), "");
            }
        }

        public static string getResStr(string name)
        {
            // ResourceManager.GetString returns null for a name it does not hold.
            return res.ResourceManager.GetString(name);
        }

        public static void sayIt(string text)
        {
            if (synthesizer == null)
            {
                // Created on the first call and then reused; SpeakAsync queues the text and
                // returns without waiting for the speech.
                synthesizer = new SpeechSynthesizer();
            }
            synthesizer.SpeakAsync(text);
        }

        /// <summary>
        /// Says the text letter by letter.
        /// </summary>
        public static void spell(string text)
        {
            // "abc" becomes "a b c", so each letter is spoken on its own.
            sayIt(String.Join(" ", text.ToCharArray()));
        }

        /// <summary>
        /// The executable's folder, or the Directory value of HKLM\Software\EasyLearnPC.
        /// </summary>
        private static string vocabularyFolder()
        {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            RegistryKey appKey = Registry.LocalMachine.OpenSubKey("Software\\EasyLearnPC", false);
            // The registry value, when present, overrides the executable's folder; the key is
            // opened read-only.
            if (appKey != null && appKey.GetValue("Directory") != null)
                dir = (string)appKey.GetValue("Directory");
            return dir;
        }

        /// <summary>
        /// Reads the vocabulary file Settings.FileName: its name, description, column names, then
        /// one row a line (id, lesson, one text per column). Short rows get empty texts.
        /// </summary>
        public static void loadRows(DataSet dataSet, Settings settings)
        {
            log("U.LR/1");
            // The file needs at least its three header lines; lines[0] to lines[2] are read
            // without a check.
            string[] lines = File.ReadAllLines(Path.Combine(vocabularyFolder(), settings.FileName), Encoding.UTF8);
            dataSet.init();
            dataSet.Name = lines[0];
            dataSet.Description = lines[1];
            dataSet.ColumnNames = lines[2].Split('\t');
            dataSet.NumColumns = dataSet.ColumnNames.Length;
            for (int i = 3; i < lines.Length; i++)
            {
                // Blank lines are skipped, so they add no empty rows.
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] fields = lines[i].Split('\t');
                string[] data = new string[dataSet.NumColumns];
                for (int c = 0; c < data.Length; c++)
                {
                    // Fields 0 and 1 hold the id and the lesson, so data column c is field c + 2.
                    // With three columns, "7\tL1\thouse" gives the data {"house", "", ""}. Fields
                    // beyond the last column are ignored.
                    data[c] = c + 2 < fields.Length ? fields[c + 2] : "";
                }
                // A line with a single field gets an empty lesson.
                Translation translation = new Translation(fields[0], fields.Length > 1 ? fields[1] : "", data);
                dataSet.Rows.Add(translation);
                // AllLessons is used as a set: a lesson seen again only overwrites its own entry.
                dataSet.AllLessons[translation.Lesson] = translation.Lesson;
            }
            dataSet.FileLoaded = settings.FileName;
            dataSet.LastTranslation = null;
            dataSet.LastTranslationTyped = null;
            log("U.LR/2");
        }

        /// <summary>
        /// Writes the data set to the vocabulary file Settings.FileName in the format loadRows
        /// reads.
        /// </summary>
        public static void saveRows(DataSet dataSet, Settings settings)
        {
            log("U.SR/1");
            StringBuilder text = new StringBuilder();
            text.Append(dataSet.Name).Append('\n');
            text.Append(dataSet.Description).Append('\n');
            text.Append(String.Join("\t", dataSet.ColumnNames)).Append('\n');
            foreach (Translation translation in dataSet.Rows)
            {
                text.Append(translation.Id).Append('\t').Append(translation.Lesson).Append('\t');
                text.Append(String.Join("\t", translation.Data)).Append('\n');
            }
            // Lines end in '\n', and the text is written as UTF-8 without a byte order mark.
            // loadRows pads the short rows again, so the file can be read back.
            File.WriteAllText(Path.Combine(vocabularyFolder(), settings.FileName), text.ToString(), new UTF8Encoding(false));
            log("U.SR/2");
        }

        private static string dataSettingsFileName(DataSet dataSet)
        {
            // Named after the loaded vocabulary file, so each vocabulary file keeps its own
            // lessons, column orders and learned rows.
            return Path.Combine(dataFolder(), dataSet.FileLoaded + ".xml");
        }

        /// <summary>
        /// Reads the data settings of the loaded file into the data set and settings.Lessons.
        /// Without a data settings file every lesson is selected, the columns keep their natural
        /// order and speak themselves, and the typed test asks column 0 for column 1 in writing.
        /// </summary>
        public static void LoadDataSettingsFromXMLFile(DataSet dataSet, Settings settings)
        {
            log("U.LDS/1");
            // The learned tables and the defaults are set first, so they are what remains when no
            // data settings file exists.
            dataSet.RowsH = new Dictionary<string, Translation>();
            dataSet.RowsTypedH = new Dictionary<string, Translation>();
            dataSet.RowsKickedH = new Dictionary<string, DateTime>();
            dataSet.RowsKickedTypedH = new Dictionary<string, DateTime>();
            dataSet.ColumnsOrder = new int[dataSet.NumColumns];
            dataSet.ColumnsSpeak = new int[dataSet.NumColumns];
            for (int c = 0; c < dataSet.NumColumns; c++)
            {
                dataSet.ColumnsOrder[c] = c;
                dataSet.ColumnsSpeak[c] = c;
            }
            dataSet.ColumnTyped1 = 0;
            dataSet.ColumnTyped2 = 1;
            dataSet.PromptTyped = DataSet.PROMPT_WRITTEN;
            // The default selection is every lesson of the file, taken from AllLessons in the
            // order of its keys.
            settings.Lessons = new List<String>(dataSet.AllLessons.Keys);
            string fileName = dataSettingsFileName(dataSet);
            if (!File.Exists(fileName))
                return;

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement root = doc.DocumentElement;
            // Every element read here must be present once the file exists. The column arrays may
            // have another length than this file's columns, which checkColumnOrders corrects
            // afterwards.
            dataSet.ColumnsOrder = readInts(root, "ColumnsOrder");
            dataSet.ColumnsSpeak = readInts(root, "ColumnsSpeak");
            dataSet.ColumnTyped1 = readInt(root, "ColumnTyped1");
            dataSet.ColumnTyped2 = readInt(root, "ColumnTyped2");
            dataSet.PromptTyped = readInt(root, "PromptTyped");
            // The saved selection replaces the default one, including when the saved list is
            // empty.
            settings.Lessons.Clear();
            foreach (XmlElement lesson in root["Lessons"].ChildNodes)
            {
                settings.Lessons.Add(lesson.InnerText);
            }
            readDates(root["Known"], dataSet.RowsKickedH);
            readDates(root["KnownTyped"], dataSet.RowsKickedTypedH);
            log("U.LDS/2");
        }

        public static void SaveDataSettingsToXMLFile(DataSet dataSet, Settings settings)
        {
            log("U.SDS/1");
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("DataSettings");
            doc.AppendChild(root);
            addElement(root, "ColumnsOrder", writeInts(dataSet.ColumnsOrder));
            addElement(root, "ColumnsSpeak", writeInts(dataSet.ColumnsSpeak));
            addElement(root, "ColumnTyped1", dataSet.ColumnTyped1.ToString(CultureInfo.InvariantCulture));
            addElement(root, "ColumnTyped2", dataSet.ColumnTyped2.ToString(CultureInfo.InvariantCulture));
            addElement(root, "PromptTyped", dataSet.PromptTyped.ToString(CultureInfo.InvariantCulture));
            // A null text leaves the element empty; an empty ColumnsOrder, for example, is written
            // as an empty element and read back as an empty array.
            XmlElement lessons = addElement(root, "Lessons", null);
            foreach (String lesson in settings.Lessons)
            {
                addElement(lessons, "Lesson", lesson);
            }
            writeDates(addElement(root, "Known", null), dataSet.RowsKickedH);
            writeDates(addElement(root, "KnownTyped", null), dataSet.RowsKickedTypedH);
            // The whole file is rewritten each time, so it always matches the data set in memory.
            doc.Save(dataSettingsFileName(dataSet));
            log("U.SDS/2");
        }

        /// <summary>
        /// The saved settings, or the defaults of Settings when none were saved yet.
        /// </summary>
        public static Settings LoadSettingsFromXMLFile()
        {
            log("U.LS/1");
            Settings settings = new Settings();
            // The lessons are not kept in Settings.xml: LoadDataSettingsFromXMLFile fills them for
            // the loaded file.
            settings.Lessons = new List<String>();
            string fileName = Path.Combine(dataFolder(), "Settings.xml");
            if (!File.Exists(fileName))
                return settings;

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlElement root = doc.DocumentElement;
            settings.Mode = readInt(root, "Mode");
            settings.News = readInt(root, "News");
            settings.LastNews = readInt(root, "LastNews");
            settings.LastNewsTime = long.Parse(root["LastNewsTime"].InnerText, CultureInfo.InvariantCulture);
            settings.Opacity = readInt(root, "Opacity");
            // bool.ToString writes "True" or "False", which bool.Parse reads back.
            settings.Speak = bool.Parse(root["Speak"].InnerText);
            settings.Font = readFont(root, "Font");
            // ColorTranslator writes a known color by its name and any other color as "#RRGGBB",
            // so the alpha channel is not kept.
            settings.BackgroundColor = ColorTranslator.FromHtml(root["BackgroundColor"].InnerText);
            settings.ForegroundColor = ColorTranslator.FromHtml(root["ForegroundColor"].InnerText);
            settings.FontScr = readFont(root, "FontScr");
            settings.BackgroundColorScr = ColorTranslator.FromHtml(root["BackgroundColorScr"].InnerText);
            settings.ForegroundColorScr = ColorTranslator.FromHtml(root["ForegroundColorScr"].InnerText);
            settings.Culture = root["Culture"].InnerText;
            settings.FileName = root["FileName"].InnerText;
            settings.WaitDays = readInt(root, "WaitDays");
            settings.PeriodSeconds = readInt(root, "PeriodSeconds");
            log("U.LS/2");
            return settings;
        }

        public static void SaveSettingsToXMLFile(Settings settings)
        {
            log("U.SS/1");
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            addElement(root, "Mode", settings.Mode.ToString(CultureInfo.InvariantCulture));
            addElement(root, "News", settings.News.ToString(CultureInfo.InvariantCulture));
            addElement(root, "LastNews", settings.LastNews.ToString(CultureInfo.InvariantCulture));
            addElement(root, "LastNewsTime", settings.LastNewsTime.ToString(CultureInfo.InvariantCulture));
            addElement(root, "Opacity", settings.Opacity.ToString(CultureInfo.InvariantCulture));
            addElement(root, "Speak", settings.Speak.ToString());
            addElement(root, "Font", fontConverter().ConvertToInvariantString(settings.Font));
            addElement(root, "BackgroundColor", ColorTranslator.ToHtml(settings.BackgroundColor));
            addElement(root, "ForegroundColor", ColorTranslator.ToHtml(settings.ForegroundColor));
            addElement(root, "FontScr", fontConverter().ConvertToInvariantString(settings.FontScr));
            addElement(root, "BackgroundColorScr", ColorTranslator.ToHtml(settings.BackgroundColorScr));
            addElement(root, "ForegroundColorScr", ColorTranslator.ToHtml(settings.ForegroundColorScr));
            addElement(root, "Culture", settings.Culture);
            addElement(root, "FileName", settings.FileName);
            addElement(root, "WaitDays", settings.WaitDays.ToString(CultureInfo.InvariantCulture));
            addElement(root, "PeriodSeconds", settings.PeriodSeconds.ToString(CultureInfo.InvariantCulture));
            doc.Save(Path.Combine(dataFolder(), "Settings.xml"));
            log("U.SS/2");
        }

        /// <summary>
        /// Makes ColumnsOrder a permutation of the columns: entries out of range or repeated are
        /// dropped and missing columns appended. ColumnsSpeak and the typed columns are brought
        /// into range.
        /// </summary>
        public static void checkColumnOrders(DataSet dataSet)
        {
            log("U.CCO/1");
            int n = dataSet.NumColumns;
            List<int> order = new List<int>();
            if (dataSet.ColumnsOrder != null)
            {
                foreach (int c in dataSet.ColumnsOrder)
                {
                    // For example, with 3 columns the saved order {2, 5, 2} keeps 2, drops 5 and
                    // the second 2, and the loop below appends 0 and 1, giving {2, 0, 1}.
                    if (c >= 0 && c < n && !order.Contains(c))
                        order.Add(c);
                }
            }
            for (int c = 0; c < n; c++)
            {
                if (!order.Contains(c))
                    order.Add(c);
            }
            dataSet.ColumnsOrder = order.ToArray();

            int[] speak = new int[n];
            for (int c = 0; c < n; c++)
            {
                // Each position c keeps its saved value only if it is in range; otherwise the
                // column speaks itself. With 3 columns, {0, 7} becomes {0, 1, 2}.
                bool valid = dataSet.ColumnsSpeak != null && c < dataSet.ColumnsSpeak.Length
                    && dataSet.ColumnsSpeak[c] >= 0 && dataSet.ColumnsSpeak[c] < n;
                speak[c] = valid ? dataSet.ColumnsSpeak[c] : c;
            }
            dataSet.ColumnsSpeak = speak;
            if (dataSet.ColumnTyped1 < 0 || dataSet.ColumnTyped1 >= n)
                dataSet.ColumnTyped1 = 0;
            if (dataSet.ColumnTyped2 < 0 || dataSet.ColumnTyped2 >= n)
                dataSet.ColumnTyped2 = n > 1 ? 1 : 0;
            log("U.CCO/2");
        }

        private static XmlElement addElement(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (!String.IsNullOrEmpty(text))
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        private static int readInt(XmlElement parent, string name)
        {
            return int.Parse(parent[name].InnerText, CultureInfo.InvariantCulture);
        }

        private static string writeInts(int[] values)
        {
            string[] texts = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                texts[i] = values[i].ToString(CultureInfo.InvariantCulture);
            }
            return String.Join(" ", texts);
        }

        private static int[] readInts(XmlElement parent, string name)
        {
            // "2  0 1" gives {2, 0, 1}: repeated spaces and an empty text produce no entries.
            string[] texts = parent[name].InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] values = new int[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                values[i] = int.Parse(texts[i], CultureInfo.InvariantCulture);
            }
            return values;
        }

        private static void writeDates(XmlElement parent, Dictionary<string, DateTime> dates)
        {
            foreach (KeyValuePair<string, DateTime> entry in dates)
            {
                XmlElement row = addElement(parent, "Row", null);
                row.SetAttribute("Id", entry.Key);
                // The date is written in a fixed invariant format, so the user's culture cannot
                // change it; the time of day is dropped.
                row.SetAttribute("Date", entry.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
        }

        private static void readDates(XmlElement parent, Dictionary<string, DateTime> dates)
        {
            foreach (XmlElement row in parent.ChildNodes)
            {
                // A repeated Id keeps the date of its last entry.
                dates[row.GetAttribute("Id")] = DateTime.ParseExact(row.GetAttribute("Date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
        }

        private static TypeConverter fontConverter()
        {
            return TypeDescriptor.GetConverter(typeof(Font));
        }

        private static Font readFont(XmlElement parent, string name)
        {
            string text = parent[name].InnerText;
            // An empty text means that no font was stored, and it gives null.
            return text.Length == 0 ? null : (Font)fontConverter().ConvertFromInvariantString(text);
        }
    }
}
