using System;
using System.Drawing.Imaging;
using FENDALIO.PlatformInvoke;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FENDALIO.Utilities.Graphics
{
	[Serializable]
	public class ImageInfo
	{
		/// <summary>
		/// Height in points
		/// </summary>
		public float Height { get; set; }

		/// <summary>
		/// Width in points
		/// </summary>
		public float Width { get; set; }

		public string FileName { get; set; }

		public ImageInfo()
		{
		}

		/// <summary>
		/// Create an image info.  
		/// </summary>
		/// <param name="width">in points</param>
		/// <param name="height">in points</param>
		public ImageInfo(float width, float height)
		{
			Height = height;
			Width = width;
		}

		/// <summary>
		/// Create an imageInfo with a filename
		/// </summary>
		public ImageInfo(float width, float height, string fileName)
		{
			Height = height;
			Width = width;
			FileName = fileName;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		public ImageInfo(ImageInfo objToCopy)
		{
			Height = objToCopy.Height;
			Width = objToCopy.Width;
			FileName = objToCopy.FileName;
		}

		/// <summary>
		/// Convert an Excel chart image metafile to bytes
		/// </summary>
		public static byte[] ConvertMetafileToByteArray(Metafile mf)
		{
			// Once its handle is taken, mf can no longer be used for drawing. The handle is
			// deleted in finally on both success and failure.
			IntPtr hEnhMetafile = IntPtr.Zero;
			byte[] buffer;
			try
			{
				//marshall the Image object to enhanced Metafile handle (defined in gdi32.dll)
				hEnhMetafile = mf.GetHenhmetafile();
				// The first call passes a null buffer to get the required size. The result is
				// unsigned, so the check only catches 0, which signals failure.
				uint bufSize = Gdi32.GetEnhMetaFileBits(hEnhMetafile, 0, null);
				if (bufSize <= 0)
				{
					int errorCode = Marshal.GetLastWin32Error();
					throw new Win32Exception(errorCode);
				}

				//convert the enhanced metafile handle to bytes
				buffer = new byte[bufSize];
				// The second call copies the metafile into a buffer of exactly the size reported
				// by the first.
				if (Gdi32.GetEnhMetaFileBits(hEnhMetafile, bufSize, buffer) <= 0)
				{
					int errorCode = Marshal.GetLastWin32Error();
					throw new Win32Exception(errorCode);
				}
			}
			finally
			{
				//free platform memory
				Gdi32.DeleteEnhMetaFile(hEnhMetafile);
			}
			return buffer;
		}
	}
}
