using System.Collections;

using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1
{
	/**
	 * A growable array of Asn1Encodables.
	 */
	public class Asn1EncodableVector
		: IEnumerable
	{
		private IList v = Platform.CreateArrayList();

		/// <summary>
		/// Because of params, new Asn1EncodableVector() starts empty.
		/// </summary>
		public Asn1EncodableVector(params Asn1Encodable[] v)
		{
			Add(v);
		}

		public static Asn1EncodableVector FromEnumerable(IEnumerable e)
		{
			Asn1EncodableVector v = new Asn1EncodableVector();
			// The foreach cast throws InvalidCastException if an element is not an Asn1Encodable.
			foreach (Asn1Encodable asn1Encodable in e)
			{
				v.Add(asn1Encodable);
			}
			return v;
		}

		/**
		 * Add an encodable to the vector.
		 *
		 * @param obj the encodable to add.
		 */
		public void Add(params Asn1Encodable[] objs)
		{
			// Unlike AddOptional, null elements are stored as given. A null array throws.
			foreach (Asn1Encodable obj in objs)
			{
				v.Add(obj);
			}
		}

		/// <summary>
		/// Skips a null array and null elements, so optional fields can be passed without checks.
		/// </summary>
		public void AddOptional(params Asn1Encodable[] objs)
		{
			if (objs != null)
			{
				foreach (Asn1Encodable obj in objs)
				{
					if (obj != null)
					{
						v.Add(obj);
					}
				}
			}
		}

		public Asn1Encodable this[int index]
		{
			get { return (Asn1Encodable)v[index]; }
		}

		[System.Obsolete("Use 'object[index]' syntax instead")]
		public Asn1Encodable Get(int index)
		{
			return this[index];
		}

		[System.Obsolete("Use 'Count' property instead")]
		public int Size
		{
			get { return v.Count; }
		}

		public int Count
		{
			get { return v.Count; }
		}

		/**
		 * Return the objects in the vector as an IEnumerable
		 *
		 * @return an IEnumerator
		 */
		public IEnumerator GetEnumerator()
		{
			return v.GetEnumerator();
		}
	}
}
