using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("PicturePalette")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("PelteNex")]
[assembly: AssemblyProduct("PicturePalette")]
[assembly: ComVisible(false)]
[assembly: Guid("18c2f49b-1fbb-469d-a4d5-8b5f595372d3")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: NeutralResourcesLanguageAttribute("en-US")]
