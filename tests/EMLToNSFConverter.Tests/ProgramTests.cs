/*
 * Starts the built programs under mono, each from a fresh copy of its output folder, and checks
 * what they leave behind in files, in the saved config and in the log. The constructor and Dispose
 * both call Setup.Reset, so each test begins and ends from the same Setup state. Every process
 * that Start launches is recorded, so Dispose can kill any still running. CopyOf builds each copy
 * without the old log or first-run marker. MainWindowsStarted counts the main windows a run has
 * opened by counting a banner in its log.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace EMLToNSFConverter.Tests
{
    /// <summary>The two programs started as a user starts them, each from a copy of its output folder.</summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Holds every process Start launched. Dispose kills those still running, because the
        /// second-copy test leaves both copies open.
        /// </summary>
        private readonly List<Process> started = new List<Process>();

        public ProgramTests()
        {
            Setup.Reset();
        }

        public void Dispose()
        {
            // HasExited is checked first because Kill raises an exception on a process that has
            // already exited.
            foreach (Process process in started)
                if (!process.HasExited)
                    process.Kill();
            Setup.Reset();
        }

        private static string CopyOf(string project)
        {
            // Each call gives a new folder, so tests never share a copy.
            string copy = Gui.TempFolder();
            string output = Path.Combine(Gui.Root, project, "bin", "Debug", "net48");
            // What a run left beside the program (its log, its first-run marker) stays behind, and
            // its config starts again from the project's App.config, whatever a run saved there.
            foreach (string file in Directory.GetFiles(output, "*", SearchOption.AllDirectories).Where(file => !file.EndsWith(".log") && !file.EndsWith("LNPrerequisite.txt")))
            {
                // Keeps the file's path relative to the output folder: for output ".../net48" and
                // file ".../net48/x86/a.dll" the target is copy + "x86/a.dll". The +1 drops the
                // separator.
                string target = Path.Combine(copy, file.Substring(output.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Only the .exe.config file is swapped for the project's App.config. Every other
                // file is copied byte for byte.
                File.Copy(file.EndsWith(".exe.config") ? Path.Combine(Gui.Root, project, "App.config") : file, target);
            }
            return copy;
        }

        private Process Start(string folder, string program)
        {
            // The working directory is the copy, so any path the program resolves relative to it
            // points into that copy.
            Process process = Process.Start(new ProcessStartInfo("mono", program) { WorkingDirectory = folder, UseShellExecute = false });
            started.Add(process);
            return process;
        }

        private static int MainWindowsStarted(string log)
        {
            if (!File.Exists(log))
                return 0;
            // FileShare.ReadWrite lets the log be read while the running program still has it open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { "MACHINE INFORMATION" }, StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void FirstStartTakesTheNotesFolderFromTheRegistryCopiesTheSupportFilesAndRegisters()
        {
            string app = CopyOf("EMLToNSFConverter");
            // The two files hold different text, so the assertions below can tell which one
            // arrived in the Notes folder.
            File.WriteAllText(Path.Combine(app, "lcppn.dll"), "support");
            File.WriteAllText(Path.Combine(app, "PrinoVexLNWriter.dll"), "writer");
            string notes = Gui.TempFolder();
            Setup.NotesProgramFolder(notes);
            Start(app, "EMLToNSFConverter.exe");
            // The marker appearing is the sign that first-run work has finished. The other checks
            // are made only after it exists.
            Assert.True(Gui.WaitFor(() => File.Exists(Path.Combine(app, "LNPrerequisite.txt"))));
            Assert.Equal("support", File.ReadAllText(Path.Combine(notes, "lcppn.dll")));
            Assert.Equal("writer", File.ReadAllText(Path.Combine(notes, "PrinoVexLNWriter.dll")));
            KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(Path.Combine(app, "EMLToNSFConverter.exe")).AppSettings.Settings;
            Assert.Equal(notes, settings["LotusNotesPath"].Value);
            Assert.Equal("false", settings["IsFirstRun"].Value);
            // The registration is checked as a recorded silent regsvr32 call on the writer's path
            // inside the Notes folder.
            Assert.Contains("regsvr32.exe /s " + Path.Combine(notes, "PrinoVexLNWriter.dll"), Gui.StubCalls());
        }

        [Fact]
        public void ASecondCopyStopsAtItsAlertWithoutAMainWindow()
        {
            string app = CopyOf("EMLToNSFConverter");
            // An existing marker means this start is not a first run.
            File.WriteAllText(Path.Combine(app, "LNPrerequisite.txt"), "");
            string log = Path.Combine(app, "EMLToNSFConverter.log");
            Start(app, "EMLToNSFConverter.exe");
            Assert.True(Gui.WaitFor(() => MainWindowsStarted(log) == 1));
            Process second = Start(app, "EMLToNSFConverter.exe");
            // A fixed five-second wait: the second copy must still be running and must have logged
            // no second banner.
            Thread.Sleep(5000);
            Assert.False(second.HasExited);
            Assert.Equal(1, MainWindowsStarted(log));
        }

        [Theory]
        [InlineData("Lotus.NotesSession.6.5", "6.5")]
        [InlineData("Lotus.NotesSession.6.53", "6.53")]
        [InlineData("Lotus.NotesSession.7.0", "7.0")]
        [InlineData(null, "Default")]
        public void InteropReaderCopiesTheInteropOfTheRegisteredVersion(string registered, string version)
        {
            string app = Gui.TempFolder();
            File.Copy(Path.Combine(Gui.Root, "LotusNotesInteropReader/bin/Debug/net48/LotusNotesInteropReader.exe"), Path.Combine(app, "LotusNotesInteropReader.exe"));
            foreach (string folder in new[] { "6.5", "6.53", "7.0", "Default" })
            {
                Directory.CreateDirectory(Path.Combine(app, "Assembly", folder));
                // Each folder's Interop.Domino.dll holds the folder's name, so the copied file's
                // text shows which version was chosen.
                File.WriteAllText(Path.Combine(app, "Assembly", folder, "Interop.Domino.dll"), folder);
            }
            File.WriteAllText(Path.Combine(app, "Interop.Domino.dll"), "an older copy");
            // A null version registers no COM class, and the expected result is then the Default
            // folder's copy.
            Setup.ComClass("Lotus.NotesSession", registered != null, registered);
            Start(app, "LotusNotesInteropReader.exe").WaitForExit();
            Assert.Equal(version, File.ReadAllText(Path.Combine(app, "Interop.Domino.dll")));
        }
    }
}
