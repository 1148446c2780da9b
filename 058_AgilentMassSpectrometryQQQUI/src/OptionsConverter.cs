using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	/// <summary>
	/// Shows a fixed drop-down list per property, keyed by property name in OptionsMap, with items
	/// shown through resource lookups.
	/// </summary>
	class OptionsConverter : StringConverter
   {
		public static Dictionary<String, TypeConverter.StandardValuesCollection> OptionsMap = null;
		public static void AddOptions( String id, TypeConverter.StandardValuesCollection svc )
		{
			if( OptionsMap == null )
			{
				OptionsMap = new Dictionary<String, TypeConverter.StandardValuesCollection>();
			}
			// Removing first lets a second registration replace the first one instead of throwing
			// on a duplicate key.
			OptionsMap.Remove(id);
			OptionsMap.Add( id, svc );
		}
		//  this method returns whether or not the pulldowns will return a set value
		//     or whether they can accept typed data
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

		//  this method returns whether or not the pulldown list is a fixed list of values 
		//     and nothing else may be entered
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         return true;
      }

		//  this method is required due to the typedata not matching
      public override object ConvertFrom(ITypeDescriptorContext context,
         System.Globalization.CultureInfo culture, object value)
      {
         TypeConverter.StandardValuesCollection svc = GetStandardValues(context);
			foreach( object o in svc )
			{
				// Matches either the localized text or the raw option text. This cast throws if
				// value is not a string.
				if ((string)value == Resource.ResourceManager.GetString( o.ToString(), culture ))
				{
					return o;
				}

				if (value.ToString() == o.ToString())
				{
					return o;
				}
			}
            // When nothing matches, a plain object comes back, not a value of the property type.
            return new object();
        }

      // called to display results
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value,
			Type destinationType)
		{
			// Without a context there is no property descriptor, so only the resource lookup is
			// tried.
			if( context == null  )
			{
				String localization = Resource.ResourceManager.GetString( value.ToString(), culture );

				if ( localization != null )
				{
					return localization;
				}

				return value;
			}

			if ( context.PropertyDescriptor.PropertyType != typeof(String) && destinationType == typeof(System.String) )
			{
				try
				{

					String localization = Resource.ResourceManager.GetString( value.ToString(), culture );

					if ( localization != null )
					{
						return localization;
					}
				}
				catch{}
				
				return value.ToString();
			}

			if( context.PropertyDescriptor.Name == "ShowSplitMethod" || destinationType == typeof(System.String) )
			{
				return value;
			}

			return Activator.CreateInstance( destinationType, new object[]{ new char[1] } );
      }

		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context)
		{
			TypeConverter.StandardValuesCollection type;
			// Throws when OptionsMap is still null, that is before any AddOptions call.
			if( OptionsMap.TryGetValue(context.PropertyDescriptor.Name, out type) )
			{
				return type;
			}
			return new TypeConverter.StandardValuesCollection( new String[]{ "UNDEFINED" } );
		}

	}
}
