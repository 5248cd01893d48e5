/*
 * Holds one record: an integer DocID and four strings, each kept in a private field and read or
 * written through a public property that adds no checks.
 */
namespace GalvoLin
{
    public class CleanedUpCollateral
    {
        private int _docID;

        /// <summary>
        /// String fields start as null until their properties are set, and setters accept null or
        /// empty values unchanged.
        /// </summary>
        private string _yr;

        private string _make;

        private string _vin;

        private string _notes;

        public int DocID
        {
            get => _docID;
            set => _docID = value;
        }

        public string Yr
        {
            get => _yr;
            set => _yr = value;
        }

        public string Make
        {
            get => _make;
            set => _make = value;
        }

        public string VIN
        {
            get => _vin;
            set => _vin = value;
        }

        public string Notes
        {
            get => _notes;
            set => _notes = value;
        }
    }
}
