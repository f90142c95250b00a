/*
 * Creates the bootstrapper as WPF startup begins, before the base startup handling runs, and
 * disposes it when the application object is disposed.
 */
using System;
using MahApps.Metro.Controls;
using MetroLog;
using FLib;

namespace JalviNex.Win
{
	public sealed partial class App : IDisposable
	{
		private Bootstrapper Bootstrapper;

		// http://stackoverflow.com/questions/11138023/wpf-application-startup-event
		protected override void OnStartup(System.Windows.StartupEventArgs e)
		{
			Bootstrapper = new Bootstrapper();

			base.OnStartup(e);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool dispose)
		{
			Bootstrapper.Dispose();
		}
	}
}
