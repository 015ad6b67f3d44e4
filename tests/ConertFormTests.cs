using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace chmtopdf.Tests
{
    public sealed class ConertFormTests : IDisposable
    {
        private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample.chm");
        private readonly string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chmtopdf-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly FormDriver driver = new FormDriver();

        public void Dispose()
        {
            driver.Dispose();
            Directory.Delete(work, true);
        }

        private string pdfText(string pdf)
        {
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        [Fact]
        public void WindowOpensWithItsControlsAndIcon()
        {
            Assert.True(driver.Form.Visible);
            Assert.Equal("CHM to PDF", driver.Form.Text);
            Assert.NotNull(driver.Form.Icon);
            Assert.Equal("CHM File", driver.Get<GroupBox>("chmGroupBox").Text);
            Assert.Equal("PDF File", driver.Get<GroupBox>("pdfGroupBox").Text);
            Assert.Equal("Options", driver.Get<GroupBox>("optionsGroupBox").Text);
            Assert.Equal("Progress", driver.Get<GroupBox>("progressGroupBox").Text);
            Assert.True(driver.Get<Button>("convertButton").Enabled);
            Assert.False(driver.Get<Button>("stopButton").Enabled);
            Assert.Equal("www.help-converter.example", driver.Get<LinkLabel>("linkLabel").Text);
        }

        [Fact]
        public void ConvertJoinsPagesInContentsOrderWithoutScripts()
        {
            string pdf = Path.Combine(work, "out.pdf");
            driver.Get<CheckBox>("openCheckBox").Checked = false;
            driver.Convert(Sample, pdf);

            Assert.Equal(new[] { "Done, successfully converted." }, driver.Messages);
            string text = pdfText(pdf);
            // sub/c.htm is first in the contents on an unindented line; extra.htm is in none.
            int charlie = text.IndexOf("Charlie page"), alpha = text.IndexOf("Alpha page");
            int bravo = text.IndexOf("Bravo page"), extra = text.IndexOf("Extra page");
            Assert.True(0 <= charlie && charlie < alpha && alpha < bravo && bravo < extra, text);
            Assert.DoesNotContain("Scripted text", text);
            Assert.Equal(0, driver.Get<ProgressBar>("progressBar").Value);
            Assert.Equal("", driver.TempPath);
        }

        [Fact]
        public void InputChecksAnswerWithTheirMessages()
        {
            string pdf = Path.Combine(work, "old.pdf");
            string missing = Path.Combine(work, "missing.chm");
            driver.Convert("", pdf);
            driver.Convert(missing, "");
            driver.Convert(missing, pdf);
            File.WriteAllText(pdf, "old");
            driver.Convert(Sample, pdf);

            Assert.Equal(new[] {
                "Please select a CHM file.",
                "Please input a new PDF file.",
                "The file \"" + missing + "\" not exists.",
                "The file \"" + pdf + "\" already exists, do you want to overwrite it?" }, driver.Messages);
            Assert.Equal("old", File.ReadAllText(pdf));
        }

        [Fact]
        public void OptionCheckBoxesBecomeWkhtmltopdfFlags()
        {
            MethodInfo getOptions = typeof(ConertForm).GetMethod("getOptions", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(" --quiet", getOptions.Invoke(driver.Form, null));
            driver.Get<CheckBox>("collateCheckBox").Checked = false;
            driver.Get<CheckBox>("grayscaleCheckBox").Checked = true;
            driver.Get<CheckBox>("lowqualityCheckBox").Checked = true;
            driver.Get<CheckBox>("nobackgroundCheckBox").Checked = true;
            Assert.Equal(" --quiet --no-collate --grayscale --lowquality --no-background", getOptions.Invoke(driver.Form, null));
        }
    }
}
