using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Program.Tests")]
[assembly: InternalsVisibleTo("Cynebex")]
