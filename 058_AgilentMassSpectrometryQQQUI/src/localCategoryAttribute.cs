/*
 * Category attribute whose name is used as a resource key, so the grid shows the localized
 * category, or the raw name when no resource exists.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	[AttributeUsage(AttributeTargets.All)]
	class localCategoryAttribute : CategoryAttribute
	{
		public localCategoryAttribute(string name)
			: base(name)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return Resource.ResourceManager.GetString(value);
		}
	}
}
