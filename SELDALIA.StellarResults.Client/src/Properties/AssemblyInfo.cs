using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. The About box shows the product, version and copyright.
[assembly: AssemblyTitle("SELDALIA Stellar Results Client")]
[assembly: AssemblyDescription("Simulates telescopes at observatories watching stars, deep-sky objects and satellites.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("SELDALIA")]
[assembly: AssemblyProduct("SELDALIA Stellar Results")]
[assembly: AssemblyCopyright("Copyright © SELDALIA 2007")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.
[assembly: ComVisible(false)]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The unit tests drive the forms and read the settings.
[assembly: InternalsVisibleTo("SELDALIA.StellarResults.UnitTest")]
