/*
 * IOException subtype for ASN.1 errors, so callers that catch IOException, such as GetDerEncoded,
 * catch it too; it only forwards a message and an inner exception.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
	[System.Serializable]
	public class Asn1Exception
		: IOException
	{
		public Asn1Exception()
		{
		}

		public Asn1Exception(string message)
			: base(message)
		{
		}

		public Asn1Exception(string message, System.Exception exception)
			: base(message, exception)
		{
		}
	}
}
