// Replaces System.Waf.Applications.IView of the WPF Application Framework (WAF).
namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }
}
