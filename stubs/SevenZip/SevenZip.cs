// Stand-in for SevenZipSharp, which no package registry serves here and whose native 7-Zip
// library cannot load on Linux. It holds only the members ConertForm calls and hands the real
// work to the 7z program (Debian's p7zip-full), found on PATH.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        /// <summary>
        /// The 7z program loads no library, so there is nothing to set.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }
    }

    public class SevenZipArchiveException : Exception
    {
        public SevenZipArchiveException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public sealed class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(byte percentDelta)
        {
            PercentDelta = percentDelta;
        }

        /// <summary>
        /// The percent of the work done since the last event.
        /// </summary>
        public byte PercentDelta { get; private set; }

        /// <summary>
        /// A handler sets this to end the extraction.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public sealed class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string archiveFullName;
        // Events are raised on the thread that created the extractor, so handlers may touch
        // the form that created it.
        private readonly SynchronizationContext context;

        public event EventHandler<ProgressEventArgs> Extracting;
        public event EventHandler<EventArgs> ExtractionFinished;

        public SevenZipExtractor(string archiveFullName)
        {
            this.archiveFullName = archiveFullName;
            context = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        /// <summary>
        /// Tests the archive: false when 7z cannot open it or finds it damaged.
        /// </summary>
        public bool Check()
        {
            using (Process p = start7z("t -bso0 -bse0 -bsp0"))
            {
                p.WaitForExit();
                return p.ExitCode == 0;
            }
        }

        /// <summary>
        /// Starts extracting all files into the directory and returns at once. A handler that
        /// cancels abandons the extraction: 7z is ended and the directory removed.
        /// </summary>
        public void BeginExtractArchive(string directory)
        {
            Process p = start7z("x -y -bso0 -bse0 -bsp1 \"-o" + directory + "\"");
            Thread t = new Thread(() => extract(p, directory));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Only the 7z program opens the archive, and it closes it when it ends, so nothing is
        /// held here.
        /// </summary>
        public void Dispose()
        {
        }

        private Process start7z(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("7z", arguments + " -- \"" + archiveFullName + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            try
            {
                return Process.Start(info);
            }
            catch (Win32Exception ex)
            {
                throw new SevenZipArchiveException("Cannot run 7z: " + ex.Message, ex);
            }
        }

        private void extract(Process p, string directory)
        {
            // 7z redraws its progress in place, as "  42%" followed by backspaces, so the
            // percent is the number read just before each '%'.
            int done = 0;
            int number = -1;
            bool cancelled = false;
            int c;
            while (!cancelled && (c = p.StandardOutput.Read()) != -1)
            {
                if (c >= '0' && c <= '9')
                {
                    number = (number < 0 ? 0 : number * 10) + (c - '0');
                    continue;
                }
                if (c == '%' && number > done && number <= 100)
                {
                    cancelled = !progress(number - done);
                    done = number;
                }
                number = -1;
            }
            if (cancelled)
            {
                try
                {
                    p.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            }
            p.WaitForExit();
            if (!cancelled && p.ExitCode == 0 && done < 100)
            {
                cancelled = !progress(100 - done);
            }
            p.Dispose();
            if (cancelled && Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
            raise(() => ExtractionFinished?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Raises Extracting, and tells whether the extraction goes on.
        /// </summary>
        private bool progress(int delta)
        {
            ProgressEventArgs e = new ProgressEventArgs((byte)delta);
            return raise(() => Extracting?.Invoke(this, e)) && !e.Cancel;
        }

        private bool raise(Action action)
        {
            try
            {
                context.Send(state => action(), null);
                return true;
            }
            catch (InvalidOperationException)
            {
                // The form that would handle the event is gone.
                return false;
            }
        }
    }
}
