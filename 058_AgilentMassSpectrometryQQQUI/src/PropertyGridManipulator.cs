/*
 * Sets the splitter of a WinForms PropertyGrid by reaching its non-public "gridView" field and
 * calling that object's non-public MoveSplitterTo through reflection.
 * MoveSplitterToLongestDisplayName measures the longest display name among the selected object's
 * properties and passes that width to MoveSplitter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	class PropertyGridManipulator
	{
		public static void MoveSplitter(PropertyGrid propertyGrid, int x)
		{
			// Throws if the grid type has no such field, so callers must expect reflection
			// failures.
			object gridView = typeof(PropertyGrid).InvokeMember(
				"gridView",
				BindingFlags.Instance | BindingFlags.GetField | BindingFlags.NonPublic,
				null, propertyGrid, null);

			gridView.GetType().InvokeMember(
				"MoveSplitterTo",
				BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, 
				null, gridView, new object[] { x });
		}

		public static void MoveSplitterToLongestDisplayName(PropertyGrid propertyGrid, int iPadding)
		{
			// Any exception, such as a null SelectedObject or a failed reflection call, is
			// swallowed and the splitter stays where it was.
			try
			{
				Type type = propertyGrid.SelectedObject.GetType();
				PropertyInfo[] properties = type.GetProperties();
				string longestDispalyName = ""; // Trying to find the longest display name
				foreach (PropertyInfo p in properties)
				{
					object[] attributes = p.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false);
					foreach (Attribute attribute in attributes)
					{
						// Only the exact DisplayNameAttribute or localDisplayNameAttribute count;
						// reading DisplayName on the latter yields the localized text.
						if (attribute.GetType() == typeof(System.ComponentModel.DisplayNameAttribute) || attribute.GetType() == typeof(localDisplayNameAttribute))
						{
							DisplayNameAttribute nameAttribute = (DisplayNameAttribute)attribute;
							if (nameAttribute.DisplayName.Length > longestDispalyName.Length)
							{
								longestDispalyName = nameAttribute.DisplayName;
							}
						}
					}
				}

				// longset display name found

				Size sz = TextRenderer.MeasureText(longestDispalyName, propertyGrid.Font);
				
				// The position is the text width in pixels plus padding plus 10, e.g. 120 px with
				// padding 5 puts the splitter at 135.
				MoveSplitter(propertyGrid, sz.Width + iPadding + 10 );

			}
			catch { }
		}
	}
}
