using System;
using System.Linq;
using System.Windows.Forms;

namespace CREAMMailInterop.UnitTest
{
    /// <summary>
    /// Answers the project's own dialogs from the test: once a dialog of the type shows, hands it to the answer.
    /// </summary>
    static class Dialogs
    {
        public static void Answer<TForm>(Action<TForm> answer) where TForm : Form
        {
            // The handler is declared before it is assigned so that the lambda can remove itself.
            EventHandler handler = null;
            handler = (sender, e) =>
            {
                // Idle fires many times, including inside the dialog's modal loop. Until a visible
                // TForm exists, the handler waits for the next Idle.
                TForm dialog = Application.OpenForms.OfType<TForm>().FirstOrDefault(form => form.Visible);
                if (dialog == null) return;
                // The handler is removed before answering, so a dialog is answered only once.
                Application.Idle -= handler;
                answer(dialog);
            };
            Application.Idle += handler;
        }

        public static void Type(Form dialog, string controlName, string text)
        {
            // Single throws if no control, or more than one control, has this name.
            dialog.Controls.Find(controlName, true).Single().Text = text;
        }
    }
}
