using System.Reflection;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("CONEX-AGP")]
[assembly: AssemblyDescription("CONEX-AGP applet: drives the X and Y axes, one CONEX-AGP controller each, over a USB virtual COM port.")]
[assembly: AssemblyCopyright("Copyright © Pelrevan")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
