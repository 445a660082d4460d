using System;

namespace MySystem.Windows.Forms
{
    /// <summary>
    /// The project's message box for the platforms without Windows Forms' dialogs (the phone): it
    /// doesn't wait for anyone, it writes its caption and text to the program's output and answers OK,
    /// the only button any of its callers shows. The controllers' Yes/No questions go through their own
    /// OnControllerShowMessageBox.
    /// </summary>
    public static class MessageBox
    {
        public static System.Windows.Forms.DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>The owner only puts a dialog in front of a window; there is none here.</summary>
        public static System.Windows.Forms.DialogResult Show(Form owner, string text)
        {
            return Show(text);
        }

        public static System.Windows.Forms.DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Console.WriteLine("[message] " + (string.IsNullOrEmpty(caption) ? "" : caption + ": ") + text);
            Console.Out.Flush();
            return System.Windows.Forms.DialogResult.OK;
        }
    }

    public enum MessageBoxButtons
    {
        OK = 0,
    }

    public enum MessageBoxIcon
    {
        Error = 16,
        Warning = 48,
        Information = 64,
    }

    /// <summary>The window a message box is shown over.</summary>
    public class Form
    {
        public bool TopMost { get; set; }
    }
}
