/*
 * Image formats numbered 1, 3 and 4, while 0 and 2 name nothing.
 */
namespace CSProxy
{
    public enum ImageFormat
    {
        JPEG = 1,
        BMP = 3,
        TIFF = 4,        
    }
}
