/*
 * Description attribute whose text is used as a resource key; on first read the text is replaced
 * by the localized string, or kept when no resource matches.
 */
using System;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	[AttributeUsage( AttributeTargets.All )]
	internal class localDescriptionAttribute : DescriptionAttribute
	{
		private bool _localized;

		public localDescriptionAttribute( string text ) : base( text )
		{
			this._localized = false;
		}

		public override string Description
		{
			get
			{
				if ( !this._localized )
				{
					// The flag is set before the lookup, so it runs once even when it finds
					// nothing.
					this._localized = true;
					string localization = Resource.ResourceManager.GetString( base.DescriptionValue );

					if ( localization != null )
					{
						base.DescriptionValue = localization;
					}
				}
				return base.Description;				
			}
		}
	}
}
