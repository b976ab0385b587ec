/*
 * Shows a toast popup whose title is the given message text.
 */
using Coding4Fun.Toolkit.Controls;

namespace velroRel.Common
{
    public class Toast
    {
        public static void SendToast(string msg)
        {
            var toast = new ToastPrompt
            {
                Title = msg,
            };

            toast.Show();
        }
    }
}
