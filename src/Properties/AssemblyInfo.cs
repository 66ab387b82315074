using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RennoVik.Tests")]
