/*
 * Display name attribute that uses its text as a resource key and, on first read, replaces it with
 * the localized string, keeping the original when none exists.
 */
using System;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	[AttributeUsage( AttributeTargets.All )]
	internal class localDisplayNameAttribute : DisplayNameAttribute
	{
		private bool _localized;

		public localDisplayNameAttribute( string name ) : base( name )
		{
			this._localized = false;
		}

		public override string DisplayName
		{
			get
			{
				if ( !this._localized )
				{
					// Setting the flag first means a missing resource is looked up only once.
					this._localized = true;
					string localization = Resource.ResourceManager.GetString( base.DisplayNameValue );

					if ( localization != null )
					{
						base.DisplayNameValue = localization;
					}
				}
				return base.DisplayName;				
			}
		}
	}
}
