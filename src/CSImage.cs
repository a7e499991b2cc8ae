namespace CSProxy
{
    using System.Drawing;

    /// <summary>
    /// Represents the CSImage class.
    /// </summary>
    public class CSImage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSProxy.CSImage" /> class.
        /// </summary>
        /// <param name="Image">The image.</param>
        /// <param name="Size">The size.</param>
        /// <param name="Format">The format.</param>
        /// <param name="ReceivingScanner">The receiving scanner.</param>
        public CSImage(Image Image, int Size, ImageFormat Format, Scanner ReceivingScanner)
        {
            // Arguments are stored as given, with no null or range checks. The Image reference is
            // kept rather than copied, and this class never disposes it, so the caller stays
            // responsible for its lifetime.
            this.Image = Image;
            this.Format = Format;
            // Size is kept apart from Image and never checked against it. A caller that replaces
            // Image must also update Size, or the two will disagree.
            this.Size = Size;
            this.ReceivingScanner = ReceivingScanner;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSProxy.CSImage" /> class.
        /// </summary>
        public CSImage()
        {
        }


        /// <summary>Gets or sets format.</summary>
        /// <value>format</value>
        public ImageFormat Format
        {
            get
            {
                return this.m_Format;
            }
            set
            {
                this.m_Format = value;                
            }
        }

        /// <summary>Gets or sets image.</summary>
        /// <value>image</value>
        public Image Image
        {
            get
            {
                return this.m_Image;
            }
            set
            {
                // Replacing the image drops the old reference without disposing it.
                this.m_Image = value;
            }
        }

        /// <summary>Gets or sets size.</summary>
        /// <value>size</value>
        public int Size
        {
            get
            {
                return this.m_Size;
            }
            set
            {
                // Any int is accepted, including zero and negative values.
                this.m_Size = value;
            }
        }

        /// <summary>Gets or sets receiving scanner.</summary>
        /// <value>receiving scanner</value>
        public Scanner ReceivingScanner
        {
            get
            {
                return this.m_ReceivingScanner;
            }
            set
            {
                this.m_ReceivingScanner = value;
            }
        }

        private ImageFormat m_Format;
        private Image m_Image;
        /// <summary>
        /// After the parameterless constructor this stays 0 and the reference fields stay null
        /// until set.
        /// </summary>
        private int m_Size;
        private Scanner m_ReceivingScanner;
    }
}
