// Stand-in for the capture host's side, which is not available here: a host object holding a
// capture of the screen, its current output options, and the preferences it hands an add-on.
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SNAGITLib
{
    public class CaptureHost : ISnagIt
    {
        private CaptureDocument m_document;
        private CaptureOutputOptions m_options;

        public CaptureHost(Image capture, snagImageFileType fileType)
        {
            m_document = new CaptureDocument(capture);
            m_options = new CaptureOutputOptions(fileType);
        }

        /// <summary>
        /// Captures the primary screen, as the host does before it hands the capture to an output.
        /// </summary>
        public static Image CaptureScreen()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            Bitmap capture = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(capture))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return capture;
        }

        public int TopLevelHWnd
        {
            // Always 0, the null window handle, in this stub, unlike the capture host, which gives
            // the handle of its own top-level window.
            get { return 0; }
        }

        public ISnagItDocument SelectedDocument
        {
            get { return m_document; }
        }

        public ISnagItOutputOptions CurrentOutputOptions
        {
            get { return m_options; }
        }
    }

    public class CaptureDocument : ISnagItImageDocument, ISnagItImageDocumentSave
    {
        private Image m_image;

        public CaptureDocument(Image image)
        {
            m_image = image;
        }

        /// <summary>
        /// Writes the image in the given type, appends that type's extension to the path and hands
        /// the new path back.
        /// </summary>
        public void SaveToFile(ref string path, snagImageFileType fileType, ISnagItImageFileTypeOptions options)
        {
            ImageFormat format;
            string extension;
            switch (fileType)
            {
                case snagImageFileType.snagImageFileTypeJpeg: format = ImageFormat.Jpeg; extension = ".jpg"; break;
                case snagImageFileType.snagImageFileTypeBmp: format = ImageFormat.Bmp; extension = ".bmp"; break;
                case snagImageFileType.snagImageFileTypeGif: format = ImageFormat.Gif; extension = ".gif"; break;
                case snagImageFileType.snagImageFileTypeTiff: format = ImageFormat.Tiff; extension = ".tif"; break;
                default: format = ImageFormat.Png; extension = ".png"; break;
            }
            path = path + extension;
            m_image.Save(path, format);
        }
    }

    public class CaptureOutputOptions : ISnagItOutputImageOptions
    {
        private snagImageFileType m_fileType;

        public CaptureOutputOptions(snagImageFileType fileType)
        {
            m_fileType = fileType;
        }

        public snagImageFileType FileType
        {
            get { return m_fileType; }
        }

        public ISnagItImageFileTypeOptions FileTypeOptions
        {
            get { return null; }
        }
    }

    public class CapturePreferences : SnagItOutputPreferences
    {
        private string m_componentId;
        private string m_packageDir;
        private string m_preferencesDir;
        private string m_preferencesRegKey;

        public CapturePreferences(string componentId, string packageDir, string preferencesDir, string preferencesRegKey)
        {
            m_componentId = componentId;
            m_packageDir = packageDir;
            m_preferencesDir = preferencesDir;
            m_preferencesRegKey = preferencesRegKey;
        }

        public void ComponentID(out string id) { id = m_componentId; }
        public void PackageDir(out string dir) { dir = m_packageDir; }
        public void PreferencesDir(out string dir) { dir = m_preferencesDir; }
        public void PreferencesRegKey(out string key) { key = m_preferencesRegKey; }
    }
}
