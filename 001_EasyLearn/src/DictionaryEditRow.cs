/*
 * Holds one editable row of string values with an id and a category; the ten cells live in one
 * array, reachable whole through Data or one slot at a time through Col1 to Col10.
 */
namespace EasyLearn
{
    class DictionaryEditRow
    {
        /// <summary>
        /// Col1 to Col10 read and write slots 0 to 9 of this array, so a replacement shorter than
        /// ten makes the higher ColN properties throw IndexOutOfRangeException, and a null one
        /// makes all of them throw.
        /// </summary>
        private string[] data = new string[10];
        private string id;
        private string category;

        public string[] Data
        {
            get { return data; }
            // Stores the caller's array itself, not a copy, so later changes through either
            // reference show up in both.
            set { data = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        public string Col1
        {
            get { return data[0]; }
            set { data[0] = value; }
        }
        public string Col2
        {
            get { return data[1]; }
            set { data[1] = value; }
        }
        public string Col3
        {
            get { return data[2]; }
            set { data[2] = value; }
        }
        public string Col4
        {
            get { return data[3]; }
            set { data[3] = value; }
        }
        public string Col5
        {
            get { return data[4]; }
            set { data[4] = value; }
        }
        public string Col6
        {
            get { return data[5]; }
            set { data[5] = value; }
        }
        public string Col7
        {
            get { return data[6]; }
            set { data[6] = value; }
        }
        public string Col8
        {
            get { return data[7]; }
            set { data[7] = value; }
        }
        public string Col9
        {
            get { return data[8]; }
            set { data[8] = value; }
        }
        public string Col10
        {
            get { return data[9]; }
            set { data[9] = value; }
        }

    }
}
