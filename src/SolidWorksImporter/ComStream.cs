/*
 * Adapts a COM IStream to System.IO.Stream so .NET code can read, write, seek, resize and close
 * it. Read and Seek get their COM out-values by pinning a boxed integer, passing its address, and
 * then unboxing the value the COM call wrote there. A nonzero offset goes through a temporary
 * buffer because IStream takes a plain array with no offset. Read, Write, Seek, Length and
 * SetLength all call through the one stored IStream field, which Close releases and clears.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SolidWorksImporter
{
    /// <summary>
    /// Wraps a native COM IStream with a .NET compatible Stream class 
    /// </summary>
    /// 
    public class ComStream : Stream
    {
        /// <summary>
        /// Passed to IStream.Stat so the returned STATSTG leaves out the element name, which Length
        /// does not use.
        /// </summary>
        private const int STATFLAG_NONAME = 1;

        private System.Runtime.InteropServices.ComTypes.IStream data;

        /// <summary>
        /// Stores the caller's IStream reference as is; Close later releases it with
        /// Marshal.ReleaseComObject.
        /// </summary>
        public ComStream(ref IStream stream)
        {
            data = stream;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            Int32 bytesRead = 0;

            object nBytes = bytesRead;
            GCHandle gcBytes = new GCHandle();

            try
            {
                // Pinning holds the boxed int at a fixed address while IStream.Read writes the
                // byte count into it through pBytes.
                gcBytes = GCHandle.Alloc(nBytes, GCHandleType.Pinned);

                IntPtr pBytes = gcBytes.AddrOfPinnedObject();

                if (offset != 0)
                {
                    // IStream.Read fills an array from index 0, so with offset 10 and count 4 the
                    // bytes land in tempBuffer[0..3] and only bytesRead of them are copied to
                    // buffer starting at index 10.
                    byte[] tempBuffer = new byte[count];
                    data.Read(tempBuffer, count, pBytes);
                    bytesRead = System.Convert.ToInt32(nBytes);

                    System.Array.Copy(tempBuffer, 0, buffer, offset, bytesRead);
                }
                else
                {
                    data.Read(buffer, count, pBytes);
                    bytesRead = System.Convert.ToInt32(nBytes);
                }
            }
            finally
            {
                if (gcBytes.IsAllocated) gcBytes.Free();
            }
            // The count comes from the COM stream itself and can be below count, or zero when no
            // bytes remain.
            return bytesRead;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            // the number of bytes written is not requested,
            // so use pointer = IntPtr.Zero
            IntPtr pointer = new IntPtr(0);

            if (offset != 0)
            {
                int tempLen = 0;
                // Limits the copy to the bytes present after offset: with count 8, buffer length
                // 10 and offset 5, tempLen is 5; a negative result becomes 0.
                tempLen = Math.Max(0, Math.Min(count, buffer.Length - offset));

                byte[] tempBuffer = new byte[tempLen + 1];
                System.Array.Copy(buffer, offset, tempBuffer, 0, tempLen);
                data.Write(tempBuffer, tempLen, pointer);
            }
            else
            {
                // write from the beginning.....
                data.Write(buffer, count, pointer);
            }
        }

        /// <summary>
        /// Casting origin to int works because SeekOrigin Begin, Current and End are 0, 1 and 2,
        /// the same values IStream uses for its seek modes; the method returns the new absolute
        /// position.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            Int64 ret = 0L;

            // Create a wrapper object to pass to Seek(...pLibNewPosition)
            object nRet = ret;
            GCHandle gcNRet = new GCHandle();
            try
            {
                gcNRet = GCHandle.Alloc(nRet, GCHandleType.Pinned);

                // get pointer to "object wrapper"
                IntPtr pLibNewPosition = gcNRet.AddrOfPinnedObject();

                // Call IStream.Seek to get the current stream position which
                // will be written into nRet --> pLibNewPosition (object wrapper)
                data.Seek(offset, (int)origin, pLibNewPosition);

                // get the value type (Int64) from our object wrapper
                ret = System.Convert.ToInt64(nRet);
            }
            finally
            {
                if (gcNRet.IsAllocated) gcNRet.Free();
            }

            return ret;
        }


        public override long Length
        {
            get
            {
                // This local shadows the field, so the COM stream is reached through this.data
                // below.
                System.Runtime.InteropServices.ComTypes.STATSTG data;

                // init data
                data = new System.Runtime.InteropServices.ComTypes.STATSTG();

                this.data.Stat(out data, STATFLAG_NONAME);
                // cbSize is the stream's total size in bytes, taken from the COM stream's own
                // statistics.
                return data.cbSize;
            }
        }

        /// <summary>
        /// Does nothing, since writes are passed straight to the COM stream.
        /// </summary>
        public override void Flush()
        {
        } // unsupported


        public override void Close()
        {
            // The null check makes a second Close do nothing; after Close, the members that call
            // through data have no stream left.
            if (data != null)
            {
                if (Marshal.IsComObject(data)) Marshal.ReleaseComObject(data);
                data = null;
                GC.SuppressFinalize(this);
            }
        }


        /// <summary>
        /// CanRead, CanWrite and CanSeek all report true without asking the COM stream.
        /// </summary>
        public override bool CanRead
        {
            get { return true; }
        }
        public override bool CanWrite
        {
            get { return true; }
        }
        public override bool CanSeek
        {
            get { return true; }
        }

        public override long Position
        {
            // Seeking zero bytes from Current moves nothing and returns the current position; the
            // setter seeks to an absolute offset from Begin.
            get { return Seek(0, System.IO.SeekOrigin.Current); }
            set { Seek(value, System.IO.SeekOrigin.Begin); }
        }

        public override void SetLength(long Value)
        {
            // Resizes the underlying COM stream directly; the current position is not adjusted
            // here.
            data.SetSize(Value);
        }
    }

}
