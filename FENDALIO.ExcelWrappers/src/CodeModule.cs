/*
 * Wraps a VBA code module, exposing its name, its line count and a slice of its source text.
 */
using FENDALIO.ComWrappers;
using Vbe = Microsoft.Vbe.Interop;

namespace FENDALIO.ExcelWrappers
{
	public class CodeModule : ComWrapper<Vbe.CodeModule>
	{
		public static CodeModule CreateWrapper(Vbe.CodeModule wrappedObject)
		{
			CodeModule wrapper = WrapperPoolsManager.GetWrapper(typeof(CodeModule)) as CodeModule;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new CodeModule(wrappedObject);
			}

			return wrapper;
		}

		private CodeModule(Vbe.CodeModule wrappedObject)
			: base(wrappedObject)
		{
		}

		public int CountOfLines => WrappedObject.CountOfLines;

		public string Name => WrappedObject.Name;

		public string get_Lines(int StartLine, int Count)
		{
			// StartLine and Count go to the host unchanged, so the host's own line numbering
			// applies here, not the zero-based indexing used by this library's collection
			// wrappers.
			return WrappedObject.get_Lines(StartLine, Count);
		}
	}
}
