/*
 * Holds the four values that Images.StoreImage binds to the DocID, RelativePath, FileName and
 * PageNumber columns. Each is a plain property over a private field, so any value is accepted,
 * null strings included.
 */
namespace ConversionStorage.Domain
{
    // One image file registered in the destination's Images table.
    public class Image
    {
        private int _docID;

        private string _relativePath;

        private string _fileName;

        private int _pageNumber;

        public int DocID
        {
            get => _docID;
            set => _docID = value;
        }

        public string RelativePath
        {
            get => _relativePath;
            set => _relativePath = value;
        }

        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }

        public int PageNumber
        {
            get => _pageNumber;
            set => _pageNumber = value;
        }
    }
}
