/*
 * Writes a timestamped text log to a file beside the executing assembly, through one shared
 * instance created on the first Instance() call. The constructor creates or truncates the file and
 * writes a version header. If opening fails, writer stays null and every Write call does nothing.
 */
using System;
using System.IO;
using System.Reflection;

namespace IxtaTo.Log
{
    public class Logging
    {
        static Logging instance;
        StreamWriter writer;
        /// <summary>
        /// Gibt die Singletoninstanz
        /// </summary>
        public static Logging Instance()
        {
            if (instance == null)
            {
                instance = new Logging();
            }
            return instance;
        }
        /// <summary>
        /// private Konstruktor -> Öffnet Textdatei an der Anwendungslokation
        /// </summary>
        private Logging()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            // Keeps the path up to and including the last separator, e.g. C:\app\x.dll gives
            // C:\app\ plus the log name.
            string fileName = location.Substring(0, location.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "IxtaTowork.log.txt";
            try
            {
                // FileMode.Create empties any earlier log on each run; FileShare.None keeps other
                // openers out while it is held.
                writer = new StreamWriter(File.Open(
                                               fileName, FileMode.Create,
                                               FileAccess.ReadWrite, FileShare.None));
                writer.WriteLine("IxtaTowork Log - " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
            catch
            {
            }
        }
        /// <summary>
        /// Schreibt in die Log-Datei
        /// </summary>
        public void Write(string text)
        {
            if (writer != null)
            {
                // Only the time of day is written, with no date.
                writer.WriteLine(DateTime.Now.ToLongTimeString() + " " + text);
                // Flushing each line puts entries on disk even though the writer is never closed.
                writer.Flush();
            }
        }
        /// <summary>
        /// Schreibt Exception in die Log-Datei
        /// </summary>
        public void Write(string text, Exception e)
        {
            if (writer != null)
            {
                // The two header lines get timestamps; the exception details follow untimestamped,
                // with a blank line as separator.
                Write(text);
                Write("EXCEPTION AUFGETRETEN:");
                writer.WriteLine(e.Message);
                writer.WriteLine(e.Source);
                writer.WriteLine(e.StackTrace);
                writer.WriteLine();
                writer.Flush();
            }
        }
    }
}
