/*
 * Runs the updater end to end against a local HTTP server. A class fixture serves the stub update
 * site with Python's http.server. Each test makes a fresh temp program folder holding the shipped
 * KzVersion.txt and makes it the current directory. It then drives CommonMethod or FrmUpdate and
 * reads back the files written there. Two tests point a version at a local file site instead, to
 * check that paths outside the folder are refused and that a failed download leaves the installed
 * file alone.
 */
using KzUpdate;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace KzTests
{
    // Serves stubs/update-server on the port that App.config names, as the README does.
    public class UpdateServer : IDisposable
    {
        private readonly Process server;

        public UpdateServer()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder until a parent holds stubs; if none does, root
            // becomes null and the next pass throws.
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs")))
                root = root.Parent;
            // Only the port of UpdateXmlUrl is taken here. The stub folder becomes the server
            // root, so the URL's path must name a file in it for the wait below to succeed.
            var url = new Uri(ConfigurationManager.AppSettings["UpdateXmlUrl"]);
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + url.Port + " --bind 127.0.0.1 --directory "
                + Path.Combine(root.FullName, "stubs", "update-server")) { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, about 10 seconds in all, and returns at the
            // first successful request; if none succeeds the constructor still returns without
            // error.
            for (int i = 0; i < 100; i++)
            {
                try { WebRequest.Create(url).GetResponse().Close(); return; }
                catch (WebException) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
        }
    }

    /// <summary>
    /// IClassFixture gives the whole class one UpdateServer, so all its tests share a single server
    /// process that is killed after the last one.
    /// </summary>
    public class UpdateTests : IClassFixture<UpdateServer>
    {
        // A new program folder with the shipped KzVersion.txt, made the current folder as when the program starts in it.
        private static string NewProgramFolder()
        {
            // A random name under the temp folder keeps each test's files apart from the others.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KzVersion.txt"), Path.Combine(folder, "KzVersion.txt"));
            // The current directory is process-wide, so this must run before CommonMethod or
            // FrmUpdate is used and tests that call it must not run at the same time.
            Directory.SetCurrentDirectory(folder);
            return folder;
        }

        private static string Read(string folder, params string[] path)
        {
            // Trim drops any trailing line break, so comparisons use the bare text.
            return File.ReadAllText(Path.Combine(folder, Path.Combine(path))).Trim();
        }

        [Fact]
        public void ListsAllThenTheVersionsNewerThanTheInstalledOne()
        {
            NewProgramFolder();
            string currentVersion;
            var list = new CommonMethod().IsUpdate(out currentVersion);
            Assert.Equal("V1.0.0", currentVersion);
            // All comes first, then the versions newer than V1.0.0, newest first; the installed
            // version itself is not listed.
            Assert.Equal(new[] { "全部", "V1.0.3", "V1.0.2", "V1.0.1" }, list.Select(item => item.Title));
        }

        [Fact]
        public void UpdatesToOneVersionIntoTheProgramFolder()
        {
            var folder = NewProgramFolder();
            string currentVersion;
            var commonMethod = new CommonMethod();
            var version = commonMethod.IsUpdate(out currentVersion).Single(item => item.Title == "V1.0.2");
            var prog = new ProgressBar();
            var lb = new Label();
            // StartUpdate has finished its work on return, since the asserts right after it read
            // the written files.
            commonMethod.StartUpdate(version, prog, lb);
            Assert.Equal("V1.0.2", Read(folder, "KzVersion.txt"));
            Assert.Equal("KzPlugin V1.0.2", Read(folder, "Plugins", "KzPlugin.txt"));
            Assert.Equal(prog.Maximum, prog.Value);
            // Full progress shows as two decimals, 100.00%.
            Assert.Equal("100.00%", lb.Text);
        }

        [Fact]
        public void AllFromTheFormAppliesEveryVersionUpToTheNewest()
        {
            var folder = NewProgramFolder();
            using (var form = new FrmUpdate())
            {
                // Show raises Load, which fills the list and the current version label.
                form.Show();
                Assert.Equal("当前版本：V1.0.0", form.lblCurrentVersion.Text);
                // Index 1 is the newest version, and selecting it fills the description.
                form.cmbVersion.SelectedIndex = 1;
                Assert.Equal("V1.0.3：修正会员支付", form.txtDescribtion.Text);
                // Index 0 is All, so the click applies V1.0.1, V1.0.2 and V1.0.3 in that order,
                // leaving V1.0.3 installed.
                form.cmbVersion.SelectedIndex = 0;
                form.btnUpdate.PerformClick();
            }
            Assert.Equal("V1.0.3", Read(folder, "KzVersion.txt"));
            Assert.Equal("KzPlugin V1.0.3", Read(folder, "Plugins", "KzPlugin.txt"));
        }

        [Fact]
        public void RefusesAFileOutsideTheProgramFolder()
        {
            var folder = NewProgramFolder();
            var site = Directory.CreateDirectory(Path.Combine(folder, "site")).FullName;
            var outside = Path.GetRandomFileName();
            // config.txt names one path per line; ..\ plus a random name points into the temp
            // folder, one level above the program folder.
            File.WriteAllText(Path.Combine(site, "config.txt"), "..\\" + outside + "\r\n");
            // A file URI to the local site folder, so this test does not use the server.
            var version = new XmlNodeItem { Url = new Uri(site).AbsoluteUri };
            var e = Assert.Throws<InvalidDataException>(() => new CommonMethod().StartUpdate(version, new ProgressBar(), new Label()));
            Assert.StartsWith("File path is outside the program folder: ", e.Message);
            // The path is refused before anything is written, so no file with that name appears in
            // the temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), outside)));
        }

        [Fact]
        public void KeepsTheInstalledFileWhenItsDownloadFails()
        {
            var folder = NewProgramFolder();
            var site = Directory.CreateDirectory(Path.Combine(folder, "site")).FullName;
            // The site lists KzVersion.txt but does not hold it, so the download fails with a
            // WebException.
            File.WriteAllText(Path.Combine(site, "config.txt"), "KzVersion.txt\r\n");
            var version = new XmlNodeItem { Url = new Uri(site).AbsoluteUri };
            Assert.Throws<WebException>(() => new CommonMethod().StartUpdate(version, new ProgressBar(), new Label()));
            // The installed file still reads V1.0.0, so the failed download neither truncated nor
            // replaced it.
            Assert.Equal("V1.0.0", Read(folder, "KzVersion.txt"));
        }
    }
}
