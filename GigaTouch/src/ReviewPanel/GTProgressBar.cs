using System.Windows.Forms;

namespace GigaTouch
{
    /// <summary>
    /// The program's progress bar. The review form sets Style, Value and Maximum on it as on a
    /// standard WinForms progress bar: Marquee while a step has no measurable amount, Continuous
    /// while a file is sent or received.
    /// </summary>
    public class GTProgressBar : ProgressBar
    {
    }
}
