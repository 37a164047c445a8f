/*
 * Starts the program and holds settings shared across it: a file-dialog filter, page and printer
 * settings, and a tiled print document. Main opens a file given as the only argument and shows the
 * splash screen when the saved setting allows. It then runs a silent update check once the stored
 * next-check time has passed, and starts the main window only when that check returns false.
 */
using System;
using System.Windows.Forms;

namespace App.Licensing
{
	internal static class Program
	{
		public static MainForm Host;

		public static AppContext Context;

		/// <summary>
		/// Pipe-separated pairs of description and pattern, in the format Windows Forms file
		/// dialogs take for their Filter property.
		/// </summary>
		public static string FileFilter = "Bitmap files(*.bmp)|*.bmp" + 
"|GIF files(*.gif)|*.gif" + 
"|JPeg files(*.jpg;*.jpeg)|*.jpg;*.jpeg" + 
"|PNG files(*.png)|*.png" + 
"|TIFF files(*.tiff)|*.tiff" + "|Image files(*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff)|*.bmp" + 
";*.gif;*.jpg;*.jpeg;*.png;*.tiff|All files(*.*)|*.*";
		public static System.Drawing.Printing.PageSettings PageSetup = 
new System.Drawing.Printing.PageSettings();
		public static System.Drawing.Printing.PrinterSettings PrinterSetup = 
new System.Drawing.Printing.PrinterSettings();
		public static TiledPrintDocument PrintDocument = new TiledPrintDocument();
		private static string CopyrightNotice = 
"Copyright (c) 2005-2007 Brirero Corporation, All Rights Reserved.  This is licens" + 
"ed software.  The information and descriptions contained herein embody confidenti" + 
"al and proprietary information which is the property of Brirero Corporation or it" + 
"s licensors. Such information and descriptions may not be copied, reproduced, dis" + 
"closed to others, published or used, in whole or in part, for any purpose other t" + 
"han those permitted in the license agreement without the express prior written pe" + 
"rmission of Brirero Corporation.";

		/// <summary>
		/// 	The main entry point for the application. Accepts one argument (the filename to open).
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// Must run before any form is created, so it comes before the MainForm construction
			// below.
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			InitializeApplication();
			Context = new AppContext(new CaptureService());
			MainForm mainForm = new MainForm();
			// Only exactly one argument opens a file; none or several are ignored.
			if (args.Length == 1)
			{
				mainForm.OpenDocument(System.IO.Path.GetFullPath(args[0]));
			}
			if (PrintScreen.Properties.Settings.Default.ShowSplash)
			{
				SplashForm splash = new SplashForm();
				splash.ShowDialog();
			}
			if (!CheckForUpdatesIfDue())
			{
				System.Windows.Forms.Application.Run(mainForm);
			}
		}

		/// <summary>
		/// Returns what UpdateChecker.Run reports; any exception shows an error box, is logged, and
		/// yields false.
		/// </summary>
		public static bool TryCheckForUpdates(bool interactive)
		{
			try
			{
				return UpdateChecker.Run(interactive);
			}
			catch (System.Exception exception)
			{
				AppHelpers.ShowError("AutoUpdate is malfunctioning.\n\nPlease go to www.brirero.com and download the latest" + 
					" updates.");
				Logger.LogMessage(exception.ToString());
			}
			return false;
		}

		public static bool CheckForUpdatesIfDue()
		{
			// The setting holds the due time as a tick count, which is read here as a DateTime and
			// compared with local time.
			System.DateTime nextCheck = 
new System.DateTime(PrintScreen.Properties.Settings.Default.nextcheck);
			if (nextCheck < System.DateTime.Now)
			{
				try
				{
					return UpdateChecker.Run(false);
				}
				catch (System.Exception exception)
				{
					// Unlike TryCheckForUpdates, a failure here is only logged, and returning
					// false lets Main still open the main window.
					Logger.LogMessage(exception.ToString());
				}
			}
			return false;
		}

		private static void InitializeApplication()
		{
		}
	}
}
