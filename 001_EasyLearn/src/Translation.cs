/*
 * Holds one translation record, an id, a lesson name and an array of strings, built either from
 * the three parts or from one flat array, with get returning one entry by index.
 */
namespace EasyLearn
{
    public class Translation
    {
        private string id;
        private string lesson;

        private string[] data;


        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
        public string Lesson
        {
            get
            {
                return lesson;
            }

            set
            {
                lesson = value;
            }
        }

        public string[] Data
        {
            get
            {
                return data;
            }

            set
            {
                data = value;
            }
        }

        public Translation(string _id, string _lesson, string[] _data)
        {
            Id = _id;
            Lesson = _lesson;
            Data = _data;
        }

        /// <summary>
        /// The first two entries become id and lesson and the rest are copied into Data, so
        /// {"7","L1","a","b"} gives Data {"a","b"}; a null array or fewer than three entries leaves
        /// every field null.
        /// </summary>
        public Translation(string[] sArray)
        {
            if (sArray == null) return;
            if (sArray.Length < 3) return;
            id = sArray[0];
            lesson = sArray[1];
            data = new string[sArray.Length - 2];
            for(int c=0;c< data.Length;c++)
            {
                data[c] = sArray[c + 2];
            }
        }

        public string get(int i)
        {
            Util.log("Tg/1");
            // Any index outside Data, or a record with no Data, yields an empty string instead of
            // throwing.
            if (data == null || i < 0 || i >= data.Length)
            {
                return "";
            }
            Util.log("Tg/2");
            return data[i];
        }
    }
}
