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
        private readonly string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "chmtopdf-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly FormDriver driver = new FormDriver();

        public void Dispose()
        {
            driver.Dispose();
            Directory.Delete(work, true);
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
    }
}
