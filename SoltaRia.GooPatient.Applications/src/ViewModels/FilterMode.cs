/*
 * Two filter kinds, Search and Tag; Search is the default zero value.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public enum FilterMode
    {
        Search,
        Tag
    }
}
