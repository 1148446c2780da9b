// Stand-in for the device-control framework's interface assembly as callers load it by name (Assembly.Load("RapidControlIF")) to resolve
// key value types from type names: the types stand in stubs/Agilent.RapidControl and are forwarded there.
using System.Runtime.CompilerServices;
using Agilent.RapidControl.KeyValueInterfaces;

[assembly: TypeForwardedTo(typeof(IRCKeyValue))]
[assembly: TypeForwardedTo(typeof(IRCKeyValueBool))]
[assembly: TypeForwardedTo(typeof(IRCKeyValueInt))]
[assembly: TypeForwardedTo(typeof(IRCKeyValueDouble))]
[assembly: TypeForwardedTo(typeof(IRCKeyValueString))]
[assembly: TypeForwardedTo(typeof(IRCKeyValueCollection))]
