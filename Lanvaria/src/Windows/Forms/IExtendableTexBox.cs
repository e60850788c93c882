using System;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// A text-entry control wrapped so it shows a banner text while it is empty and has no focus.
    /// Disposing it takes the banner off the control.
    /// </summary>
    public interface IExtendableTexBox : IDisposable
    {
        string BannerText { get; set; }
    }
}
