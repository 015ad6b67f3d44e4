/*
 * Tests of ConertForm that work its window through FormDriver, with a fresh form and a fresh
 * scratch folder for each test, both released in Dispose. Most tests fill the two name boxes,
 * press Convert and wait until Convert is enabled again, then check the message boxes the driver
 * answered, the PDF's text as read by pdftotext, and the form's private Temp_Path. Tests that need
 * a file or website opened put a recording xdg-open ahead on PATH and read back what it was given.
 */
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
        /// <summary>
        /// Built from the test binaries' folder rather than the current directory, so the sample is
        /// found wherever the runner starts.
        /// </summary>
        private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample.chm");
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each test instance gets a folder
        /// name of its own.
        /// </summary>
        private readonly string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chmtopdf-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly FormDriver driver = new FormDriver();

        public void Dispose()
        {
            // The driver goes first, so the form is closed before the scratch folder is deleted.
            driver.Dispose();
            Directory.Delete(work, true);
        }

        private string pdfText(string pdf)
        {
            // The "-" target makes pdftotext write the text to standard output. Reading to the end
            // before waiting keeps a full pipe from stalling the child.
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>
        /// Puts a recording xdg-open first on PATH and returns the file it writes its target to.
        /// </summary>
        private string recordDesktopOpener()
        {
            string record = Path.Combine(work, "opened.txt");
            // The script writes a .part file and then renames it, so File.Exists on the record is
            // true only once the whole target has been written.
            File.WriteAllText(Path.Combine(work, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + record + ".part\" && mv \"" + record + ".part\" \"" + record + "\"\n");
            // The script must be executable before the PATH lookup can pick it.
            Process.Start("chmod", "+x \"" + Path.Combine(work, "xdg-open") + "\"").WaitForExit();
            // Prepending with the Unix ':' separator makes this script shadow any other xdg-open.
            Environment.SetEnvironmentVariable("PATH", work + ":" + Environment.GetEnvironmentVariable("PATH"));
            return record;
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
            // Unchecked so no opener runs for this conversion.
            driver.Get<CheckBox>("openCheckBox").Checked = false;
            driver.Convert(Sample, pdf);

            Assert.Equal(new[] { "Done, successfully converted." }, driver.Messages);
            string text = pdfText(pdf);
            // sub/c.htm is first in the contents on an unindented line; extra.htm is in none.
            int charlie = text.IndexOf("Charlie page"), alpha = text.IndexOf("Alpha page");
            int bravo = text.IndexOf("Bravo page"), extra = text.IndexOf("Extra page");
            // Only charlie is checked against zero, yet the chain of less-than tests makes every
            // later index positive too. A page missing from the text gives -1 and fails. The text
            // is shown if the check fails.
            Assert.True(0 <= charlie && charlie < alpha && alpha < bravo && bravo < extra, text);
            Assert.DoesNotContain("Scripted text", text);
            // A finished run sets the bar back to 0 and clears Temp_Path.
            Assert.Equal(0, driver.Get<ProgressBar>("progressBar").Value);
            Assert.Equal("", driver.TempPath);
        }

        [Fact]
        public void InputChecksAnswerWithTheirMessages()
        {
            string pdf = Path.Combine(work, "old.pdf");
            string missing = Path.Combine(work, "missing.chm");
            // Each Convert is a separate run that ends with exactly one message, so the four
            // messages line up with these four calls.
            driver.Convert("", pdf);
            driver.Convert(missing, "");
            driver.Convert(missing, pdf);
            File.WriteAllText(pdf, "old");
            // The overwrite question is answered No by the driver, so the existing file keeps its
            // text.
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
            // getOptions is private, so it is reached by reflection. With the default boxes it
            // yields only " --quiet".
            MethodInfo getOptions = typeof(ConertForm).GetMethod("getOptions", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(" --quiet", getOptions.Invoke(driver.Form, null));
            driver.Get<CheckBox>("collateCheckBox").Checked = false;
            driver.Get<CheckBox>("grayscaleCheckBox").Checked = true;
            driver.Get<CheckBox>("lowqualityCheckBox").Checked = true;
            driver.Get<CheckBox>("nobackgroundCheckBox").Checked = true;
            Assert.Equal(" --quiet --no-collate --grayscale --lowquality --no-background", getOptions.Invoke(driver.Form, null));
        }

        [Fact]
        public void DefaultConversionKeepsThePdfAndOpensIt()
        {
            string record = recordDesktopOpener();
            string pdf = Path.Combine(work, "out.pdf");
            driver.Convert(Sample, pdf);

            Assert.Equal(new[] { "Done, successfully converted." }, driver.Messages);
            // The opener is started by the run, so its record may appear after Convert returns.
            driver.WaitUntil(() => File.Exists(record));
            Assert.Equal(pdf, File.ReadAllText(record).Trim());
            Assert.True(File.Exists(pdf));
        }

        [Fact]
        public void LinkOpensTheWebsite()
        {
            string record = recordDesktopOpener();
            LinkLabel link = driver.Get<LinkLabel>("linkLabel");
            // OnLinkClicked is protected; calling it with the first link raises LinkClicked as a
            // real click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });

            driver.WaitUntil(() => File.Exists(record));
            Assert.Equal("http://www.help-converter.example", File.ReadAllText(record).Trim());
        }

        [Fact]
        public void BrowseAndSaveAsFillTheNames()
        {
            string chm = Path.Combine(work, "help.chm");
            File.Copy(Sample, chm);
            // A nonzero value makes the reset by Browse observable.
            driver.Get<ProgressBar>("progressBar").Value = 40;
            // The driver's timer types this name into the next file dialog.
            driver.DialogFileName = chm;
            driver.Click("chmButton");
            Assert.Equal(chm, driver.Get<TextBox>("chmTextBox").Text);
            // The PDF name is the chosen file's name with .chm replaced by .pdf, in the same
            // folder.
            Assert.Equal(Path.Combine(work, "help.pdf"), driver.Get<TextBox>("pdfTextBox").Text);
            Assert.Equal(0, driver.Get<ProgressBar>("progressBar").Value);

            driver.DialogFileName = Path.Combine(work, "other.pdf");
            driver.Click("pdfButton");
            Assert.Equal(Path.Combine(work, "other.pdf"), driver.Get<TextBox>("pdfTextBox").Text);
        }

        [Theory]
        [InlineData("Progress (converting)")]
        [InlineData("Progress (combining)")]
        public void StopWhileConvertingOrCombiningLeavesNoPdfNorTempFolder(string stage)
        {
            string pdf = Path.Combine(work, "out.pdf");
            string temp = null;
            // Tick runs every 20 ms on the form's thread. The null check makes Stop be pressed
            // once, and Temp_Path is captured first because the form clears it.
            driver.Tick = () =>
            {
                if (temp == null && driver.Get<GroupBox>("progressGroupBox").Text == stage)
                {
                    temp = driver.TempPath;
                    driver.Click("stopButton");
                }
            };
            driver.Convert(Sample, pdf);

            Assert.NotNull(temp);
            // A stopped run shows no message box.
            Assert.Empty(driver.Messages);
            Assert.False(File.Exists(pdf));
            Assert.False(Directory.Exists(temp));
            Assert.Equal(0, driver.Get<ProgressBar>("progressBar").Value);
        }

        [Fact]
        public void CloseRemovesTheTempFolderOfARefusedArchive()
        {
            string chm = Path.Combine(work, "plain.chm");
            // Text that is not an archive makes the run end with the "Cannot open file" message.
            // Its temp folder stays behind until the form closes.
            File.WriteAllText(chm, "no archive");
            driver.Convert(chm, Path.Combine(work, "out.pdf"));
            string temp = driver.TempPath;

            Assert.Equal(new[] { "Cannot open file " + chm + "." }, driver.Messages);
            Assert.True(Directory.Exists(temp));
            driver.Click("closeButton");
            Assert.True(driver.Form.IsDisposed);
            Assert.False(Directory.Exists(temp));
        }
    }
}
