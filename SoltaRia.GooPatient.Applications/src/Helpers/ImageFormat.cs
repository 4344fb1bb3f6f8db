/*
 * Lists image formats that helper code can select by name.
 */
namespace SoltaRia.GooPatient.Applications.Helpers
{
    public enum ImageFormat
    {
        Bmp,
        Ico,
        Gif,
        Jpeg,
        Png,
        Tiff,
        Wmp
    }
}
