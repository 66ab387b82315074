/*
 * Checks a download page for a newer release and offers to download and run its installer.
 * VerifyUpdates asks or reads the auto-update setting. It then runs AutoDetectUpdates on a pool
 * thread, which checks at most once per 8 days. It scrapes the page through CheckForUpdates and
 * Request, and marshals back to the UI thread to show the dialog. The dialog's "Now" button hides
 * the prompt and shows progress. It then starts the BackgroundWorker, which downloads the zip,
 * extracts the matching .exe into the temp folder and launches it. RunWorkerCompleted closes the
 * form or offers Retry, Cancel or the website.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Cache;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using WellaFen.RennoVik.Classes;
using WellaFen.RennoVik.Utilities;
using ICSharpCode.SharpZipLib.Zip;
using System.Text.RegularExpressions;

namespace WellaFen.RennoVik.CommonForms
{
	internal class UpdateForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pbxLog;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblCurrentVersion;
		private System.Windows.Forms.Label lblNewVersion;
		private System.Windows.Forms.Button btnLater;
		private System.Windows.Forms.Button btnNow;
		private System.Windows.Forms.Label lblCurrentVersionVal;
		private System.Windows.Forms.Label lblNewVersionVal;
		private System.ComponentModel.BackgroundWorker downloader;

		/// <summary>
		/// The zip URL and the settings are set before ShowDialog and read on the worker thread for
		/// the download and proxy options.
		/// </summary>
		private string downloadLink;
		private Version downloadVersion;
		private UserSettings setting;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pbxLog = new System.Windows.Forms.PictureBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblProgress = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblCurrentVersion = new System.Windows.Forms.Label();
			this.lblNewVersion = new System.Windows.Forms.Label();
			this.btnLater = new System.Windows.Forms.Button();
			this.btnNow = new System.Windows.Forms.Button();
			this.lblCurrentVersionVal = new System.Windows.Forms.Label();
			this.lblNewVersionVal = new System.Windows.Forms.Label();
			this.downloader = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.pbxLog)).BeginInit();
			this.SuspendLayout();
			// 
			// pbxLog
			// 
			this.pbxLog.Image = global::WellaFen.RennoVik.Properties.Resources.Web;
			this.pbxLog.Location = new System.Drawing.Point(13, 13);
			this.pbxLog.Name = "pbxLog";
			this.pbxLog.Size = new System.Drawing.Size(16, 16);
			this.pbxLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbxLog.TabIndex = 0;
			this.pbxLog.TabStop = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 147);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(328, 18);
			this.progressBar.TabIndex = 1;
			this.progressBar.Visible = false;
			// 
			// lblProgress
			// 
			this.lblProgress.AutoSize = true;
			this.lblProgress.Location = new System.Drawing.Point(13, 131);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(52, 13);
			this.lblProgress.TabIndex = 2;
			this.lblProgress.Text = "Starting...";
			this.lblProgress.Visible = false;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(269, 171);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Visible = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(36, 10);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(320, 44);
			this.lblMessage.TabIndex = 4;
			this.lblMessage.Text = "A new version of RennoVik was detected, do you wish to download and install it now?";
			// 
			// lblCurrentVersion
			// 
			this.lblCurrentVersion.AutoSize = true;
			this.lblCurrentVersion.Location = new System.Drawing.Point(36, 63);
			this.lblCurrentVersion.Name = "lblCurrentVersion";
			this.lblCurrentVersion.Size = new System.Drawing.Size(82, 13);
			this.lblCurrentVersion.TabIndex = 5;
			this.lblCurrentVersion.Text = "Current Version:";
			// 
			// lblNewVersion
			// 
			this.lblNewVersion.AutoSize = true;
			this.lblNewVersion.Location = new System.Drawing.Point(36, 87);
			this.lblNewVersion.Name = "lblNewVersion";
			this.lblNewVersion.Size = new System.Drawing.Size(70, 13);
			this.lblNewVersion.TabIndex = 5;
			this.lblNewVersion.Text = "New Version:";
			// 
			// btnLater
			// 
			this.btnLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnLater.Location = new System.Drawing.Point(269, 107);
			this.btnLater.Name = "btnLater";
			this.btnLater.Size = new System.Drawing.Size(75, 23);
			this.btnLater.TabIndex = 6;
			this.btnLater.Text = "Later";
			this.btnLater.UseVisualStyleBackColor = true;
			// 
			// btnNow
			// 
			this.btnNow.Location = new System.Drawing.Point(188, 107);
			this.btnNow.Name = "btnNow";
			this.btnNow.Size = new System.Drawing.Size(75, 23);
			this.btnNow.TabIndex = 6;
			this.btnNow.Text = "Now";
			this.btnNow.UseVisualStyleBackColor = true;
			this.btnNow.Click += new System.EventHandler(this.btnNow_Click);
			// 
			// lblCurrentVersionVal
			// 
			this.lblCurrentVersionVal.AutoSize = true;
			this.lblCurrentVersionVal.Location = new System.Drawing.Point(124, 63);
			this.lblCurrentVersionVal.Name = "lblCurrentVersionVal";
			this.lblCurrentVersionVal.Size = new System.Drawing.Size(13, 13);
			this.lblCurrentVersionVal.TabIndex = 5;
			this.lblCurrentVersionVal.Text = "?";
			// 
			// lblNewVersionVal
			// 
			this.lblNewVersionVal.AutoSize = true;
			this.lblNewVersionVal.Location = new System.Drawing.Point(124, 87);
			this.lblNewVersionVal.Name = "lblNewVersionVal";
			this.lblNewVersionVal.Size = new System.Drawing.Size(13, 13);
			this.lblNewVersionVal.TabIndex = 5;
			this.lblNewVersionVal.Text = "?";
			// 
			// downloader
			// 
			this.downloader.WorkerReportsProgress = true;
			this.downloader.WorkerSupportsCancellation = true;
			this.downloader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downloader_DoWork);
			this.downloader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downloader_RunWorkerCompleted);
			this.downloader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downloader_ProgressChanged);
			// 
			// UpdateForm
			// 
			this.AcceptButton = this.btnNow;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnLater;
			this.ClientSize = new System.Drawing.Size(557, 374);
			this.ControlBox = false;
			this.Controls.Add(this.btnNow);
			this.Controls.Add(this.btnLater);
			this.Controls.Add(this.lblNewVersionVal);
			this.Controls.Add(this.lblCurrentVersionVal);
			this.Controls.Add(this.lblNewVersion);
			this.Controls.Add(this.lblCurrentVersion);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.pbxLog);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UpdateForm";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "[Updater] RennoVik";
			((System.ComponentModel.ISupportInitialize)(this.pbxLog)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public UpdateForm(UserSettings setting)
		{
			this.setting = setting;
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			WinUtils.EnableShield(btnNow);
			base.OnLoad(e);
		}

		/// <summary>
		/// When the setting is Undefined and asking is allowed, the user's Yes or No answer is
		/// saved, so later calls do not ask again. Choosing Later returns false and leaves the
		/// setting Undefined.
		/// </summary>
		public static bool IsAutoUpdatesEnabled(bool allowAskUser)
		{
			BooleanEx enableAutoUpdates = Program.UserSettings.EnableAutoUpdates;
			if (enableAutoUpdates == BooleanEx.Undefined)
			{
				if (allowAskUser)
				{
					CancelBoolean result = UIMessages.ShowYesNoLaterQuestion(
						"RennoVik",
						"Do you want to enable automatic updates detection?\n\n(You can change this option later in menu settings.)");
					if (result == CancelBoolean.Cancel) { return false; }
					else if (result == CancelBoolean.False)
					{
						UserSettings write = Program.UserSettings.CreateWriteInstance();
						write.EnableAutoUpdates = BooleanEx.No;
						write.Save();
						return false;
					}
					else
					{
						UserSettings write = Program.UserSettings.CreateWriteInstance();
						write.EnableAutoUpdates = BooleanEx.Yes;
						write.Save();
						return true;
					}
				}
				else { return false; }
			}
			else { return enableAutoUpdates == BooleanEx.Yes; }
		}

		private static bool NeedCheckUpdates()
		{
			const string regKey = "";
			const string regValue = "LastCheckUpdate";
			// On the first run no timestamp is stored, so DateTime.MinValue makes the elapsed time
			// far over 8 days, and a check is made.
			DateTime lastAutoUpdate = DateTime.FromBinary((long)AppSettings.GetRegistryValue(regKey, regValue, DateTime.MinValue.ToBinary()));

			if ((DateTime.Now - lastAutoUpdate).TotalDays > 8) { return true; }
			else { return false; }
		}

		/// <summary>
		/// Fills in the labels and the download target before the modal dialog is shown. The Later
		/// button carries DialogResult.Cancel, and the control box is off, so Later or the download
		/// path are the ways out.
		/// </summary>
		public static void NotifyUpdateFound(AppUpdaterStatus updateInfo, UserSettings setting)
		{
			using (UpdateForm form = new UpdateForm(setting))
			{
				form.lblCurrentVersionVal.Text = updateInfo.CurrentVersion.ToString();
				form.lblNewVersionVal.Text = updateInfo.Version.ToString();
				form.downloadLink = updateInfo.Info;
				form.downloadVersion = updateInfo.Version;
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, and any failure is swallowed so a background check never
		/// disturbs the user.
		/// </summary>
		private static void AutoDetectUpdates(object userArgument)
		{
			SynchronizationContext sync = (SynchronizationContext)userArgument;
			try
			{
				if (NeedCheckUpdates())
				{
					AppUpdaterStatus updateInfo = CheckForUpdates(Program.UserSettings);
					if (updateInfo.Status == CheckUpdateStatus.NeedUpdate)
					{
						// Send blocks this thread until the dialog is closed on the captured UI
						// context, because forms must be created on the UI thread.
						sync.Send(delegate(object state)
						{
							NotifyUpdateFound((AppUpdaterStatus)state, Program.UserSettings);
						}, updateInfo);
					}
					// A failed check does not update the timestamp, so it is tried again on the
					// next start instead of waiting 8 days.
					if (updateInfo.Status != CheckUpdateStatus.Error)
					{
						AppSettings.SetRegistryValue("", "LastCheckUpdate", DateTime.Now.ToBinary());
					}
				}
			}
			catch (Exception) { }
		}

		public static void VerifyUpdates()
		{
			if (IsAutoUpdatesEnabled(true))
			{
				// SynchronizationContext.Current is captured here, on the calling thread, so the
				// worker can post back to it later.
				ThreadPool.QueueUserWorkItem(new WaitCallback(AutoDetectUpdates), SynchronizationContext.Current);
			}
		}

		/// <summary>
		/// Fetches the download page and keeps the highest version among links named like
		/// "RennoVik.vA.B.C.D.zip". For example, "/f/RennoVik.v1.2.3.4.zip?s=1" has its query
		/// dropped before the match, giving 1.2.3.4. It reports NeedUpdate only if the running
		/// assembly's version is lower. Errors are returned as an Error status carrying the
		/// exception message.
		/// </summary>
		public static AppUpdaterStatus CheckForUpdates(UserSettings setting)
		{
			try
			{
				Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;

				Version maxVer = new Version(0, 0, 0, 0);
				string maxUri = String.Empty;

				string downloadPage = UpdateForm.Request("http://www.wellafen.example/downloads", null, null, setting);
				Regex hrefPattern = new Regex("href=\"*([a-z0-9\\/\\.\\?\\=\\&amp;&quot;'%]+)\"",
					RegexOptions.IgnoreCase | RegexOptions.Multiline);
				Regex fileRegEx = new Regex(@"RennoVik.v(\d+).(\d+).(\d+).(\d+).zip",
					RegexOptions.IgnoreCase | RegexOptions.Singleline);
				for (Match m = hrefPattern.Match(downloadPage); m.Success; m = m.NextMatch())
				{
					string href = m.Result("$1");
					int queIndex = href.IndexOf('?');
					if (queIndex != -1)
					{
						href = href.Remove(queIndex);
					}
					Match fileMatch = fileRegEx.Match(href);
					if (fileMatch.Success)
					{
						int major = int.Parse(fileMatch.Result("$1"));
						int minor = int.Parse(fileMatch.Result("$2"));
						int build = int.Parse(fileMatch.Result("$3"));
						int rev = int.Parse(fileMatch.Result("$4"));

						Version thisVer = new Version(major, minor, build, rev);
						if (thisVer > maxVer)
						{
							maxVer = thisVer;
							// The stored link is the href as captured, with its query string kept,
							// prefixed by the site root.
							maxUri = "http://www.wellafen.example" + m.Result("$1");
						}
					}
				}

				if (currentVersion < maxVer)
				{
					return new AppUpdaterStatus(maxUri, CheckUpdateStatus.NeedUpdate, currentVersion, maxVer);
				}
				else
				{
					return new AppUpdaterStatus(null, CheckUpdateStatus.UpToDate, currentVersion, null);
				}
			}
			catch (Exception ex)
			{
				return new AppUpdaterStatus(ex.Message, CheckUpdateStatus.Error, null, null);
			}
		}

		/// <summary>
		/// Sends a GET request, or a POST when postBytes is given, with caching turned off. It
		/// rejects any non-empty content type that is not text/html, and undoes gzip or deflate
		/// encoding before it reads the whole body as text. The response and stream are closed on
		/// every path, including exceptions.
		/// </summary>
		private static string Request(string address, byte[] postBytes, CookieContainer cookies, UserSettings setting)
		{
			ServicePointManager.Expect100Continue = false;
			HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(address);
			if (postBytes != null)
			{
				httpRequest.Method = "POST";
				httpRequest.ContentLength = postBytes.Length;
			}
			else { httpRequest.Method = "GET"; }
			httpRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
			httpRequest.Accept = "text/html";
			httpRequest.KeepAlive = false;
			httpRequest.ContentType = "text/html";
			httpRequest.UserAgent = "RennoVik";
			// Compression is asked for here and undone by hand below, because nothing on the
			// request decompresses automatically.
			httpRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
			httpRequest.Headers.Add("Accept-Language", "en-us");
			httpRequest.CookieContainer = cookies;
			ApplyUserOptions(httpRequest, setting);
			if (postBytes != null)
			{
				httpRequest.GetRequestStream().Write(postBytes, 0, postBytes.Length);
			}
			HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			try
			{
				Stream responseStream = httpResponse.GetResponseStream();
				try
				{
					//Verify response is text/html
					if (httpResponse.ContentType.Length > 0 && !httpResponse.ContentType.Contains("text/html"))
					{
						throw new Exception(String.Format(
							"Unexpected content type: {0}, size: {1}",
							httpResponse.ContentType, httpResponse.ContentLength));
					}

					//Handle compressed response
					if (httpResponse.ContentEncoding == "deflate")
					{
						responseStream = new DeflateStream(responseStream, CompressionMode.Decompress);
					}
					else if (httpResponse.ContentEncoding == "gzip")
					{
						responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
					}

					//Wrap with reader to get text
					using (StreamReader responseReader = new StreamReader(responseStream))
					{
						return responseReader.ReadToEnd();
					}
				}
				finally
				{
					responseStream.Dispose();
				}
			}
			finally
			{
				httpResponse.Close();
			}
		}

		/// <summary>
		/// Proxy settings apply only when UseProxy is on. ProxyTimeout is in seconds, so 30 becomes
		/// a 30000 ms request timeout. Without a proxy the default timeout stays.
		/// </summary>
		private static void ApplyUserOptions(HttpWebRequest httpRequest, UserSettings setting)
		{
			if (setting.UseProxy)
			{
				httpRequest.Timeout = setting.ProxyTimeout * 1000;

				WebProxy proxy = new WebProxy(setting.ProxyServer, setting.ProxyPort);
				proxy.BypassProxyOnLocal = false;
				if (!String.IsNullOrEmpty(setting.ProxyUser))
				{
					proxy.Credentials = new NetworkCredential(setting.ProxyUser, setting.ProxyPwd);
				}

				httpRequest.Proxy = proxy;
			}
		}

		private void btnNow_Click(object sender, EventArgs e)
		{
			UpdateNow();
		}

		/// <summary>
		/// Swaps the Now and Later buttons for the progress controls, then starts the download.
		/// </summary>
		private void UpdateNow()
		{
			int originalHeight = Height;
			SuspendLayout();
			try
			{
				lblProgress.Visible = true;
				progressBar.Visible = true;
				btnCancel.Visible = true;
				btnLater.Visible = false;
				btnNow.Visible = false;
			}
			finally { ResumeLayout(); }
			// The form auto-sizes, so showing the progress rows changes its height. Moving Top by
			// half of the change keeps it centred: growing from 150 to 200 moves it up 25.
			Top = Top - ((Height - originalHeight) / 2);

			downloader.RunWorkerAsync();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Only sets CancellationPending. The worker checks it between chunks and ends with
			// e.Cancel.
			downloader.CancelAsync();
		}

		/// <summary>
		/// Runs on the worker thread. Any exception thrown here ends up in RunWorkerCompleted as
		/// e.Error. Progress text is passed as UserState and shown on the UI thread.
		/// </summary>
		private void downloader_DoWork(object sender, DoWorkEventArgs e)
		{
			ServicePointManager.Expect100Continue = false;
			downloader.ReportProgress(0, "Requesting file...");
			HttpWebRequest httpRequest = (HttpWebRequest)HttpWebRequest.Create(downloadLink);
			httpRequest.Method = "GET";

			string[] acceptsTypes = new string[] {
				"application/zip",
				"application/x-zip-compressed",
				"application/x-zip",
				"application/octet-stream",
				"application/x-compress",
				"application/x-compressed",
				"multipart/x-zip"
            };

			httpRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
			httpRequest.Accept = String.Join(", ", acceptsTypes);
			httpRequest.KeepAlive = false;
			httpRequest.ContentType = "text/html";
			httpRequest.UserAgent = "RennoVik";
			httpRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
			httpRequest.Headers.Add("Accept-Language", "en-us");
			ApplyUserOptions(httpRequest, setting);
			HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			try
			{
				Stream responseStream = httpResponse.GetResponseStream();
				try
				{
					// don't download big files
					if (httpResponse.ContentLength > 20971520)
					{
						// 20971520 is 20 × 1024 × 1024, a 20 MiB cap. A response of unknown length
						// reports -1 and passes this check.
						throw new ApplicationException("Download size is too long.");
					}

					//Verify response is zip
					if (httpResponse.ContentType.Length > 0)
					{
						bool ok = false;
						foreach (string type in acceptsTypes)
						{
							if (httpResponse.ContentType.Contains(type))
							{
								ok = true;
								break;
							}
						}
						if (!ok) { throw new Exception(String.Format("Unexpected content type: {0}, size: {1}", httpResponse.ContentType, httpResponse.ContentLength)); }
					}

					//Handle compressed response
					if (httpResponse.ContentEncoding == "deflate")
					{
						responseStream = new DeflateStream(responseStream, CompressionMode.Decompress);
					}
					else if (httpResponse.ContentEncoding == "gzip")
					{
						responseStream = new GZipStream(responseStream, CompressionMode.Decompress);
					}

					downloader.ReportProgress(0, "Downloading...");
					// The buffer is presized to the announced length. With an unknown length it
					// starts empty and grows, and no percentage is reported.
					using (MemoryStream msDownload = new MemoryStream(httpResponse.ContentLength > 0 ? (int)httpResponse.ContentLength : 0))
					{
						byte[] buff = new byte[4196];
						int n;
						long readBytes = 0;
						while ((n = responseStream.Read(buff, 0, 4196)) > 0)
						{
							readBytes += n;
							if (httpResponse.ContentLength > 0)
							{
								// For example, 1,000,000 of 4,000,000 bytes gives 25. Math.Min
								// keeps the value at or below 100 if more bytes arrive than were
								// announced.
								downloader.ReportProgress((int)Math.Min(100L, (100L * readBytes) / httpResponse.ContentLength));
							}

							if (downloader.CancellationPending)
							{
								e.Cancel = true;
								return;
							}

							msDownload.Write(buff, 0, n);
						}
						downloader.ReportProgress(100, "Extracting files...");
						if (downloader.CancellationPending)
						{
							e.Cancel = true;
							return;
						}
						// The zip reader needs to start at the beginning of the buffered download.
						msDownload.Seek(0, SeekOrigin.Begin);
						using (ZipFile zipFile = new ZipFile(msDownload))
						{
							string downloadFileName = downloadLink;
							int queIndex = downloadFileName.IndexOf('?');
							if (queIndex != -1)
							{
								downloadFileName = downloadFileName.Remove(queIndex);
							}
							// The installer inside the archive must share the zip's base name. For
							// example, ".../RennoVik.v1.2.3.4.zip?x" needs the entry
							// "RennoVik.v1.2.3.4.exe".
							downloadFileName = Path.GetFileNameWithoutExtension(downloadFileName) + ".exe";

							ZipEntry entry = zipFile.GetEntry(downloadFileName);
							if (entry == null)
							{
								throw new ApplicationException("Required files cannot be found in the downloaded archive.");
							}
							if (!entry.CanDecompress)
							{
								throw new ApplicationException("Required files cannot be extracted.");
							}
							using (Stream instaler = zipFile.GetInputStream(entry))
							{
								string tempPath = Path.Combine(Path.GetTempPath(), downloadFileName);
								using (Stream tempInstaller = File.Create(tempPath))
								{
									while ((n = instaler.Read(buff, 0, 4196)) > 0)
									{
										tempInstaller.Write(buff, 0, n);

										if (downloader.CancellationPending)
										{
											e.Cancel = true;
											return;
										}
									}
								}
								downloader.ReportProgress(100, "Launching installer...");
								if (downloader.CancellationPending)
								{
									e.Cancel = true;
									return;
								}
								// Starting the installer is the last step, and the returned
								// process handle is released at once without waiting.
								using (Process.Start(tempPath)) { }
							}
						}
					}
				}
				finally
				{
					responseStream.Dispose();
				}
			}
			finally
			{
				httpResponse.Close();
			}
		}

		private void downloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null)
			{
				lblProgress.Text = e.UserState.ToString();
			}
			// The percentage alone is updated when no UserState is given, so the last status text
			// stays on screen.
			progressBar.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// Cancellation and success both just close the form. Only an error shows the dialog. Retry
		/// restarts the download and leaves the form open, while the other buttons fall through to
		/// Close.
		/// </summary>
		private void downloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				string moreInfo = String.Format(
					"Failed to automatically download or install the newly detected version of RennoVik.\n" +
					"Please click the link below to download the latest version in your default browser, so you can manually install it later.\n\n" +
					"Download Link: {0}",
					downloadLink);

				using (DetailMessageBox dlg = new DetailMessageBox())
				{
					dlg.Text = Text;
					dlg.Exception = new Exception(moreInfo, e.Error);
					dlg.Symbol = ExceptionMessageBoxSymbol.Error;
					dlg.SetButtonText("Retry", "Cancel", "Goto Website");
					dlg.CancelButton = ExceptionMessageBoxButton.Button2;
					dlg.DefaultButton = ExceptionMessageBoxButton.Button1;
					dlg.ShowDialog(this);
					if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button1)
					{
						UpdateNow();
						return;
					}
					else if (dlg.CustomDialogResult == ExceptionMessageBoxButton.Button3)
					{
						try
						{
							SysUtils.ShellExec("http://www.wellafen.example/downloads", string.Empty);
						}
						catch (Exception ex)
						{
							UIMessages.ShowException(ex, "Goto Website", "Unable to open the site with your default web browser.");
						}
					}
				}
				Close();
			}
			else
			{
				Close();
			}
		}
	}
}
