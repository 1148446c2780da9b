/*
 * Holds the ChipCube device settings as a business object over a ChipCubeConfig and maps them to
 * and from the serializer's ChipCubeDeviceSettings class. Every copy step defers to the base type,
 * so only the inherited settings are carried across.
 */
using System;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	/// <seealso cref="../Serializer/ChipCubeDeviceSettings.cs"/>
	/// <remarks>
	/// UI ready.
	/// </remarks>
	public sealed class ChipCubeDeviceSettings: LCDeviceSettingsType, IChipCubeDeviceSettings
	{
		public ChipCubeDeviceSettings(ChipCubeConfig configuration)
			: base(configuration)
		{
		}

		protected override System.Object CreateSerializerObject()
		{
			return new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings();
		}

		protected override void OnCopyFrom(IBusinessObject src)
		{
			base.OnCopyFrom(src);
			// The cast throws InvalidCastException if src is not a ChipCubeDeviceSettings, so
			// copies work only between objects of this type.
			ChipCubeDeviceSettings srcDeviceSettings = (ChipCubeDeviceSettings)src;
		}




		protected override void OnCopyFromSerializer(System.Object serObj)
		{
			base.OnCopyFromSerializer(serObj);
			Serializer.ChipCubeDeviceSettings serDeviceSettings = (Serializer.ChipCubeDeviceSettings)serObj;
		}

		protected override void OnCopyToSerializer(System.Object serObj)
		{
			base.OnCopyToSerializer(serObj);
			Serializer.ChipCubeDeviceSettings serDeviceSettings = (Serializer.ChipCubeDeviceSettings)serObj;
		}

		[NoLimitCheck(true)]
		[IncludeIntoReport(false)]
		public new ChipCubeConfig Configuration
		{
			get
			{
				// Narrows the base configuration to ChipCubeConfig; the constructor hands a
				// ChipCubeConfig to the base, which is what this cast relies on.
				return (ChipCubeConfig)base.Configuration;
			}
		}
	}
}
