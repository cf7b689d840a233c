/*
 * Holds the object identifier of the ANSSI FRP256v1 curve as a static constant; the private
 * constructor prevents instances.
 */
using Org.BouncyCastle.Asn1;

namespace Org.BouncyCastle.Asn1.Anssi
{
	public sealed class AnssiObjectIdentifiers
	{
		private AnssiObjectIdentifiers()
		{
		}

		public static readonly DerObjectIdentifier FRP256v1 = new DerObjectIdentifier("1.2.250.1.223.101.256.1");
	}
}
