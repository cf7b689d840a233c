/*
 * Base for anything that converts to an Asn1Object: subclasses supply ToAsn1Object, and this class
 * derives encoding, hashing and equality from that object. GetEncoded writes through
 * Asn1OutputStream by default, or through DerOutputStream when "DER" is requested. GetDerEncoded
 * turns an IOException into null.
 */
using System;
using System.IO;

namespace Org.BouncyCastle.Asn1
{
	public abstract class Asn1Encodable
		: IAsn1Convertible
	{
		public const string Der = "DER";
		public const string Ber = "BER";

		/**
		 * Produce an object suitable for an Asn1OutputStream.
		 */
		public abstract Asn1Object ToAsn1Object();

		protected Asn1Encodable()
		{
		}

		public byte[] GetEncoded()
		{
			MemoryStream bOut = new MemoryStream();
			Asn1OutputStream aOut = new Asn1OutputStream(bOut);

			aOut.WriteObject(this);

			return bOut.ToArray();
		}

		public byte[] GetEncoded(string encoding)
		{
			// The comparison is case-sensitive, so any name other than exactly "DER", including
			// "BER", falls back to the default stream.
			if (encoding.Equals(Der))
			{
				MemoryStream bOut = new MemoryStream();
				DerOutputStream dOut = new DerOutputStream(bOut);

				dOut.WriteObject(this);

				return bOut.ToArray();
			}

			return this.GetEncoded();
		}

		public byte[] GetDerEncoded()
		{
			try
			{
				return GetEncoded(Asn1Encodable.Der);
			}
			catch (IOException)
			{
				return null;
			}
		}

		/// <summary>
		/// Sealed so that hashing and equality always go through the converted Asn1Object, and
		/// encodables that convert to equal objects compare equal with equal hashes.
		/// </summary>
		public sealed override int GetHashCode()
		{
			return ToAsn1Object().CallAsn1GetHashCode();
		}

		public sealed override bool Equals(
		    object obj)
		{
			if (obj == (object)this)
				return true;

			IAsn1Convertible other = obj as IAsn1Convertible;

			if (other == null)
				return false;

			Asn1Object p1 = ToAsn1Object();
			Asn1Object p2 = other.ToAsn1Object();
			// The reference check skips the structural comparison when both sides convert to the
			// same instance.
			if (p1 == p2)
				return true;
			return p1.CallAsn1Equals(p2);
		}
	}
}
