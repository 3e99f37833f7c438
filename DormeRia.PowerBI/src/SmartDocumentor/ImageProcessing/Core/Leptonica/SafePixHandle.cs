/*
 * Wraps a native Leptonica pix pointer so it is freed with pixDestroy on disposal; instances come
 * only from Create, which gives null for a zero pointer.
 */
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
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing) 
		{
			// A repeated Dispose call returns here, so Dispose reaches pixDestroy at most once.
			if (disposed)
				return;
			ReleaseHandle();
			disposed = true;
		}

		public void ReleaseHandle()
		{
			// A zero handle owns nothing, so the native call is skipped.
			if (nHandle != IntPtr.Zero)
				LeptDll.pixDestroy(ref nHandle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SafePixHandle(IntPtr pix)
		{
			nHandle = pix;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static SafePixHandle Create(IntPtr pix)
		{
			// A null pix gives no handle, so callers must handle a null result.
			return pix == IntPtr.Zero ? null : new SafePixHandle(pix);
		}

	}
}
