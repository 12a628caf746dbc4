/*
 * Downloads the web images that a GPX file's img tags point to, and writes a patched copy of the
 * file whose src values point at the saved local copies. The user picks the GPX file and an output
 * folder, and Go starts DoIt on a thread-pool thread through a delegate's BeginInvoke; DoItDone
 * ends that call and reports any exception it raised. DoIt reports back through helpers that
 * re-run themselves on the UI thread with Invoke when called from the worker, so the counters and
 * controls change only there. Cancel or Exit sets a flag that DoIt checks between images, and
 * bRunning keeps Go disabled until DisableCancel ends the run. The two chosen paths are kept in a
 * current-user registry key between sessions.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net;

namespace GeoImgLoader
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by Cancel and Exit and checked by DoIt only at the top of each pass, so a download
		/// already under way finishes first; it also stops the patched file from being saved.
		/// </summary>
		private bool bCanceled;
		/// <summary>
		/// True from Go until DisableCancel runs, so picking a path during a run cannot enable Go
		/// again.
		/// </summary>
		private bool bRunning;
		/// <summary>
		/// Counters for the current run, reset by Go and incremented only on the UI thread by the
		/// Update helpers.
		/// </summary>
		private int nExisting;
		private int nNew;
		private int nErrors;

		/// <summary>
		/// Each delegate has the signature of the method it wraps, so a helper can pass itself to
		/// Invoke; DoItDelegate instead carries DoIt to BeginInvoke and back to EndInvoke.
		/// </summary>
		private delegate void DisableCancelDelegate();
		private delegate void DoItDelegate(string gpxFile, string outFolder);
		private delegate void ShowProgressDelegate(string currentFile, int promille);
		private delegate void UpdateErrorListDelegate(string toAdd);
		private delegate void UpdateExistingDelegate();
		private delegate void UpdateNewDelegate();
		private delegate void UpdateErrorsDelegate();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonGo;
		private System.Windows.Forms.Button buttonSelectGpxFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button buttonSelectOutputFolder;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.TextBox textProgress;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonExit;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button buttonAbout;
		private System.Windows.Forms.Label textGpxFile;
		private System.Windows.Forms.Label textOutputFolder;
		private System.Windows.Forms.TextBox textErrorList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textExisting;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textNew;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textErrors;
		/// <summary>
		/// Go and Cancel start disabled, and the progress bar runs from 0 to 1000, which matches
		/// the per-mille values that DoIt reports.
		/// </summary>
		public MainForm()
		{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		}
		private void buttonSelectGpxFile_Click(object sender, System.EventArgs e)
		{
		// A cancelled dialog keeps the earlier path.
		if (openFileDialog1.ShowDialog() == DialogResult.OK)
		{
			textGpxFile.Text = openFileDialog1.FileName;
		}
			// Go is enabled only when both paths exist and no run is in progress, whether the
			// dialog was confirmed or cancelled.
			this.buttonGo.Enabled = this.bRunning == false && File.Exists(textGpxFile.Text) && Directory.Exists(textOutputFolder.Text);	
		}

		private void buttonSelectOutputFolder_Click(object sender, System.EventArgs e)
		{
		if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
		{
			textOutputFolder.Text = folderBrowserDialog1.SelectedPath;
		}
			this.buttonGo.Enabled = this.bRunning == false && File.Exists(textGpxFile.Text) && Directory.Exists(textOutputFolder.Text);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The run ends at DoIt's next check; DisableCancel then enables Go again without
			// saving anything.
			this.bCanceled = true;
			this.buttonCancel.Enabled = false;
		}

		private void buttonExit_Click(object sender, System.EventArgs e)
		{
			// The worker is told to stop at its next check before the application closes.
			this.bCanceled = true;
			Application.Exit();
		}

		private void buttonGo_Click(object sender, System.EventArgs e)
		{
			// Paths loaded from the registry enable Go without checking that they exist, so they
			// are checked again here.
			if (File.Exists(textGpxFile.Text) && Directory.Exists(textOutputFolder.Text))
			{
				this.buttonGo.Enabled = false;
				this.bRunning = true;
				
				this.nExisting = 0;
				this.textExisting.Text = this.nExisting.ToString();

				this.nNew = 0;
				this.textNew.Text = this.nNew.ToString();

				this.nErrors = 0;
				this.textErrors.Text = this.nErrors.ToString();
				this.textErrorList.Text = "";

				this.bCanceled = false;
				this.progressBar.Value=0;
				DoItDelegate doIt = new DoItDelegate(this.DoIt);
				// DoIt runs on a thread-pool thread, so the form stays responsive. Every control
				// update from DoIt goes through the Invoke helpers below. DoItDone ends the call.
				doIt.BeginInvoke(textGpxFile.Text, textOutputFolder.Text, new AsyncCallback(this.DoItDone), doIt);
				this.buttonCancel.Enabled=true;

			}
		}

		private void DoIt(string gpxFile, string outFolder)
		{
			StreamReader srdr=new StreamReader(gpxFile);
			string gpx=srdr.ReadToEnd();
			srdr.Close();
			int lenGpx=gpx.Length;
			int start=1;

			while (this.bCanceled==false && start < lenGpx && start > 0)
			{
			    // Search for next "<img " in GPX-file
			    int p1=gpx.IndexOf("img ",start);
			    if (p1==-1)
				{
				  start=-1;
				}
			    else
				{
				  // Search for next "src=" after "<img "
				  p1=gpx.IndexOf(" src=",p1);
				  if (p1==-1)
					{
						start=-1;
					}
				  else
					{
						// Search for starting quote
						p1=gpx.IndexOf("\"",p1);
						// .. and ending quote
						int p2=gpx.IndexOf("\"",p1+1);
						// && binds before ||, so this branch is taken when either quote is
						// missing, since p1 >= p2 always holds when p2 is -1. With p1 at -1 the
						// loop ends; otherwise the scan resumes at the opening quote.
						if (p1==-1 || p2==-1 && p1>=p2)
						{
						  // No quotes or incorrect order - which should not happen.
						  // Start after "<img "
						  start=p1;
						}
						else
						{
						  // Copy the image location as string : this goes inbetween the quotes
						  string imgFileName=gpx.Substring(p1+1,p2-p1-1);
						  if (imgFileName.Length>5 && imgFileName.IndexOf("File:///")!=0)
						  {
							// Construct filename of image in output dir
						    string shortFileName=imgFileName.Replace("/","_");
							shortFileName=shortFileName.Replace("http:__","");
							shortFileName=shortFileName.Replace(":","_");
							shortFileName=shortFileName.Replace("?","_");
							shortFileName=shortFileName.Replace("&","_");
							shortFileName=shortFileName.Replace("|","_");
							shortFileName=shortFileName.Replace(";","_");
							shortFileName=shortFileName.Replace(">","_");
							shortFileName=shortFileName.Replace("<","_");
							shortFileName=shortFileName.Replace(@"\","_");
							shortFileName=shortFileName.Replace("/","_");
							shortFileName=shortFileName.Replace("%","_");
							string destName=outFolder+@"\"+shortFileName;

						    // Paths longer than 256 cause problems. Truncate name since it
							// is displayed afterwards with an "url:///" prefix anyway
							if (destName.Length > 260)
							  {
								// Keeps the last 256 minus folder-length characters. With a
								// 20-character folder that is 236, which gives a path of 20 + 1 +
								// 236 = 257. From here on, shortFileName holds the full
								// destination path in both branches.
								int maxfilenamelen=256-outFolder.Length;
						        shortFileName=shortFileName.Substring(shortFileName.Length-maxfilenamelen);
							    shortFileName=outFolder+@"\"+shortFileName;
							  }
							  else
							  {
							    shortFileName=destName;
							  }

							// Calculate progress
							long progress=(long)(1000)*p1/lenGpx;
							ShowProgress(shortFileName,(int)progress);
							// A file that is already there is not downloaded again, but its URL is
							// still patched.
							if (File.Exists(shortFileName)==false)
							{
								if (GetImage(imgFileName, shortFileName))
								  {
									this.UpdateNew();
								  }
								  else
								  {
									this.UpdateErrors();
								  }

							}
							else
							{
								this.UpdateExisting();
							}
							// If image file exists skip downloading it
							string url="File:///"+shortFileName;

							// Patch GPX
							gpx=gpx.Replace(imgFileName,url);
							lenGpx=gpx.Length;
							// The length and the resume point are recomputed because the
							// replacement changes the text's length; the scan resumes past the
							// first occurrence of the new path.
							start=gpx.IndexOf(url)+url.Length;
						  }
 						  else
						  {
							// Already a local file: do not process
							start=p2;
						  }
						}
					}
				}
			}
			if (this.bCanceled==false)
			{
				ShowProgress("Saving patched GPX file",1000-5);
				// Drops the last four characters, the extension, so "caches.gpx" becomes
				// "caches_patched.gpx".
				string newFileName=gpxFile.Substring(0,gpxFile.Length - 4);
				newFileName=newFileName + "_patched" + gpxFile.Substring(gpxFile.Length -4);
				StreamWriter swrtr=new StreamWriter(newFileName);
				swrtr.Write(gpx);
				swrtr.Close();
				MessageBox.Show("Ready!"+System.Environment.NewLine+"File \""+newFileName+"\" has been written.","Geocaching Image Loader");
			}
			// Not reached when DoIt throws; DoItDone covers that case.
			this.DisableCancel();
		}

		private void DoItDone(IAsyncResult result)
		{
			// EndInvoke rethrows any exception from DoIt, which is the only way this handler
			// learns of one.
			try
			{
				((DoItDelegate)result.AsyncState).EndInvoke(result);
			}
			catch (Exception e)
			{
				// A run that stops on an error, such as a patched file that cannot be written,
				// says why in the error list and enables Go again. After Exit the form has no
				// window left to show it.
				if (this.IsHandleCreated)
				{
					this.UpdateErrorList("Error, the run has stopped."+System.Environment.NewLine+"<" + e.Message + ">" + System.Environment.NewLine);
					this.DisableCancel();
				}
			}
		}

		private void ShowProgress(string currentFile, int promille)
		{
			// From the worker, Invoke runs this method again on the UI thread and blocks until it
			// returns; promille must stay within the bar's range of 0 to 1000.
			if (this.textProgress.InvokeRequired == false && this.progressBar.InvokeRequired == false)
			{
				this.textProgress.Text = currentFile;
				this.progressBar.Value = promille;
			}
			else
			{
				ShowProgressDelegate show = new ShowProgressDelegate(this.ShowProgress);
				this.Invoke(show, new object[] {currentFile, promille});
			}
		}

		private void DisableCancel()
		{
			// Ends the run state for both a finished run and a cancelled one: Go is enabled,
			// bRunning is cleared and the bar is filled.
			if (this.textProgress.InvokeRequired == false && this.buttonCancel.InvokeRequired == false && this.buttonGo.InvokeRequired==false && this.progressBar.InvokeRequired==false)
			{
				this.buttonGo.Enabled=true;
				this.bRunning=false;
				this.buttonCancel.Enabled=false;
				this.textProgress.Text="DONE";
				this.progressBar.Value=1000;
			}
			else
			{
				DisableCancelDelegate disable = new DisableCancelDelegate(this.DisableCancel);
				this.Invoke(disable, new object[0]);
			}
		}

		private void UpdateErrorList(string toAdd)
		{
			if (textErrorList.InvokeRequired == false)
			{
				// Moving the caret to the end and scrolling keeps the newest message in view.
				this.textErrorList.Text += toAdd;
				this.textErrorList.Select(textErrorList.Text.Length,0);
				this.textErrorList.ScrollToCaret();
			}
			else
			{
				UpdateErrorListDelegate updater = new UpdateErrorListDelegate(this.UpdateErrorList);
				this.Invoke(updater, new object[] {toAdd});
			}
		}

		/// <summary>
		/// Saves one image and returns true, or logs the error and returns false. Non-HTTP
		/// responses fail the cast and go to the catch block.
		/// </summary>
		private bool GetImage(string webName, string destName)
		{
			bool retval = true;
			HttpWebResponse wRes=null;
			FileStream fStream=null;
				try
				{
					WebRequest wReq=WebRequest.Create(webName);
					// A non-OK status is thrown below, so that the catch block reports it and the
					// caller counts it as an error, like the exceptions that answers such as 404 raise.
					wRes=(HttpWebResponse) wReq.GetResponse();
					if (wRes.StatusCode==HttpStatusCode.OK)
					{
						Stream wStream=wRes.GetResponseStream();
						BinaryReader bRead=new BinaryReader(wStream);
						// ReadBytes returns at most 10,000,000 bytes, fewer when the stream ends
						// sooner; FileMode.Create overwrites the target.
						byte[] byFile=bRead.ReadBytes(10000000);
						fStream=new FileStream(destName,FileMode.Create);
						BinaryWriter bWrite=new BinaryWriter(fStream);
						bWrite.Write(byFile);
						bWrite.Close();
						fStream.Close();
						bRead.Close();
						wStream.Close();
					}
					else
					{
						throw new WebException("The remote server answered (" + (int)wRes.StatusCode + ") " + wRes.StatusDescription + ".");
					}
					wRes.Close();
				}
				catch (Exception e)
				{
					this.UpdateErrorList("Error while getting image \"" + webName + "\"."+System.Environment.NewLine+"<" + e.Message + ">" + System.Environment.NewLine + "=================================================" + System.Environment.NewLine);
					retval=false;
				}				
				finally
				{
					// Also after an error, the file and the response are closed, so that the
					// connection is free for the next image.
					if (fStream!=null)
					{
						fStream.Close();
					}
					if (wRes!=null)
					{
						wRes.Close();
					}
				}
			return retval;
		}

		private void buttonAbout_Click(object sender, System.EventArgs e)
		{
			// Each click opens another Help window that does not block this form.
			Help hlp=new Help();
			hlp.Show();
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// If the key is missing, OpenSubKey returns null and the next call throws; the
				// empty catch then leaves both paths blank.
				RegistryKey rk = Registry.CurrentUser;
				rk=rk.OpenSubKey(@"Software\Dalveren\GeoImgLoader");
				object gpxFileName = rk.GetValue("GpxFileName","");
				object outputFolder = rk.GetValue("OutputFolder","");
				this.textGpxFile.Text = (string)gpxFileName;
				this.textOutputFolder.Text = (string)outputFolder;
				if (this.textGpxFile.Text.Length > 0 && this.textOutputFolder.Text.Length > 0)
				{
					this.buttonGo.Enabled=true;
				}
			}
			catch
			{
			}
		
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				RegistryKey rk = Registry.CurrentUser;
				// CreateSubKey opens each level or creates it, so the first save works too; empty
				// paths are saved as well.
				rk=rk.CreateSubKey("Software");
				rk=rk.CreateSubKey("Dalveren");
				rk=rk.CreateSubKey("GeoImgLoader");
				rk.SetValue("GpxFileName",this.textGpxFile.Text);
				rk.SetValue("OutputFolder",this.textOutputFolder.Text);
			}
			catch
			{
			}
		
		}

		private void UpdateExisting()
		{
			if (this.textExisting.InvokeRequired == false)
			{
				// Incremented only on the UI thread, so the worker never touches the counter
				// itself.
				this.nExisting++;
				this.textExisting.Text = this.nExisting.ToString();
			}
			else
			{
				UpdateExistingDelegate upd = new UpdateExistingDelegate(UpdateExisting);
				this.Invoke(upd, new object[] {});
			}
		}

		private void UpdateNew()
		{
			if (this.textNew.InvokeRequired == false)
			{
				this.nNew++;
				this.textNew.Text = this.nNew.ToString();
			}
			else
			{
				UpdateNewDelegate upd = new UpdateNewDelegate(UpdateNew);
				this.Invoke(upd, new object[] {});
			}
		}

		private void UpdateErrors()
		{
			if (this.textErrors.InvokeRequired == false)
			{
				this.nErrors++;
				this.textErrors.Text = this.nErrors.ToString();
			}
			else
			{
				UpdateErrorsDelegate upd = new UpdateErrorsDelegate(UpdateErrors);
				this.Invoke(upd, new object[] {});
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose call, not when the finalizer
			// runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.buttonGo = new System.Windows.Forms.Button();
			this.buttonSelectGpxFile = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.buttonSelectOutputFolder = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.textProgress = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonExit = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.buttonAbout = new System.Windows.Forms.Button();
			this.textGpxFile = new System.Windows.Forms.Label();
			this.textOutputFolder = new System.Windows.Forms.Label();
			this.textErrorList = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textExisting = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textNew = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textErrors = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonGo
			// 
			this.buttonGo.Enabled = false;
			this.buttonGo.Location = new System.Drawing.Point(142, 86);
			this.buttonGo.Name = "buttonGo";
			this.buttonGo.Size = new System.Drawing.Size(123, 50);
			this.buttonGo.TabIndex = 0;
			this.buttonGo.Text = "GO !!!";
			this.buttonGo.UseVisualStyleBackColor = true;
			this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
			// 
			// buttonSelectGpxFile
			// 
			this.buttonSelectGpxFile.Location = new System.Drawing.Point(13, 13);
			this.buttonSelectGpxFile.Name = "buttonSelectGpxFile";
			this.buttonSelectGpxFile.Size = new System.Drawing.Size(122, 23);
			this.buttonSelectGpxFile.TabIndex = 1;
			this.buttonSelectGpxFile.Text = "Select GPX File...";
			this.buttonSelectGpxFile.UseVisualStyleBackColor = true;
			this.buttonSelectGpxFile.Click += new System.EventHandler(this.buttonSelectGpxFile_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "gpx";
			this.openFileDialog1.Filter = "GPX files|*.gpx";
			this.openFileDialog1.Title = "Select GPX file";
			// 
			// buttonSelectOutputFolder
			// 
			this.buttonSelectOutputFolder.Location = new System.Drawing.Point(13, 42);
			this.buttonSelectOutputFolder.Name = "buttonSelectOutputFolder";
			this.buttonSelectOutputFolder.Size = new System.Drawing.Size(122, 23);
			this.buttonSelectOutputFolder.TabIndex = 3;
			this.buttonSelectOutputFolder.Text = "Select Output Folder...";
			this.buttonSelectOutputFolder.UseVisualStyleBackColor = true;
			this.buttonSelectOutputFolder.Click += new System.EventHandler(this.buttonSelectOutputFolder_Click);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Select Output Folder";
			// 
			// textProgress
			// 
			this.textProgress.BackColor = System.Drawing.SystemColors.Info;
			this.textProgress.Location = new System.Drawing.Point(12, 169);
			this.textProgress.Name = "textProgress";
			this.textProgress.Size = new System.Drawing.Size(530, 20);
			this.textProgress.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 150);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Progress:";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Enabled = false;
			this.buttonCancel.Location = new System.Drawing.Point(365, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonExit
			// 
			this.buttonExit.Location = new System.Drawing.Point(467, 232);
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.Size = new System.Drawing.Size(75, 23);
			this.buttonExit.TabIndex = 8;
			this.buttonExit.Text = "Exit";
			this.buttonExit.UseVisualStyleBackColor = true;
			this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 195);
			this.progressBar.Maximum = 1000;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(530, 23);
			this.progressBar.TabIndex = 9;
			// 
			// buttonAbout
			// 
			this.buttonAbout.Location = new System.Drawing.Point(12, 231);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Size = new System.Drawing.Size(75, 23);
			this.buttonAbout.TabIndex = 10;
			this.buttonAbout.Text = "Help...";
			this.buttonAbout.UseVisualStyleBackColor = true;
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// textGpxFile
			// 
			this.textGpxFile.AutoSize = true;
			this.textGpxFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textGpxFile.Location = new System.Drawing.Point(141, 13);
			this.textGpxFile.MaximumSize = new System.Drawing.Size(400, 22);
			this.textGpxFile.MinimumSize = new System.Drawing.Size(400, 22);
			this.textGpxFile.Name = "textGpxFile";
			this.textGpxFile.Size = new System.Drawing.Size(400, 22);
			this.textGpxFile.TabIndex = 11;
			this.textGpxFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textOutputFolder
			// 
			this.textOutputFolder.AutoSize = true;
			this.textOutputFolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textOutputFolder.Location = new System.Drawing.Point(141, 42);
			this.textOutputFolder.MaximumSize = new System.Drawing.Size(400, 22);
			this.textOutputFolder.MinimumSize = new System.Drawing.Size(400, 22);
			this.textOutputFolder.Name = "textOutputFolder";
			this.textOutputFolder.Size = new System.Drawing.Size(400, 22);
			this.textOutputFolder.TabIndex = 12;
			this.textOutputFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textErrorList
			// 
			this.textErrorList.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textErrorList.Location = new System.Drawing.Point(13, 290);
			this.textErrorList.Multiline = true;
			this.textErrorList.Name = "textErrorList";
			this.textErrorList.ReadOnly = true;
			this.textErrorList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textErrorList.Size = new System.Drawing.Size(528, 197);
			this.textErrorList.TabIndex = 13;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(11, 271);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Errors encountered:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(395, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Existing:";
			// 
			// textExisting
			// 
			this.textExisting.Location = new System.Drawing.Point(441, 86);
			this.textExisting.Name = "textExisting";
			this.textExisting.ReadOnly = true;
			this.textExisting.Size = new System.Drawing.Size(100, 20);
			this.textExisting.TabIndex = 16;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(395, 107);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 13);
			this.label4.TabIndex = 17;
			this.label4.Text = "New:";
			// 
			// textNew
			// 
			this.textNew.Location = new System.Drawing.Point(441, 105);
			this.textNew.Name = "textNew";
			this.textNew.ReadOnly = true;
			this.textNew.Size = new System.Drawing.Size(100, 20);
			this.textNew.TabIndex = 18;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(395, 126);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(37, 13);
			this.label5.TabIndex = 19;
			this.label5.Text = "Errors:";
			// 
			// textErrors
			// 
			this.textErrors.Location = new System.Drawing.Point(441, 124);
			this.textErrors.Name = "textErrors";
			this.textErrors.ReadOnly = true;
			this.textErrors.Size = new System.Drawing.Size(100, 20);
			this.textErrors.TabIndex = 20;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(553, 499);
			this.Controls.Add(this.textErrors);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textNew);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textExisting);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textErrorList);
			this.Controls.Add(this.textOutputFolder);
			this.Controls.Add(this.textGpxFile);
			this.Controls.Add(this.buttonAbout);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.buttonExit);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textProgress);
			this.Controls.Add(this.buttonSelectOutputFolder);
			this.Controls.Add(this.buttonSelectGpxFile);
			this.Controls.Add(this.buttonGo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "Geocaching Image Loader";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
