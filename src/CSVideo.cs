using System.Drawing;

namespace CSProxy
{
    /// <summary>
    /// Video event to be sent to the client.
    /// </summary>
    public class CSVideo
    {
        private Image m_Frame;
        private int m_Size;

        /// <summary>
        /// The scanned image
        /// </summary>
        public Image Frame
        {
            get { return m_Frame; }
            set { m_Frame = value; }
        }
        
        /// <summary>
        /// The image size in bytes.
        /// </summary>
        public int Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// Overloaded constructor to construct an object with Image frame and size
        /// </summary>
        public CSVideo(Image Frame, int Size)
        {
            // The frame is stored as given and nothing here disposes it, so the receiver holds the
            // Image.
            this.Frame = Frame;
            // Size is stored as given and is not checked against the frame.
            this.Size = Size;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CSVideo()
        {
        }
    }
}
