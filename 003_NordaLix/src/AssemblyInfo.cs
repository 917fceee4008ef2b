using CymeTix;
using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration(Versioning.Configuration)]
[assembly: AssemblyCompany(Versioning.Company)]
[assembly: AssemblyProduct(Versioning.Product)]
[assembly: AssemblyCopyright(Versioning.Copyright)]
[assembly: AssemblyTrademark(Versioning.Trademark)]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.

[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("C692F4DE-E019-402b-8EDA-79E8FA183DEC")]
