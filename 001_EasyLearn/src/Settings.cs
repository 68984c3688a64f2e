/*
 * Holds one set of user preferences as plain properties: the study mode, how often news is shown,
 * two sets of font and colors (plain and Scr-suffixed), culture, lesson file, timing values,
 * opacity and a list of lesson names. The default constructor fills in the timing values and the
 * file name. The copy constructor builds a new object from another one and gives it its own lesson
 * list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace EasyLearn
{
    public class Settings
    {
        /// <summary>
        /// Mode values kept in mode, which starts as DRILL_MODE (0). These are static fields rather
        /// than constants, so the field initializer reads whatever value they hold when an object
        /// is created.
        /// </summary>
        public static int DRILL_MODE = 0;
        public static int TYPED_TEST_MODE = 1;

        /// <summary>
        /// News values kept in news, which starts as NEWS_ON_STARTUP. Nothing in this class checks
        /// that a value given to News is one of these four.
        /// </summary>
        public static int NEWS_ON_STARTUP = 0;
        public static int NEWS_WEEKLY = 1;
        public static int NEWS_MONTHLY = 2;
        public static int NEWS_NEVER = 3;

        private int mode = DRILL_MODE;
        private int news = NEWS_ON_STARTUP;
        /// <summary>
        /// lastNews and lastNewsTime have no initializer, so a new object holds 0 in both until
        /// they are set.
        /// </summary>
        private int lastNews;
        private long lastNewsTime;

        /// <summary>
        /// Opacity starts at 50. Its setter takes any int with no range check.
        /// </summary>
        private int opacity = 50;

        private bool speak;
        private Font font;
        private Color backgroundColor;
        private Color foregroundColor;
        private Font fontScr;
        private Color backgroundColorScr;
        private Color foregroundColorScr;
        private String culture;
        private String fileName;
        private int waitDays;
        private int periodSeconds;

        /// <summary>
        /// lessons stays null after the default constructor. The Lessons getter hands out this same
        /// list, so changes a caller makes to it show up in this object.
        /// </summary>
        private List<String> lessons;

        public int Mode
        {
            get { return mode; }
            set { mode=value; }
        }

        public int News
        {
            get { return news; }
            set { news = value; }
        }

        public int LastNews
        {
            get { return lastNews; }
            set { lastNews = value; }
        }

        public long LastNewsTime
        {
            get { return lastNewsTime; }
            set { lastNewsTime = value; }
        }

        public bool Speak
        {
            get { return speak; }
            set { speak = value; }
        }
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }
        public Color ForegroundColor
        {
            get { return foregroundColor; }
            set { foregroundColor = value; }
        }
        public Font FontScr
        {
            get { return fontScr; }
            set { fontScr = value; }
        }
        public Color BackgroundColorScr
        {
            get { return backgroundColorScr; }
            set { backgroundColorScr = value; }
        }
        public Color ForegroundColorScr
        {
            get { return foregroundColorScr; }
            set { foregroundColorScr = value; }
        }
        public String Culture
        {
            get { return culture; }
            set { culture = value; }
        }
        public String FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public int WaitDays
        {
            get { return waitDays; }
            set { waitDays = value; }
        }
        public int PeriodSeconds
        {
            get { return periodSeconds; }
            set { periodSeconds = value; }
        }


        /// <summary>
        /// A new object gets a period of 2 seconds, a wait of 40 days and Demo.eln as its lesson
        /// file. Colors stay default(Color), which is Color.Empty; fonts, culture and lessons stay
        /// null; and speak stays false.
        /// </summary>
        public Settings()
        {
            periodSeconds = 2;
            waitDays = 40;
            fileName = "Demo.eln";
        }

        /// <summary>
        /// Assigns the template's values one by one. Font is a reference type, so both objects then
        /// refer to the same Font instances. template.lessons must not be null, because AddRange
        /// throws ArgumentNullException on null, and a Settings built with the default constructor
        /// has it null.
        /// </summary>
        public Settings(Settings template)
        {
            Util.log("SL/1");

            backgroundColor = template.backgroundColor;
            backgroundColorScr = template.backgroundColorScr;
            fileName = template.fileName;
            font = template.font;
            fontScr = template.fontScr;
            foregroundColor = template.foregroundColor;
            foregroundColorScr = template.foregroundColorScr;
            // A fresh list filled with the template's items, so adding to or removing from one
            // list leaves the other unchanged. The strings inside are shared.
            lessons = new List<String>();
            lessons.AddRange(template.lessons);
            opacity = template.opacity;
            periodSeconds = template.periodSeconds;
            waitDays = template.waitDays;
            speak = template.speak;
            news = template.news;
            
            Util.log("SL/99");
        }

        public int Opacity {
            get { return opacity; }
            set { opacity = value; }
        }

        public List<String> Lessons {
            get { return lessons; }
            set { lessons = value; }
        }

    }
}
