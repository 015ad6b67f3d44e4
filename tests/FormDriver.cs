using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace chmtopdf.Tests
{
    /// <summary>
    /// Shows the program's form and works it as a user would: clicks its controls, answers its
    /// message boxes and file dialogs, and waits for a run to end.
    /// </summary>
    sealed class FormDriver : IDisposable
    {
        public readonly ConertForm Form = new ConertForm();
        /// <summary>The text of every message box shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>The name typed into a file dialog.</summary>
        public string DialogFileName;
        /// <summary>Runs on the form's thread while the form waits, for instance to press Stop.</summary>
        public Action Tick;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public FormDriver()
        {
            Form.Show();
            timer.Interval = 20;
            timer.Tick += (sender, e) => { answerDialogs(); if (Tick != null) Tick(); };
            timer.Start();
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void Click(string name)
        {
            Get<Button>(name).PerformClick();
        }

        public string TempPath
        {
            get { return (string)typeof(ConertForm).GetField("Temp_Path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }
        }

        /// <summary>Clicks Convert and waits until the run has ended.</summary>
        public void Convert(string chm, string pdf)
        {
            Get<TextBox>("chmTextBox").Text = chm;
            Get<TextBox>("pdfTextBox").Text = pdf;
            Click("convertButton");
            WaitUntil(() => Get<Button>("convertButton").Enabled);
        }

        public void WaitUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out; messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void answerDialogs()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToArray())
            {
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    // Mono's message box; one that asks to confirm is answered No.
                    Messages.Add((string)text.GetValue(dialog));
                    bool confirm = dialog.Controls.OfType<Button>().Any(b => b.Text == "Yes");
                    dialog.DialogResult = confirm ? DialogResult.No : DialogResult.OK;
                }
                else if (dialog.ActiveControl != null)
                {
                    // Mono's file dialog starts with its file name box focused.
                    dialog.ActiveControl.Text = DialogFileName;
                    ((IButtonControl)dialog.AcceptButton).PerformClick();
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            if (!Form.IsDisposed)
            {
                Form.Close();
            }
        }
    }
}
