/*
 * Abstract base for streaming ASN.1 writers: it keeps the stream given at construction and exposes
 * it to subclasses through Out, while subclasses implement adding objects, raw output and closing.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
	public abstract class Asn1Generator
	{
		private Stream _out;

		public abstract void AddObject(
			Asn1Encodable obj);

		public abstract Stream GetRawOutputStream();

		public abstract void Close();

		protected Asn1Generator(
			Stream outStream)
		{
			_out = outStream;
		}

		protected Stream Out
		{
			get
			{
				return _out;
			}
		}
	}
}
