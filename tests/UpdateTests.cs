/*
 * Tests the update check against a local HTTP server process reached through the proxy settings.
 * Site starts that server with python3 and reads its port from the server's first output line.
 * WithSettings writes chosen values under the tool's per-user registry key and afterwards restores
 * the earlier values, deleting those that were absent. The UI tests call UpdateForm.VerifyUpdates
 * and then run a plain form's message loop inside Ui.Run, answer dialogs from ticks, and close
 * that form to end the run. The remaining tests call CheckForUpdates directly and cover the three
 * answers to the first-start question.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.CommonForms;
using Xunit;

namespace WellaFen.RennoVik.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// A full path that includes the hive name, as Registry.GetValue and SetValue expect;
        /// SetValue strips the hive before calling OpenSubKey.
        /// </summary>
        private const string Key = @"HKEY_CURRENT_USER\Software\WellaFen\RennoVik";

        [Fact]
        public void FindsNewerVersionDownloadsItAndStartsTheInstaller()
        {
            string ran = Path.Combine(Path.GetTempPath(), "RennoVik.v9.0.0.0.exe.ran");
            // The marker name is built from the offered version and deleted first, so only output
            // from this run counts.
            File.Delete(ran);
            using (Site site = new Site("9.0.0.0"))
            {
                WithSettings(CheckDueThrough(site), () =>
                {
                    string newVersion = null;
                    // The plain form stands for the tool's window that MainEntry would show.
                    Form tool = new Form();
                    // The plain form's Application.Run keeps a message loop on the UI thread, so
                    // ticks keep arriving until tool is closed.
                    Ui.Run(() => { UpdateForm.VerifyUpdates(); Application.Run(tool); }, () =>
                    {
                        UpdateForm form = Ui.Find<UpdateForm>();
                        if (form != null && newVersion == null)
                        {
                            // Finds the label whose text is the offered version; if none exists,
                            // reading Text throws and the run fails.
                            newVersion = Ui.Control<Label>(form, "9.0.0.0").Text;
                            Ui.Click<UpdateForm>("Now");
                        }
                        else if (form == null && File.Exists(ran) && new FileInfo(ran).Length > 0)
                            tool.Close();
                    }, 30000);
                    // Waits up to about 5 seconds for LastCheckUpdate, which CheckDueThrough
                    // removed before the run.
                    for (int i = 0; i < 100 && Registry.GetValue(Key, "LastCheckUpdate", null) == null; i++)
                        Thread.Sleep(50);
                    Assert.Equal("9.0.0.0", newVersion);
                    Assert.Contains("installer ran", File.ReadAllText(ran));
                    Assert.NotNull(Registry.GetValue(Key, "LastCheckUpdate", null));
                });
            }
        }

        [Fact]
        public void GotoWebsiteAfterFailedDownloadOpensTheDownloadsPage()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("RENNOVIK_OPENER_LOG", log);
            // Not in a using block, because the tick disposes it early to make the download fail.
            Site site = new Site("9.0.0.0");
            try
            {
                WithSettings(CheckDueThrough(site), () =>
                {
                    Form tool = new Form();
                    bool pressed = false;
                    Ui.Run(() => { UpdateForm.VerifyUpdates(); Application.Run(tool); }, () =>
                    {
                        if (Ui.Find<UpdateForm>() != null && !pressed)
                        {
                            // The site goes away after its offer, so the download fails.
                            site.Dispose();
                            // Stays false until a visible Now button was found and clicked, so the
                            // press is retried on later ticks.
                            pressed = Ui.Click<UpdateForm>("Now");
                        }
                        // A box telling that the site could not be opened is answered too.
                        else if (pressed && !Ui.Click<DetailMessageBox>("Goto Website") && !Ui.Click<DetailMessageBox>("OK") && Ui.Find<UpdateForm>() == null)
                            tool.Close();
                    }, 30000);
                });
            }
            finally
            {
                // A second Dispose does no harm: the process has already exited, so only
                // WaitForExit runs.
                site.Dispose();
            }
            // The opener runs on its own.
            for (int i = 0; i < 100 && new FileInfo(log).Length == 0; i++)
                Thread.Sleep(50);
            // Trim drops surrounding whitespace, such as a trailing newline written by the opener.
            Assert.Equal("http://www.wellafen.example/downloads", File.ReadAllText(log).Trim());
        }

        [Fact]
        public void CheckForUpdatesReportsUpToDateAndUnreachableSite()
        {
            // CheckForUpdates takes this settings object directly, so this test touches no
            // registry values.
            UserSettings settings = Program.UserSettings.CreateWriteInstance();
            settings.UseProxy = true;
            settings.ProxyServer = "127.0.0.1";
            settings.ProxyTimeout = 10;
            using (Site site = new Site("1.0.0.0"))
            {
                settings.ProxyPort = site.Port;
                Assert.Equal(CheckUpdateStatus.UpToDate, UpdateForm.CheckForUpdates(settings).Status);
            }
            // Nothing is expected to listen on port 1, so the check must report Error with a
            // non-empty Info text.
            settings.ProxyPort = 1;
            AppUpdaterStatus status = UpdateForm.CheckForUpdates(settings);
            Assert.Equal(CheckUpdateStatus.Error, status.Status);
            Assert.NotEmpty(status.Info);
        }

        [Theory]
        [InlineData("Yes", true, BooleanEx.Yes)]
        [InlineData("No", false, BooleanEx.No)]
        [InlineData("Ask me later", false, BooleanEx.Undefined)]
        public void FirstStartAsksWhetherToDetectUpdates(string answer, bool enabled, BooleanEx kept)
        {
            // A null value deletes EnableAutoUpdates, which makes the call treat this as a first
            // start and ask.
            WithSettings(new Dictionary<string, object> { { "EnableAutoUpdates", null } }, () =>
            {
                // Starts as the opposite of the expected value, so the assertion fails unless the
                // call actually set it.
                bool result = !enabled;
                // Click returns false on ticks before the box is visible, so the answer is given
                // once the box appears.
                Ui.Run(() => result = UpdateForm.IsAutoUpdatesEnabled(true), () => Ui.Click<DetailMessageBox>(answer));
                Assert.Equal(enabled, result);
                Assert.Equal(kept, Program.UserSettings.EnableAutoUpdates);
            });
        }

        /// <summary>
        /// The stand-in download site (stubs/updatesite/server.py) on 127.0.0.1, stopped on
        /// Dispose and after a minute at the latest.
        /// </summary>
        private sealed class Site : IDisposable
        {
            private readonly Process process;

            public Site(string version)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Climbs from the output folder to the first ancestor containing stubs.
                // Path.GetDirectoryName of a path ending in '/' returns that same folder, so the
                // slash is trimmed first or the loop would not climb.
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "updatesite", "server.py") + "\" 0 " + version + " 60")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // Blocks until the server prints its first line, which must be the port number.
                Port = short.Parse(process.StandardOutput.ReadLine());
            }

            public short Port { get; private set; }

            public void Dispose()
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Settings under which the update check is due and reaches site.
        /// </summary>
        private static Dictionary<string, object> CheckDueThrough(Site site)
        {
            // The port is cast to int so Registry.SetValue stores a DWORD rather than a string. A
            // null LastCheckUpdate deletes the value, which makes the check due.
            return new Dictionary<string, object>
            {
                { "EnableAutoUpdates", "Yes" }, { "LastCheckUpdate", null }, { "UseProxy", "True" },
                { "ProxyServer", "127.0.0.1" }, { "ProxyPort", (int)site.Port }, { "ProxyTimeout", 10 },
            };
        }

        /// <summary>
        /// Runs body with the given registry settings (null = none) and puts the old ones back.
        /// </summary>
        private static void WithSettings(Dictionary<string, object> values, Action body)
        {
            Dictionary<string, object> saved = new Dictionary<string, object>();
            try
            {
                foreach (KeyValuePair<string, object> pair in values)
                {
                    // Saved before being overwritten; an absent value is saved as null and so is
                    // deleted on restore. If a write throws, only the keys reached so far are
                    // restored.
                    saved[pair.Key] = Registry.GetValue(Key, pair.Key, null);
                    SetValue(pair.Key, pair.Value);
                }
                body();
            }
            finally
            {
                foreach (KeyValuePair<string, object> pair in saved)
                    SetValue(pair.Key, pair.Value);
            }
        }

        private static void SetValue(string name, object value)
        {
            // OpenSubKey returns null when the key is missing, and DeleteValue with false does not
            // throw when the value is missing, so deleting is a no-op in both cases.
            if (value != null)
                Registry.SetValue(Key, name, value);
            else
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key.Substring(Key.IndexOf('\\') + 1), true))
                    key?.DeleteValue(name, false);
        }
    }
}
