/*
 * Shows a new toast prompt whose title is the given message, once per call.
 */
using Coding4Fun.Toolkit.Controls;

namespace wp8nop.Common
{
    public class Toast
    {
        public static void SendToast(string msg)
        {
            ToastPrompt toast = new ToastPrompt();
            toast.Title = msg;
            toast.Show();
        }  
    }
}
