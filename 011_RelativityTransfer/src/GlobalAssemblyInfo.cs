using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyCompany("kCura Corporation")]
[assembly: AssemblyProduct("Transfer")]

[assembly: AssemblyVersion("6.3.7.4")]
[assembly: AssemblyFileVersion("6.3.7.4")]

[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
