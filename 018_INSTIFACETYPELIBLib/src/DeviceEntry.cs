/*
 * A COM-visible record for one device: four BSTR strings for resource, device name, model and
 * serial number, then an integer type id and two 16-bit flags.
 */
using System;
using System.Runtime.InteropServices;

namespace INSTIFACETYPELIBLib
{
	[ComVisible(true)]
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	[Guid("631F1500-899C-11D2-BAD5-00A0C9991C89")]
	public struct DeviceEntry
	{
		[MarshalAs(UnmanagedType.BStr)] public string resourceName;
		[MarshalAs(UnmanagedType.BStr)] public string deviceName;
		[MarshalAs(UnmanagedType.BStr)] public string modelNumber;
		[MarshalAs(UnmanagedType.BStr)] public string serialNumber;
		public int typeId;
		public short reenumerate;
		public short started;
	}
}
