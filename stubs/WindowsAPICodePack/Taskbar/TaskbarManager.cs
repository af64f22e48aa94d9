// Stand-in for Microsoft.WindowsAPICodePack.Taskbar, written from the callers in GigaTouch.
// The program shows the progress of a publish or a review on the application's taskbar button.
// There is no Windows taskbar off Windows, so these calls change nothing.

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        Indeterminate,
        Normal,
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager instance = new TaskbarManager();

        private TaskbarManager()
        {
        }

        /// <summary>The one manager of the application's taskbar button.</summary>
        public static TaskbarManager Instance => instance;

        public void SetProgressState(TaskbarProgressBarState state)
        {
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
        }
    }
}
