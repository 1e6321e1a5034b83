/*
 * Identifies an image by id and icon size, so Equals and GetHashCode both use exactly those two
 * fields.
 */
namespace Zalvarex.ControlCenter.SharedData.Main
{
	public class ImageKey
	{
		public string Id { get; set; }
		public int IconSize { get; set; }


		public ImageKey()
		{
		}

		public ImageKey( string id, int iconSize )
		{
			Id = id;
			IconSize = iconSize;
		}

		public ImageKey(string id)
		{
			Id = id;
		}

		public override int GetHashCode()
		{
			return GetHashCode32(Id) ^ IconSize.GetHashCode();
		}

		#region private int GetHashCode32(string s)
		/// <summary>
		/// Hashes the id by reading its characters two at a time as 32-bit ints and alternating
		/// them between two accumulators, which are combined at the end.
		/// </summary>
		private unsafe int GetHashCode32(string s)
		{
			fixed (char* src = s.ToCharArray())
			{
				char* chPtr = src;
				int hash1 = (5381 << 0x10) + 5381;
				int hash2;
				hash2 = hash1;
				int* numPtr = (int*)chPtr;
				for (int i = s.Length; i > 0; i -= 4)
				{
					hash1 = ((hash1 << 5) + hash1 + (hash1 >> 0x1b)) ^ numPtr[0];
					// Each pass consumes four chars; when two or fewer remain, only hash1 takes
					// the last int.
					if (i <= 2)
					{
						break;
					}
					hash2 = ((hash2 << 5) + hash2 + (hash2 >> 0x1b)) ^ numPtr[1];
					numPtr += 2;
				}
				return (hash1 + (hash2 * 0x5d588b65));
			}
		}
		#endregion


		public override bool Equals( object obj )
		{
			if( !( obj is ImageKey ) ) return false;
			ImageKey op = (ImageKey)obj;
			return Id == op.Id && IconSize == op.IconSize;
		}

		public override string ToString()
		{
			return Id + "?" + IconSize;
		}
	}
}
