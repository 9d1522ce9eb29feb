using System.Reflection;
using System.Runtime.InteropServices;

// Shown by Help > About (Application.ProductName and ProductVersion).
[assembly: AssemblyTitle("MVC Shell")]
[assembly: AssemblyProduct("MVC Shell")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
