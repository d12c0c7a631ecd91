using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;

using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ZenroBex.IO;

namespace ZenroBex
{
	public class ZenroBexHelper
	{
		/// <summary>
		/// Reads inStream from its current position to the end and returns a new in-memory deflated
		/// copy; inStream itself is not closed.
		/// </summary>
		public static Stream GetCompressedStreamCopy(Stream inStream)
		{	
			MemoryStream outStream = new MemoryStream();

			try
			{
				// The encoder used to compress our stream
				DeflaterOutputStream zOut = new DeflaterOutputStream(outStream, new Deflater(Deflater.BEST_COMPRESSION));

				// Copy our incoming byte into our compressed stream
				// Uses a 1000 byte buffer when copying to our new stream
				byte[] buf = new byte[1000];

				// Read returns 0 only at end of stream, which ends the loop; a short read of fewer
				// than 1000 bytes is not the end.
				int len = inStream.Read(buf, 0, 1000);
				while (len > 0)
				{
					zOut.Write(buf, 0, len);
					len = inStream.Read(buf, 0, 1000);
				}

				// This tells the DeflaterOutputStream that
				// we are done with our incoming stream
				// forces the encoder to finish encoding and
				// compress the rest of outStream
				zOut.Finish();
		
				// Tell the compressing stream that we are
				// done writing to it so it can finalize it's
				// encoding process properly.
				zOut.Flush();

				// Rewind so the next sink reads from the first compressed byte, not from the end.
				outStream.Position = 0;
			}
			catch(Exception ex)
			{
				FileIO.Write("ZenroBexHelper => GetCompressedStreamCopy => " + ex.ToString());
				throw new Exception("Exception is occurred at GetCompressedStreamCopy in ZenroBexHelper", ex);
			}
			return outStream;
		}

		public static Stream GetUncompressedStreamCopy(Stream inStream)
		{

			try
			{
				// Nothing is read here: the result inflates lazily from inStream, so inStream must
				// stay open until the result is consumed.
				return new InflaterInputStream(inStream);
			}
			catch(Exception ex)
			{
				FileIO.Write("ZenroBexHelper => GetUncompressedStreamCopy => " + ex.ToString());
				throw new Exception("Exception is occurred at GetUncompressedStreamCopy in ZenroBexHelper", ex);

			}
			
			
		}

		//해당 Stream에서 내용을 읽어서, MemoryStream을 생성하여 리턴
		public static Stream Stream2MemStream(Stream stream)
		{
			// An empty source yields an empty stream at position 0.
			MemoryStream memStream = new MemoryStream();

			try
			{
				byte[] buffer = new byte[1024];
				int readCount = 0;
				do
				{
					readCount = stream.Read(buffer, 0, buffer.Length);
					if(readCount > 0)
					{
						memStream.Write(buffer, 0, readCount);
					}
				}while(readCount > 0);

				//Read를 하고나서, 위치가 마지막으로 이동해 있으므로 반드시 셋팅작업을 해줌으로써
				//이 Stream을 건네 받은 클래스에서 정상적으로 처리하도록 한다.
				memStream.Position = 0;
			}
			catch(Exception ex)
			{
				FileIO.Write("ZenroBexHelper => Stream2MemStream => " + ex.ToString());
				throw new Exception("Exception is occurred at Stream2MemStream in ZenroBexHelper", ex);

			}
			return memStream;
			
		}

	}
}
