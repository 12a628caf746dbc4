/*
 * Integration tests that open the real main window, work it through its private controls, and
 * check its counters, the downloaded files, the patched GPX file and the registry. Each test gets
 * a fresh temporary folder and a local HTTP server on a free port, both removed in Dispose.
 * Clicking GO returns before the run ends, so tests pump messages until GO is enabled again,
 * through Finish or PumpUntil. The gate lets a test hold server answers to catch a run midway, and
 * the requests counter shows how far it got.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GeoImgLoader.Tests
{
	// Drives MainForm as Program starts it: its buttons are clicked, and its private controls read by
	// reflection. Images come from an HttpListener on localhost.
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// Must match the key MainForm uses for the remembered paths, under the current user's
		/// hive.
		/// </summary>
		private const string RegistryKeyName = @"Software\Dalveren\GeoImgLoader";
		/// <summary>
		/// Random temporary folder that holds the GPX file, its patched copy and the output folder;
		/// Dispose deletes it with all its contents.
		/// </summary>
		private readonly string folder;
		private readonly string outFolder;
		private readonly string baseUrl;
		// The file name that the links to the test server start with.
		private readonly string localPrefix;
		private readonly HttpListener server;
		/// <summary>
		/// Starts signalled, so answers go out at once; Reset holds every answer in Serve until
		/// Set.
		/// </summary>
		private readonly ManualResetEvent gate = new ManualResetEvent(true);
		/// <summary>
		/// Counted before the gate, so a held request is already counted.
		/// </summary>
		private int requests;
		private MainForm form;

		public MainFormTests()
		{
			this.folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			this.outFolder = Path.Combine(this.folder, "out");
			Directory.CreateDirectory(this.outFolder);
			// Binding port 0 lets the system pick a free port, which is then released for
			// HttpListener to claim.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			this.baseUrl = "http://localhost:" + port + "/";
			this.localPrefix = "localhost_" + port + "_";
			free.Stop();
			this.server = new HttpListener();
			this.server.Prefixes.Add(this.baseUrl);
			this.server.Start();
			// A background thread, so a Serve loop blocked on the gate never keeps the test
			// process alive.
			new Thread(this.Serve) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			// Releases any held answer first, so a download waiting on it can finish before the
			// form is disposed.
			this.gate.Set();
			if (this.form != null)
			{
				this.form.Dispose();
			}
			this.server.Close();
			Directory.Delete(this.folder, true);
		}

		// /img... is an image, /empty.png answers 204, anything else 404. The gate holds every answer.
		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = this.server.GetContext();
				}
				catch
				{
					// GetContext throws once Dispose closes the listener; returning ends the
					// server thread.
					return;
				}
				Interlocked.Increment(ref this.requests);
				this.gate.WaitOne();
				string path = context.Request.Url.AbsolutePath;
				// Example: /img1.png gets 200 with a body, /empty.png gets 204 with none,
				// /gone.png gets 404.
				context.Response.StatusCode = path.StartsWith("/img") ? 200 : path == "/empty.png" ? 204 : 404;
				if (context.Response.StatusCode == 200)
				{
					// Four bytes, so a saved file length of 4 shows that the body was written.
					context.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71 }, 0, 4);
				}
				context.Response.Close();
			}
		}

		private T Get<T>(string name)
		{
			// A misspelled field name yields a null FieldInfo and a NullReferenceException; a
			// wrong T fails the cast.
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
		}

		private void Open()
		{
			this.form = new MainForm();
			this.form.Show();
			// Show raises Load, which fills the controls; DoEvents then handles the pending
			// messages.
			Application.DoEvents();
		}

		private static void PumpUntil(Func<bool> done)
		{
			// A 30-second limit makes a stuck run fail the test instead of hanging it.
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out");
				// Lets the form's pending messages and handlers run on this thread while the test
				// waits.
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static Form OtherForm(Form known)
		{
			// Returns null when the main window is the only open form.
			return Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f != known);
		}

		private string WriteGpx(params string[] links)
		{
			string gpxFile = Path.Combine(this.folder, "caches.gpx");
			// Each link sits in a desc element as an escaped img tag, e.g. WriteGpx("a.png")
			// writes <gpx><desc>&lt;img src="a.png"&gt;</desc></gpx>.
			File.WriteAllText(gpxFile, "<gpx>" + string.Concat(links.Select(l => "<desc>&lt;img src=\"" + l + "\"&gt;</desc>")) + "</gpx>");
			return gpxFile;
		}

		// Selects both paths and clicks GO.
		private void Go(string gpxFile)
		{
			this.Get<Label>("textGpxFile").Text = gpxFile;
			this.Get<Label>("textOutputFolder").Text = this.outFolder;
			// GO is enabled here rather than through the select buttons, which open dialogs.
			this.Get<Button>("buttonGo").Enabled = true;
			this.Get<Button>("buttonGo").PerformClick();
		}

		// Closes the "Ready!" box that ends a run, and waits until GO is enabled again.
		private void Finish()
		{
			Form ready = null;
			// The box is the only other open form, so waiting for any second form finds it.
			PumpUntil(() => (ready = OtherForm(this.form)) != null);
			ready.Invoke((MethodInvoker)ready.Close);
			// GO coming back enabled marks the end of the run.
			PumpUntil(() => this.Get<Button>("buttonGo").Enabled);
		}

		[Fact]
		public void Start_FillsPathsFromRegistryAndClosingSavesThem()
		{
			string gpxFile = this.WriteGpx();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
			{
				key.SetValue("GpxFileName", gpxFile);
				key.SetValue("OutputFolder", this.outFolder);
			}
			// Open reads both paths back from the key and enables GO, since both paths exist.
			this.Open();
			Assert.NotNull(this.form.Icon);
			Assert.Equal(gpxFile, this.Get<Label>("textGpxFile").Text);
			Assert.Equal(this.outFolder, this.Get<Label>("textOutputFolder").Text);
			Assert.True(this.Get<Button>("buttonGo").Enabled);

			// Only the output folder changes, so the saved value shows that closing wrote the
			// label's current text.
			this.Get<Label>("textOutputFolder").Text = this.folder;
			this.form.Close();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
			{
				Assert.Equal(this.folder, key.GetValue("OutputFolder"));
			}
		}

		[Fact]
		public void SelectButtons_EnableGoOnlyWhenBothPathsExist()
		{
			this.Open();
			Label textGpxFile = this.Get<Label>("textGpxFile");
			this.Get<Label>("textOutputFolder").Text = this.outFolder;
			// The select buttons open dialogs that would block PerformClick; every half second the
			// timer closes whichever other form is open.
			using (System.Windows.Forms.Timer cancelDialog = new System.Windows.Forms.Timer())
			{
				cancelDialog.Interval = 500;
				cancelDialog.Tick += delegate
				{
					Form dialog = OtherForm(this.form);
					if (dialog != null)
					{
						dialog.Close();
					}
				};
				cancelDialog.Start();

				textGpxFile.Text = this.WriteGpx();
				// Each select button re-checks both labels after its dialog is dismissed: an
				// existing GPX file and output folder enable GO, a missing GPX file disables it.
				this.Get<Button>("buttonSelectGpxFile").PerformClick();
				Assert.True(this.Get<Button>("buttonGo").Enabled);

				textGpxFile.Text = Path.Combine(this.folder, "missing.gpx");
				this.Get<Button>("buttonSelectOutputFolder").PerformClick();
				Assert.False(this.Get<Button>("buttonGo").Enabled);
			}
		}

		[Fact]
		public void Go_DownloadsCountsAndWritesPatchedFile()
		{
			// A file already named as the download of old.png makes that link count as existing,
			// so it is not fetched.
			File.WriteAllText(Path.Combine(this.outFolder, this.localPrefix + "old.png"), "old");
			this.Open();
			this.Go(this.WriteGpx(this.baseUrl + "img.png", this.baseUrl + "gone.png", "File:///local.png", this.baseUrl + "old.png"));
			this.Finish();

			Assert.Equal("1", this.Get<TextBox>("textNew").Text);
			Assert.Equal("1", this.Get<TextBox>("textExisting").Text);
			Assert.Equal("1", this.Get<TextBox>("textErrors").Text);
			Assert.Contains(this.baseUrl + "gone.png", this.Get<TextBox>("textErrorList").Text);
			string local = this.outFolder + @"\" + this.localPrefix;
			Assert.Equal(4, File.ReadAllBytes(local + "img.png").Length);
			string patchedFile = Path.Combine(this.folder, "caches_patched.gpx");
			string patched = File.ReadAllText(patchedFile);
			Assert.Contains("\"File:///" + local + "img.png\"", patched);
			Assert.Contains("\"File:///" + local + "old.png\"", patched);
			Assert.Contains("\"File:///local.png\"", patched);
			Assert.DoesNotContain("http:", patched);

			// A run that cannot write the patched file says why, and GO is enabled again.
			File.Delete(patchedFile);
			// A folder with the patched file's name makes writing that file fail.
			Directory.CreateDirectory(patchedFile);
			this.Get<Button>("buttonGo").PerformClick();
			PumpUntil(() => this.Get<Button>("buttonGo").Enabled);
			Assert.Contains(patchedFile, this.Get<TextBox>("textErrorList").Text);
		}

		[Fact]
		public void Cancel_StopsAfterCurrentImageWithoutPatchedFile()
		{
			this.Open();
			// With the gate reset, the first download hangs in the server, so Cancel is clicked
			// while it is in progress.
			this.gate.Reset();
			Button buttonGo = this.Get<Button>("buttonGo");
			this.Go(this.WriteGpx(this.baseUrl + "img1.png", this.baseUrl + "img2.png"));
			PumpUntil(() => this.requests == 1);
			this.Get<Button>("buttonCancel").PerformClick();
			this.gate.Set();
			PumpUntil(() => buttonGo.Enabled);

			// Exactly one request: the image in progress completes and counts as new, but the
			// second is never fetched.
			Assert.Equal(1, this.requests);
			Assert.Equal("1", this.Get<TextBox>("textNew").Text);
			Assert.False(File.Exists(Path.Combine(this.folder, "caches_patched.gpx")));
			// Cancel is disabled again once the run ends.
			Assert.False(this.Get<Button>("buttonCancel").Enabled);
		}

		[Fact]
		public void Exit_ClosesFormAndSavesPaths()
		{
			this.Open();
			this.Get<Label>("textGpxFile").Text = "exit.gpx";
			this.Get<Button>("buttonExit").PerformClick();
			PumpUntil(() => !this.form.Visible);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
			{
				Assert.Equal("exit.gpx", key.GetValue("GpxFileName"));
			}
		}

		[Fact]
		public void Help_OpensWindowThatItsButtonCloses()
		{
			this.Open();
			// PerformClick returns with the Help window still open, so it is shown modelessly.
			this.Get<Button>("buttonAbout").PerformClick();
			Form help = OtherForm(this.form);
			Assert.IsType<Help>(help);
			TextBox text = help.Controls.OfType<TextBox>().Single();
			Assert.Contains("_patched.gpx", text.Text);
			help.Controls.OfType<Button>().Single().PerformClick();
			Assert.Null(OtherForm(this.form));
		}

		[Fact]
		public void Go_NamesFilesByTheLinkRules()
		{
			string longName = new string('a', 300) + ".png";
			this.Open();
			// Each of ? & | ; < > \ % becomes an underscore in the saved file name.
			this.Go(this.WriteGpx(this.baseUrl + "a?b&c|d;e<f>g\\h%i.png", this.baseUrl + longName));
			this.Finish();

			string patched = File.ReadAllText(Path.Combine(this.folder, "caches_patched.gpx"));
			Assert.Contains("\"File:///" + this.outFolder + @"\" + this.localPrefix + "a_b_c_d_e_f_g_h_i.png\"", patched);
			// Keeps the last 256 minus folder-length characters, e.g. a 40-character folder keeps
			// the last 216 characters of localhost_port_aaa…png, cutting from the front so the
			// .png ending survives.
			string cut = (this.localPrefix + longName).Substring((this.localPrefix + longName).Length - (256 - this.outFolder.Length));
			Assert.Contains("\"File:///" + this.outFolder + @"\" + cut + "\"", patched);
		}

		[Fact]
		public void Go_CountsNonOkAnswerAsError()
		{
			this.Open();
			// 204 is a success status but not 200; it still counts as an error, and no file is
			// written.
			this.Go(this.WriteGpx(this.baseUrl + "empty.png"));
			this.Finish();

			Assert.Equal("0", this.Get<TextBox>("textNew").Text);
			Assert.Equal("1", this.Get<TextBox>("textErrors").Text);
			Assert.Contains(this.baseUrl + "empty.png", this.Get<TextBox>("textErrorList").Text);
			Assert.Empty(Directory.GetFiles(this.outFolder));
		}

		[Fact]
		public void Go_KeepsTheOutputFolderItBeganWith()
		{
			string otherFolder = Path.Combine(this.folder, "other");
			Directory.CreateDirectory(otherFolder);
			this.Open();
			this.gate.Reset();
			this.Go(this.WriteGpx(this.baseUrl + "img1.png", this.baseUrl + "img2.png"));
			PumpUntil(() => this.requests == 1);
			// Changed while the first answer is held; both images must still land in the folder
			// the run began with.
			this.Get<Label>("textOutputFolder").Text = otherFolder;
			this.gate.Set();
			this.Finish();

			Assert.Equal(2, Directory.GetFiles(this.outFolder).Length);
			Assert.Empty(Directory.GetFiles(otherFolder));
		}
	}
}
