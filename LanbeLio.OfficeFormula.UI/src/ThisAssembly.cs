/*
 * Static helpers that read icons and streams embedded in this assembly, with resource names scoped
 * to the namespace of ResourceType.
 */
using LanbeLio.OfficeFormula.UI.res;
using System;
using System.Drawing;
using System.IO;

/// <summary>
/// ThisAssembly class for UI of Office formulas
/// </summary>
class ThisAssembly
{
    public static Icon LoadResourceIcon( string name )
    {
        return new Icon( typeof( ResourceType ), name );
    }


    public static Stream GetResStream( string filename )
    {
        Type type = typeof( ResourceType );
        // A null return means no embedded resource with that name exists under ResourceType's
        // namespace. The null is turned into an ArgumentException that names the file.
        Stream stream = type.Module.Assembly.GetManifestResourceStream( type, filename );

        if( stream == null )
        {
            throw new ArgumentException( "No resource named \"" + filename + "\" found" );
        }

        return stream;
    }


    public static class Icons
    {
        public const string ExcelPlugin16 = "excelPlugin16.ico";
        public const string refEditRestore = "restore.ico";
    }
}
