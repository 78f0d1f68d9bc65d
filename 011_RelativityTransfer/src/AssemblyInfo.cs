using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly:AssemblyTitle("Relativity.Transfer.Client.Core")]
[assembly:AssemblyDescription("Relativity Transfer .NET API")]
[assembly:AssemblyConfiguration("")]
[assembly:AssemblyCompany("Relativity")]
[assembly:AssemblyProduct("Relativity.Transfer.Client.Core")]
[assembly:AssemblyCopyright("Copyright © 2017 Relativity All Rights Reserved.")]
[assembly:AssemblyTrademark("")]
[assembly:AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly:ComVisible(false)]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision

[assembly:AssemblyVersion("6.3.7.4")]
[assembly:AssemblyFileVersion("6.3.7.4")]

[assembly:InternalsVisibleTo("Transfer.Client.Core.Tests")]
[assembly:InternalsVisibleTo("Relativity.Transfer.Client.Http")]
[assembly:InternalsVisibleTo("Relativity.Transfer.Client.Aspera")]
[assembly:InternalsVisibleTo("Aspera.Tests")]
[assembly:InternalsVisibleTo("Http.Tests")]

[assembly:CLSCompliant(false)]
