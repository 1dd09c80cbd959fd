using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Suite.Tests")]
