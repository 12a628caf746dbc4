/*
 * Shows a fixed, read-only help text about the main window's buttons and counters in a scrollable
 * box, and closes itself when its Close button is clicked. InitializeComponent builds and lays out
 * both controls when the window is constructed.
 */
using System.Windows.Forms;

namespace GeoImgLoader
{
	/// <summary>
	/// Tells how to use the main window.
	/// </summary>
	public class Help : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox textHelp;
		private System.Windows.Forms.Button buttonClose;

		public Help()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the container; the finalizer path skips it.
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
			this.textHelp = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textHelp
			// 
			this.textHelp.Location = new System.Drawing.Point(12, 12);
			this.textHelp.Multiline = true;
			this.textHelp.Name = "textHelp";
			this.textHelp.ReadOnly = true;
			this.textHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textHelp.Size = new System.Drawing.Size(440, 220);
			this.textHelp.TabIndex = 1;
			this.textHelp.Text = "Geocaching Image Loader downloads the images of a GPX file, so that they can be shown without a connection." + System.Environment.NewLine +
				System.Environment.NewLine +
				"1. \"Select GPX File...\" chooses the GPX file." + System.Environment.NewLine +
				"2. \"Select Output Folder...\" chooses the folder the images are stored in." + System.Environment.NewLine +
				"3. \"GO !!!\" downloads each image that an <img src=\"...\"> link in the GPX file names into the output folder, " +
				"and writes <name>_patched.gpx beside the GPX file, with those links pointing at the local copies." + System.Environment.NewLine +
				System.Environment.NewLine +
				"Existing counts the images already in the output folder, which are not downloaded again. " +
				"New counts the images downloaded, Errors those that could not be downloaded; " +
				"the error list tells which, and why." + System.Environment.NewLine +
				"\"Cancel\" stops after the current image, and then no patched file is written." + System.Environment.NewLine +
				"\"Exit\" closes the program. The GPX file and the output folder are remembered for the next start.";
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(377, 241);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// Help
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(464, 276);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textHelp);
			this.MaximizeBox = false;
			this.Name = "Help";
			this.Text = "Geocaching Image Loader - Help";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
