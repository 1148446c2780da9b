using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms.Integration;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.RapidControl.StatusDashboard
{
	/// <summary>
	/// Lets a Windows Forms host show the WPF PlugInContainer for one plug-in through an
	/// ElementHost.
	/// </summary>
	public class StatusPluginFormsControl : System.Windows.Forms.UserControl
	{
		private RCUIStatus m_rcUiStatus;
		private System.Windows.Forms.Integration.ElementHost mEHost;
		private PlugInContainer m_controlForWinForms;

		#region Constructor.
		/// <summary>
		/// The constructor for the StatusPluginFormsControl control.
		/// </summary>
		/// <param name="plugin">Instance of the Plugin control that Status
		/// Dashboard will use</param>
		public StatusPluginFormsControl(IRCStatusDashboardPlugIn plugin)
		{
			m_rcUiStatus = new RCUIStatus(plugin);

			InitializeComponent();

			// Create the host.
			mEHost = new ElementHost();
			mEHost.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(mEHost);

			// Create an instance of the status WPF control and
			// initialize its data context.
			m_controlForWinForms = new PlugInContainer();
			// The data context must be set before the control becomes the host's child, so
			// bindings resolve against the plug-in view model.
			m_controlForWinForms.DataContext = m_rcUiStatus.PluginViewModel;
            // add the external ViewModel resources so that RC.Shell can change them runtime
            m_controlForWinForms.ExternalResourceDictionaries = m_rcUiStatus.PluginViewModel.ResourceDictionary;
			
            // Add the wpf control to the host.
			mEHost.Child = m_controlForWinForms;
		}
		#endregion Constructor.

		#region Event Handlers.
		#region Dispose.
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// need to get rid of the size changed event to prevent memory leaks.
				FrameworkElement childFrameworkElement = mEHost.Child as FrameworkElement;
				if (childFrameworkElement != null)
				{
                    // Detaches the host's private handler by name; CreateDelegate throws if
                    // ElementHost has no method with that name and signature.
                    SizeChangedEventHandler handler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), mEHost, "childFrameworkElement_SizeChanged");
                    childFrameworkElement.SizeChanged -= handler;
				}

				if(m_rcUiStatus != null)
				{
					if (m_rcUiStatus != null)
					{
						((IDisposable)m_rcUiStatus).Dispose();
						m_rcUiStatus = null;
					}
				}

				if (mEHost != null)
				{
					// The child is detached before the host is disposed, so the WPF control is
					// released from the host first.
					mEHost.Child = null;
					mEHost.Parent = null;
					mEHost.Dispose();
					mEHost = null;
				}

				// Runs after mEHost has been set to null, so a second Dispose call would fail at
				// mEHost.Child.
				if (m_controlForWinForms != null)
				{
					IDisposable disposable = m_controlForWinForms as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}

				if(components != null)
				  components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Dispose.
		#endregion Event Handlers.

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		private System.ComponentModel.IContainer components;
	}
}
