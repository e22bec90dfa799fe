using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace sessioninterfaces.Tests
{
    // Runs an action that may show message boxes, closes each (its answer is Cancel) and
    // gives back their captions, so that a test never waits on one.
    static class MessageBoxes
    {
        public static List<string> Answer(Action action)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.Modal && form.GetType().Name == "MessageBoxForm")
                        {
                            texts.Add(form.Text);
                            form.Close();
                        }
                };
                timer.Start();
                action();
            }
            return texts;
        }
    }
}
