/*
 * A borderless splash window that closes itself after four seconds and lets the user turn off
 * showing it at startup by flipping the ShowSplash setting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Licensing
{
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer splashTimer;
		private System.Windows.Forms.CheckBox hideSplashCheckBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public SplashForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void OnSplashTimerTick(object sender, System.EventArgs e)
		{
			// Disabling the timer first stops further ticks from calling Close again.
			splashTimer.Enabled = false;
			Close();
		}

		private void OnHideSplashCheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box stores false in the ShowSplash setting that Main reads; unchecking
			// stores true.
			PrintScreen.Properties.Settings.Default.ShowSplash = 
!hideSplashCheckBox.Checked;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the timer, so disposing it also stops and frees the timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = 
new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			splashTimer = new System.Windows.Forms.Timer(components);
			hideSplashCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// splashTimer
			// 
			splashTimer.Enabled = true;
			splashTimer.Interval = 4000;
			splashTimer.Tick += new System.EventHandler(OnSplashTimerTick);
			// 
			// checkBox1
			// 
			hideSplashCheckBox.AutoSize = true;
			hideSplashCheckBox.BackColor = System.Drawing.Color.Transparent;
			hideSplashCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			hideSplashCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hideSplashCheckBox.Location = new System.Drawing.Point(12, 347);
			hideSplashCheckBox.Name = "checkBox1";
			hideSplashCheckBox.Size = new System.Drawing.Size(168, 17);
			hideSplashCheckBox.TabIndex = 0;
			hideSplashCheckBox.Text = "Do not display on startup";
			hideSplashCheckBox.UseVisualStyleBackColor = false;
			hideSplashCheckBox.CheckedChanged += new System.EventHandler(this.OnHideSplashCheckedChanged);
			// 
			// frmSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = (
System.Drawing.Image)(resources.GetObject("$this.BackgroundImage"));
			this.ClientSize = new System.Drawing.Size(617, 376);
			this.ControlBox = false;
			this.Controls.Add(hideSplashCheckBox);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmSplash";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmSplash";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
