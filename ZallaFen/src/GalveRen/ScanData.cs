/*
 * Two data holders pair a file path with extracted text, and ScanImage also carries an Image. Path
 * and text start as empty strings, so a value that is never set reads as empty rather than null.
 * Neither class checks its input. ScanImage only keeps a reference to the Image, and nothing here
 * disposes it.
 */
using System.Windows.Forms;
using System.Security.Cryptography;



using System.Drawing;

namespace GalveRen
{	
    public class ScanFile
    {
        /// <summary>
        /// Only the path is set, so InnerText stays an empty string.
        /// </summary>
        public ScanFile(string filePath)
        {
            _filePath = filePath;
        }

        public ScanFile(string filePath, string innerText)
        {
            _filePath = filePath;
            _innerText = innerText;
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string InnerText
        {
            get { return _innerText; }
            set { _innerText = value; }
        }

        private string _filePath = string.Empty;

        private string _innerText = string.Empty;
    }

    
	public class ScanImage
	{
        /// <summary>
        /// Path and text stay empty strings; only the image is stored.
        /// </summary>
        public ScanImage(Image image)
        {
            _image = image;
        }

        public ScanImage(Image image, string filePath)
        {
            _image = image;
            _filePath = filePath;
        }

        public ScanImage(Image image, string filePath, string innerText)
        {
            _image = image;
            _filePath = filePath;
            _innerText = innerText;
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string InnerText
        {
            get { return _innerText; }
            set { _innerText = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Has no default, so it is null unless a constructor or the setter supplies one.
        /// </summary>
        private Image _image;

        private string _filePath = string.Empty;

        private string _innerText = string.Empty;
	}
}
