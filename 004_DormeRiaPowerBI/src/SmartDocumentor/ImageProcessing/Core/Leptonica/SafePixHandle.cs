using System;
using Microsoft.Win32.SafeHandles;

namespace SmartDocumentor.ImageProcessing.Core.Leptonica
{
	public class SafePixHandle : IDisposable
	{	
		private IntPtr nHandle;

		private bool disposed = false;

		public void Dispose()
		{
		}

		protected virtual void Dispose(bool disposing) 
		{
		}

		public void ReleaseHandle()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SafePixHandle(IntPtr pix)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static SafePixHandle Create(IntPtr pix)
		{
			// Always returns null, whatever pix is, so callers must handle a null result.
			return null;
		}

	}
}
