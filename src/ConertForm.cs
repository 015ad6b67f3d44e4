/*
 * Converts a CHM help archive into a single PDF through a Windows Forms dialog.
 * convertButton_Click checks the paths, removes any existing output, creates a temporary directory
 * and starts asynchronous extraction with SevenZipExtractor. Extracting drives the progress bar,
 * and ExtractionFinished then runs the remaining stages in order: collect HTML files, reorder them
 * by the first .hhc table of contents, strip scripts and anchors, run wkhtmltopdf once per file
 * into numbered PDFs, and merge those with PdfSharp. stopButton.Enabled acts as the shared "job
 * running" flag that every stage tests, and clearTemp resets all per-job state.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using SevenZip;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;


namespace chmtopdf
{
    public class ConertForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox chmGroupBox;
        private System.Windows.Forms.Button chmButton;
        private System.Windows.Forms.TextBox chmTextBox;
        private System.Windows.Forms.GroupBox pdfGroupBox;
        private System.Windows.Forms.Button pdfButton;
        private System.Windows.Forms.TextBox pdfTextBox;
        private System.Windows.Forms.Button convertButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.CheckBox collateCheckBox;
        private System.Windows.Forms.CheckBox grayscaleCheckBox;
        private System.Windows.Forms.CheckBox lowqualityCheckBox;
        private System.Windows.Forms.CheckBox nobackgroundCheckBox;
        private System.Windows.Forms.CheckBox openCheckBox;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.GroupBox progressGroupBox;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button stopButton;
        
        /// <summary>
        /// Path of the archive being converted; set once the archive passes Check and reset by
        /// clearTemp.
        /// </summary>
        private string CHM_File = "";
        /// <summary>
        /// Random directory that receives the extracted archive and the numbered PDFs; empty when
        /// no job is active.
        /// </summary>
        private string Temp_Path = "";
        /// <summary>
        /// Full path of the first .hhc file found during extraction, or empty if there is none.
        /// </summary>
        private string Temp_HHC = "";
        /// <summary>
        /// Order of this list decides both the numbered PDF names and the page order of the final
        /// document.
        /// </summary>
        private List<string> HTML_List = new List<string>();
        /// <summary>
        /// Existing files named by the table of contents, in table order; duplicates are kept.
        /// </summary>
        private List<string> HHC_List = new List<string>();
        /// <summary>
        /// Extractor for the current job; clearTemp disposes it and sets it to null.
        /// </summary>
        private SevenZipExtractor sze;
        
        public ConertForm()
        {
            InitializeComponent();
            try
            {
                // The DLL is chosen by whether the operating system is 64-bit; any failure is
                // ignored so the form still opens.
                string filepath = Path.GetDirectoryName(Application.ExecutablePath) + "\\7z.dll";
                if(Environment.Is64BitOperatingSystem)
                {
                    filepath = Path.GetDirectoryName(Application.ExecutablePath) + "\\7z64.dll";
                }
                SevenZip.SevenZipBase.SetLibraryPath(filepath);
            }
            catch{}
        }
        
        private void closeButton_Click(object sender, System.EventArgs e)
        {
			this.Close();
        }
        
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label text has no scheme, so one is added before handing it to the desktop.
            openTarget("http://" + linkLabel.Text);
        }     
        
        /// <summary>
        /// Hands a document or web address to the desktop. Under Mono on Unix a shell-executed
        /// target never reaches it, so xdg-open is started instead.
        /// </summary>
        private void openTarget(string target)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The target is quoted so a path containing spaces reaches xdg-open as one
                // argument.
                ProcessStartInfo info = new ProcessStartInfo("xdg-open", "\"" + target + "\"");
                info.UseShellExecute = false;
                System.Diagnostics.Process.Start(info);
            }
            else
            {
                System.Diagnostics.Process.Start(target);
            }
        }
        
        private void chmButton_Click(object sender, System.EventArgs e)
        {
            // Seeding the dialog with the current text lets it open at the previous choice.
            openFileDialog.FileName = chmTextBox.Text;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                chmTextBox.Text = openFileDialog.FileName;
                // The output defaults to the same path with a .pdf extension, e.g.
                // C:\docs\guide.chm becomes C:\docs\guide.pdf.
                pdfTextBox.Text = Path.ChangeExtension(openFileDialog.FileName, "pdf");
                if (progressBar.Value != 0)
                {
                    progressBar.Value = 0;
                }
            }
        }
        
        private void pdfButton_Click(object sender, System.EventArgs e)
        {
            saveFileDialog.FileName = pdfTextBox.Text;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                pdfTextBox.Text = saveFileDialog.FileName;
            }
        }
        
        private void ConertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing mid-job also disposes the extractor and deletes the temporary directory.
            clearTemp();
        }
        
        public string GetTempDirectory() 
        {
            // GetRandomFileName only produces a name and creates nothing, so the directory is
            // created explicitly below.
            string tempFolder = System.IO.Path.GetRandomFileName();
            tempFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), tempFolder);
            System.IO.Directory.CreateDirectory(tempFolder);
            return tempFolder;
        } 
        
        /// <summary>
        /// Resets every piece of job state and can run repeatedly, because each step first checks
        /// for null or empty. It is called before a job, after it, on Stop and on closing. Delete
        /// failures are swallowed and Temp_Path is still cleared.
        /// </summary>
        private void clearTemp()
        {
            CHM_File = "";

            try
            {
                if (sze != null)
                {
                    sze.Dispose();
                }
                sze = null;
            }
            catch{}

            progressBar.Value = 0;
            progressBar.Maximum = 100;
            HTML_List.Clear();
            HHC_List.Clear();
            progressGroupBox.Text = "Progress";
            if (Temp_Path != "")
            {
                try
                {
                    if(Directory.Exists(Temp_Path))
                    {
                        Directory.Delete(Temp_Path, true);
                    }
                }
                catch{}
                Temp_Path = "";
            }
            Temp_HHC = "";
        }
        
        /// <summary>
        /// Passing false locks all inputs and enables Stop; Stop's enabled state is then what every
        /// pipeline stage reads as "keep going".
        /// </summary>
        public void enableControls(bool b)
        {
            chmTextBox.Enabled = b;
            chmButton.Enabled = b;
            pdfTextBox.Enabled = b;
            pdfButton.Enabled = b;
            convertButton.Enabled = b;
            closeButton.Enabled = b;
            stopButton.Enabled = !b;
            // Covers every checkbox in the options group, so options cannot change while
            // wkhtmltopdf arguments are still being built.
            foreach (Control c in optionsGroupBox.Controls)
            {
                c.Enabled = b;
            }   
        }
        
        private void convertButton_Click(object sender, System.EventArgs e)
        {
            if (chmTextBox.Text == "")
            {
                MessageBox.Show("Please select a CHM file.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (pdfTextBox.Text == "")
            {
                MessageBox.Show("Please input a new PDF file.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!File.Exists(chmTextBox.Text))
            {
                MessageBox.Show("The file \"" + chmTextBox.Text + "\" not exists.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only Yes continues; No and Cancel both abort.
            if (File.Exists(pdfTextBox.Text))
            {
                if (MessageBox.Show("The file \"" + pdfTextBox.Text + "\" already exists, do you want to overwrite it?", "Confirm Message", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            
            // An existing output is deleted before any work starts; if the delete throws, the
            // message is shown and nothing runs.
            if (File.Exists(pdfTextBox.Text))
            {
                try
                {
                    File.Delete(pdfTextBox.Text);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                    return;
                }
            }

            // Re-checking catches a delete that returned without actually removing the file.
            if (File.Exists(pdfTextBox.Text))
            {
                MessageBox.Show("Cannot delete file \"" + pdfTextBox.Text + "\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                return;
            }
            
            // Clears the previous job before a new temporary directory is assigned.
            clearTemp();
            // Controls must be locked first, because Extracting cancels as soon as it sees Stop
            // disabled.
            enableControls(false);
            
            try
            {
                Temp_Path = GetTempDirectory();
                sze = new SevenZipExtractor(chmTextBox.Text);
                try
                {
                    // A failed Check re-enables the controls; the fresh temporary directory stays
                    // until the next clearTemp.
                    if (!sze.Check())
                    {
                        MessageBox.Show("Cannot open file "+ chmTextBox.Text + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                        enableControls(true); 
                        return;               	    
                    }
                    CHM_File = chmTextBox.Text;
                    progressGroupBox.Text = "Progress (extracting)";
                    // Handlers are attached before BeginExtractArchive, which returns immediately;
                    // the rest of the pipeline continues in ExtractionFinished.
                    sze.Extracting += new EventHandler<ProgressEventArgs>(this.Extracting);
                    sze.ExtractionFinished += new EventHandler<EventArgs>(this.ExtractionFinished);
                    sze.BeginExtractArchive(Temp_Path);
                }
                catch (SevenZipArchiveException ex1)
                {
                    MessageBox.Show(ex1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    enableControls(true);
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                enableControls(true);
            }
        }

        /// <summary>
        /// PercentDelta is added to a bar whose Maximum is 100 after clearTemp. Once Stop has been
        /// pressed, Cancel is set so extraction ends early.
        /// </summary>
        void Extracting(object sender, ProgressEventArgs e)
        {
            if(!stopButton.Enabled)
            {
                e.Cancel = true;
                return;
            }
            
            try
            {
                progressBar.Increment(e.PercentDelta);
                progressBar.Refresh();
                // Pumping messages here is what lets a Stop click be handled during extraction.
                Application.DoEvents();
            }
            catch{}
        }
        
        /// <summary>
        /// Stage order matters. getHTMLfiles fills the list and Temp_HHC, which getHHCfiles needs.
        /// Formatting rewrites files in place before conversion, and combining relies on the
        /// numbering chosen during conversion. A stopped job returns at once because Stop has
        /// already cleaned up.
        /// </summary>
        void ExtractionFinished(object sender, EventArgs e)
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                getHTMLfiles();
                getHHCfiles();
                
                if(HTML_List.Count == 0)
                {
                    MessageBox.Show("No HTML content.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    enableControls(true);
                    return;
                }
                
                progressGroupBox.Text = "Progress (formatting)";
                formatHTMLfiles();
                progressGroupBox.Text = "Progress (converting)";
                convertHTMLfiles();
                progressGroupBox.Text = "Progress (combining)";
                combinePDFfiles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, error and mid-stage stop alike, so the temporary files never
                // outlive the job.
                clearTemp();
                enableControls(true);
            }
        }
        
        /// <summary>
        /// Searches the extracted tree recursively. Extensions are compared in lower case, so .HTM
        /// also matches. Any error is swallowed and leaves whatever was collected so far.
        /// </summary>
        private void getHTMLfiles()
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                DirectoryInfo dir = new DirectoryInfo(Temp_Path);
                FileInfo[] thefiles = dir.GetFiles("*", SearchOption.AllDirectories);
                string ext;
                foreach(FileInfo f in thefiles)
                {
                    ext = f.Extension.ToLower();
                    if(ext == ".htm" || ext == ".html")
                    {
                       HTML_List.Add(f.FullName); 
                    }
                    // Only the first .hhc in enumeration order is kept.
                    if(ext == ".hhc" && Temp_HHC == "")
                    {
                       Temp_HHC = f.FullName; 
                    }
                }
            }
            catch
            {
            }
        }
               
        /// <summary>
        /// Scans the .hhc line by line and takes the first Local parameter on each line. Entries
        /// whose resolved path does not exist as a file are skipped; for example, one carrying a
        /// "#section" suffix resolves to no file.
        /// </summary>
        private void getHHCfiles()
        {
            if(Temp_HHC == "")
            {
                return;
            }
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                using (StreamReader objReader = new StreamReader(Temp_HHC))
                {
                    string sLine;
                    while ((sLine = objReader.ReadLine()) != null) 
                    {
                        if(!string.IsNullOrEmpty(sLine))
                        {
                            try
                            {
                                // The marker is 27 characters long. For the line <param
                                // name="Local" value="a/b.htm">, i is 0 and j is 34, so
                                // Substring(27, 7) yields a/b.htm.
                                int i = sLine.IndexOf("<param name=\"Local\" value=\"");
                                int j = -1;
                                if(sLine.Length > i + 27)
                                {
                                    j = sLine.IndexOf("\">", i + 27);
                                }
                                if(i >= 0 && j > 0)
                                {
                                    string p = sLine.Substring(i + 27, j - i - 27);
                                    // The slashes inside the archive become the platform separator
                                    // before the path is joined to Temp_Path.
                                    p = Path.Combine(Temp_Path, p.Replace("/", Path.DirectorySeparatorChar.ToString()));
                                    if(File.Exists(p))
                                    {
                                        HHC_List.Add(p);
                                    }
                                }
                            }
                            catch{}
                        }
                    }
                }
            }
            catch
            {
            }
            // Rebuilds the list with the table-of-contents files first, then every other HTML file
            // in discovery order. E.g. HTML [a,b,c] with TOC [c,a] gives [c,a,b].
            if(HHC_List.Count > 0)
            {
                List<string> tmpList = new List<string>();
                foreach(string s in HHC_List)
                {
                    tmpList.Add(s);
                }
                foreach(string s in HTML_List)
                {
                    if(!HHC_List.Contains(s))
                    {
                        tmpList.Add(s);
                    }
                }
                HTML_List.Clear();
                foreach(string s in tmpList)
                {
                    HTML_List.Add(s);
                }
            }
        }
        
        private void formatHTMLfiles()
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            // The bar's range becomes one step per HTML file.
            progressBar.Value = 0;
            progressBar.Maximum = HTML_List.Count;
            try
            {
                foreach(string f in HTML_List)
                {
                    try
                    {
                        progressBar.Increment(1);
                        progressBar.Refresh();
                        Application.DoEvents();
                    }
                    catch{}
                    formatHTMLfile(f);
                    // Stop is checked after each file, so at most the current file finishes.
                    if(!stopButton.Enabled)
                    {
                        return;
                    }
                }                
            }
            catch
            {
            }
        }
        
        private void formatHTMLfile(string file)
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                // The file is read in the system's default code page and written back as UTF-8.
                string html = File.ReadAllText(file, System.Text.Encoding.Default);
                // The lazy match with Singleline removes each script block separately, even when
                // it spans lines.
                html = Regex.Replace(html, "<script[^>]*?>.*?</script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // Opening anchor tags are removed case-insensitively, while the closing-tag
                // replace below is case-sensitive.
                html = Regex.Replace(html, "<a[^>]*?>", "", RegexOptions.IgnoreCase);
                html = html.Replace("</a>", "");
                File.WriteAllText(file, html, Encoding.UTF8);
            }
            catch
            {
            }
        }
        
        private void convertHTMLfiles()
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            progressBar.Value = 0;
            progressBar.Maximum = HTML_List.Count;
            // Numbering starts at 1, so the third file in HTML_List becomes 3.pdf in Temp_Path.
            int i = 0;
            try
            {
                foreach(string f in HTML_List)
                {
                    try
                    {
                        progressBar.Increment(1);
                        progressBar.Refresh();
                        Application.DoEvents();
                    }
                    catch{}
                    i++;
                    convertHTMLfile(f, i);
                }                
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Runs wkhtmltopdf.exe from the program directory on one HTML file. If the tool is
        /// missing, the message appears and the method returns, which happens once per file. With
        /// defaults the arguments look like  --quiet "...\ch1.htm" "...\1.pdf".
        /// </summary>
        private void convertHTMLfile(string file, int index)
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "wkhtmltopdf.exe");
                if (!File.Exists(info.FileName))
                {
                    MessageBox.Show(this, "Could not convert.", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
	                return;
                }
                info.Arguments = String.Format(
                                            "{0} \"{1}\" \"{2}\"",
                                            getOptions(),
                                            file,
                                            Path.Combine(Temp_Path, index.ToString() + ".pdf"));
                info.CreateNoWindow = true;
                info.ErrorDialog = false;
                info.UseShellExecute = false;
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = false;
                info.RedirectStandardError = true;
                Process process = Process.Start(info);
                try
                {
                    // Raising the priority can fail depending on permissions; the conversion
                    // continues either way.
                    process.PriorityClass = ProcessPriorityClass.High;
                }
                catch{}
                StreamReader sr = process.StandardError;
                // Reading standard error to its end blocks until the tool closes it, and DoEvents
                // keeps the form responsive meanwhile.
                while (sr.ReadLine() != null)
                {
                    Application.DoEvents();
                }
                process.Close();
            }
            catch
            {
            }
        }       
        
        /// <summary>
        /// Appends every page of one numbered PDF to outPdf. A file that conversion did not produce
        /// is silently skipped. Stop can break out between pages.
        /// </summary>
        private void combinePDFfile(PdfDocument outPdf, string pdf)
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                progressBar.Increment(1);
                progressBar.Refresh();
                Application.DoEvents();
            }
            catch{}
            try
            {
                if(File.Exists(pdf))
                {
                    // Import mode is what allows pages of this document to be added to another
                    // one.
                    PdfDocument pdfFile = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
                    for (int i = 0; i < pdfFile.PageCount; i++)
                    {
                        outPdf.AddPage(pdfFile.Pages[i]);
                        Application.DoEvents();
                        if(!stopButton.Enabled)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Rebuilds each name as i.pdf in the same 1-based order convertHTMLfiles used, so PDF
        /// pages follow HTML_List.
        /// </summary>
        private void combinePDFfiles()
        {
            if(!stopButton.Enabled)
            {
                return;
            }
            progressBar.Value = 0;
            progressBar.Maximum = HTML_List.Count;
            PdfDocument outPdf = new PdfDocument();
            int i = 0;
            try
            {
                foreach(string f in HTML_List)
                {
                    i++;
                    combinePDFfile(outPdf, Path.Combine(Temp_Path, i.ToString() + ".pdf"));
                }
            }
            catch
            {
            }
            // Stop during the loop leaves outPdf partial, so it is not saved.
            if(!stopButton.Enabled)
            {
                return;
            }
            try
            {
                // Save writes the combined document to the path from the PDF box.
                outPdf.Save(pdfTextBox.Text);
                MessageBox.Show("Done, successfully converted.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The result is opened only when requested and the file is actually present.
                if(openCheckBox.Checked && File.Exists(pdfTextBox.Text))
                {
                    openTarget(pdfTextBox.Text);
                }
            }
            catch(Exception ex)
            {
                // A failed save removes any partly written output before the error is shown.
                if (File.Exists(pdfTextBox.Text))
                {
                    File.Delete(pdfTextBox.Text);
                }
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }       

        /// <summary>
        /// Builds the wkhtmltopdf switches from the checkboxes. Defaults give " --quiet". With
        /// collate unchecked and grayscale checked the result is " --quiet --no-collate
        /// --grayscale".
        /// </summary>
        private string getOptions()
        {
            string opts = " --quiet";
            if(!collateCheckBox.Checked)
            {
                opts += " --no-collate";
            }
            if(grayscaleCheckBox.Checked)
            {
                opts += " --grayscale";
            }            
            if(lowqualityCheckBox.Checked)
            {
                opts += " --lowquality";
            }            
            if(nobackgroundCheckBox.Checked)
            {
                opts += " --no-background";
            }
            return opts;
        }       

        private void stopButton_Click(object sender, EventArgs e)
        {
            // Disabling Stop first is the signal every stage tests after its next DoEvents.
            // clearTemp then disposes the extractor and deletes the temporary files.
            stopButton.Enabled = false;
            clearTemp();
            enableControls(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog. Stop starts disabled, collate and open-after-conversion start
        /// checked, and the link label text is the address opened on click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConertForm));
            this.chmGroupBox = new System.Windows.Forms.GroupBox();
            this.chmButton = new System.Windows.Forms.Button();
            this.chmTextBox = new System.Windows.Forms.TextBox();
            this.pdfGroupBox = new System.Windows.Forms.GroupBox();
            this.pdfButton = new System.Windows.Forms.Button();
            this.pdfTextBox = new System.Windows.Forms.TextBox();
            this.convertButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.openCheckBox = new System.Windows.Forms.CheckBox();
            this.nobackgroundCheckBox = new System.Windows.Forms.CheckBox();
            this.lowqualityCheckBox = new System.Windows.Forms.CheckBox();
            this.grayscaleCheckBox = new System.Windows.Forms.CheckBox();
            this.collateCheckBox = new System.Windows.Forms.CheckBox();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.progressGroupBox = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.stopButton = new System.Windows.Forms.Button();
            this.chmGroupBox.SuspendLayout();
            this.pdfGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.progressGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // chmGroupBox
            // 
            this.chmGroupBox.Controls.Add(this.chmButton);
            this.chmGroupBox.Controls.Add(this.chmTextBox);
            this.chmGroupBox.Location = new System.Drawing.Point(12, 12);
            this.chmGroupBox.Name = "chmGroupBox";
            this.chmGroupBox.Size = new System.Drawing.Size(380, 56);
            this.chmGroupBox.TabIndex = 0;
            this.chmGroupBox.TabStop = false;
            this.chmGroupBox.Text = "CHM File";
            // 
            // chmButton
            // 
            this.chmButton.Location = new System.Drawing.Point(287, 19);
            this.chmButton.Name = "chmButton";
            this.chmButton.Size = new System.Drawing.Size(75, 23);
            this.chmButton.TabIndex = 2;
            this.chmButton.Text = "Browse";
            this.chmButton.UseVisualStyleBackColor = true;
            this.chmButton.Click += new System.EventHandler(this.chmButton_Click);
            // 
            // chmTextBox
            // 
            this.chmTextBox.Location = new System.Drawing.Point(16, 20);
            this.chmTextBox.Name = "chmTextBox";
            this.chmTextBox.Size = new System.Drawing.Size(256, 21);
            this.chmTextBox.TabIndex = 0;
            // 
            // pdfGroupBox
            // 
            this.pdfGroupBox.Controls.Add(this.pdfButton);
            this.pdfGroupBox.Controls.Add(this.pdfTextBox);
            this.pdfGroupBox.Location = new System.Drawing.Point(12, 74);
            this.pdfGroupBox.Name = "pdfGroupBox";
            this.pdfGroupBox.Size = new System.Drawing.Size(380, 56);
            this.pdfGroupBox.TabIndex = 1;
            this.pdfGroupBox.TabStop = false;
            this.pdfGroupBox.Text = "PDF File";
            // 
            // pdfButton
            // 
            this.pdfButton.Location = new System.Drawing.Point(287, 20);
            this.pdfButton.Name = "pdfButton";
            this.pdfButton.Size = new System.Drawing.Size(75, 23);
            this.pdfButton.TabIndex = 2;
            this.pdfButton.Text = "Save As";
            this.pdfButton.UseVisualStyleBackColor = true;
            this.pdfButton.Click += new System.EventHandler(this.pdfButton_Click);
            // 
            // pdfTextBox
            // 
            this.pdfTextBox.Location = new System.Drawing.Point(16, 20);
            this.pdfTextBox.Name = "pdfTextBox";
            this.pdfTextBox.Size = new System.Drawing.Size(256, 21);
            this.pdfTextBox.TabIndex = 0;
            // 
            // convertButton
            // 
            this.convertButton.Location = new System.Drawing.Point(155, 336);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(75, 23);
            this.convertButton.TabIndex = 2;
            this.convertButton.Text = "Convert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(317, 336);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Controls.Add(this.openCheckBox);
            this.optionsGroupBox.Controls.Add(this.nobackgroundCheckBox);
            this.optionsGroupBox.Controls.Add(this.lowqualityCheckBox);
            this.optionsGroupBox.Controls.Add(this.grayscaleCheckBox);
            this.optionsGroupBox.Controls.Add(this.collateCheckBox);
            this.optionsGroupBox.Location = new System.Drawing.Point(12, 136);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(380, 130);
            this.optionsGroupBox.TabIndex = 4;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Options";
            // 
            // openCheckBox
            // 
            this.openCheckBox.AutoSize = true;
            this.openCheckBox.Checked = true;
            this.openCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.openCheckBox.Location = new System.Drawing.Point(16, 108);
            this.openCheckBox.Name = "openCheckBox";
            this.openCheckBox.Size = new System.Drawing.Size(264, 16);
            this.openCheckBox.TabIndex = 4;
            this.openCheckBox.Text = "Open generated PDF file after conversion";
            this.openCheckBox.UseVisualStyleBackColor = true;
            // 
            // nobackgroundCheckBox
            // 
            this.nobackgroundCheckBox.AutoSize = true;
            this.nobackgroundCheckBox.Location = new System.Drawing.Point(16, 86);
            this.nobackgroundCheckBox.Name = "nobackgroundCheckBox";
            this.nobackgroundCheckBox.Size = new System.Drawing.Size(162, 16);
            this.nobackgroundCheckBox.TabIndex = 3;
            this.nobackgroundCheckBox.Text = "Do not print background";
            this.nobackgroundCheckBox.UseVisualStyleBackColor = true;
            // 
            // lowqualityCheckBox
            // 
            this.lowqualityCheckBox.AutoSize = true;
            this.lowqualityCheckBox.Location = new System.Drawing.Point(16, 64);
            this.lowqualityCheckBox.Name = "lowqualityCheckBox";
            this.lowqualityCheckBox.Size = new System.Drawing.Size(354, 16);
            this.lowqualityCheckBox.TabIndex = 2;
            this.lowqualityCheckBox.Text = "Low quality, useful to shrink the result document space";
            this.lowqualityCheckBox.UseVisualStyleBackColor = true;
            // 
            // grayscaleCheckBox
            // 
            this.grayscaleCheckBox.AutoSize = true;
            this.grayscaleCheckBox.Location = new System.Drawing.Point(16, 42);
            this.grayscaleCheckBox.Name = "grayscaleCheckBox";
            this.grayscaleCheckBox.Size = new System.Drawing.Size(294, 16);
            this.grayscaleCheckBox.TabIndex = 1;
            this.grayscaleCheckBox.Text = "Grayscale, PDF will be generated in grayscale";
            this.grayscaleCheckBox.UseVisualStyleBackColor = true;
            // 
            // collateCheckBox
            // 
            this.collateCheckBox.AutoSize = true;
            this.collateCheckBox.Checked = true;
            this.collateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.collateCheckBox.Location = new System.Drawing.Point(16, 20);
            this.collateCheckBox.Name = "collateCheckBox";
            this.collateCheckBox.Size = new System.Drawing.Size(246, 16);
            this.collateCheckBox.TabIndex = 0;
            this.collateCheckBox.Text = "Collate when printing multiple copies";
            this.collateCheckBox.UseVisualStyleBackColor = true;
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(10, 341);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(101, 12);
            this.linkLabel.TabIndex = 5;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "www.help-converter.example";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // progressGroupBox
            // 
            this.progressGroupBox.Controls.Add(this.progressBar);
            this.progressGroupBox.Location = new System.Drawing.Point(12, 272);
            this.progressGroupBox.Name = "progressGroupBox";
            this.progressGroupBox.Size = new System.Drawing.Size(380, 56);
            this.progressGroupBox.TabIndex = 6;
            this.progressGroupBox.TabStop = false;
            this.progressGroupBox.Text = "Progress";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, 20);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(346, 23);
            this.progressBar.TabIndex = 0;
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "chm";
            this.openFileDialog.Filter = "CHM files (*.chm)|*.chm";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "pdf";
            this.saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
            // 
            // stopButton
            // 
            this.stopButton.Enabled = false;
            this.stopButton.Location = new System.Drawing.Point(236, 336);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(75, 23);
            this.stopButton.TabIndex = 7;
            this.stopButton.Text = "Stop";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // ConertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 371);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.progressGroupBox);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.convertButton);
            this.Controls.Add(this.pdfGroupBox);
            this.Controls.Add(this.chmGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConertForm";
            this.Text = "CHM to PDF";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConertForm_FormClosing);
            this.chmGroupBox.ResumeLayout(false);
            this.chmGroupBox.PerformLayout();
            this.pdfGroupBox.ResumeLayout(false);
            this.pdfGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.progressGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
