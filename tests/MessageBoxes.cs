using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace sessioninterfaces.Tests
{
    // Runs an action that may show message boxes, closes each (its answer is Cancel) and
    // gives back their texts, so that a test never waits on one.
    static class MessageBoxes
    {
        public static List<string> Answer(Action action)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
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

        static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
                yield return form;
        }
    }
}
