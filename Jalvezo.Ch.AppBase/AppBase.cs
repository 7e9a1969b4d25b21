/*
 * Parses, formats and orders dotted addresses of four or six numeric blocks, each from 0 to 255,
 * and tests whether an address lies between two bounds. Strings enter through the Value setters,
 * which split on a delimiter and fill the block array or the pair of bound addresses. The getters
 * rebuild the strings with every block zero-padded to three digits. Comparisons walk the blocks
 * from first to last and require both addresses to have the same block count, and the range test
 * is built on them.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Jalvezo.Ch.AppBase
{
	[DataContract]
	public class IpAddress
	{
		const string BAD_FORMAT = "Bad IP format";
		const string BAD_COMPARE_LENGTH = "Cannot compare IP of different length";

		public const char DELIMITER_BLOC = '.';

		/// <summary>
		/// Holds 4 or 6 values in 0..255 once a public constructor or the Value setter has run; the
		/// parameterless constructor leaves it null.
		/// </summary>
		int[] blocs;

		IpAddress()
		{
		}
		public IpAddress(string val)
		{
			Value = val;
		}
		public IpAddress(int bloc1, int bloc2, int bloc3, int bloc4)
		{
			if ((bloc1 < 0 || bloc1 > 255) ||
			(bloc2 < 0 || bloc2 > 255) ||
			(bloc3 < 0 || bloc3 > 255) ||
			(bloc4 < 0 || bloc4 > 255))
			{
				throw new Exception(BAD_FORMAT);
			}
			blocs = new int[4];
			blocs[0] = bloc1;
			blocs[1] = bloc2;
			blocs[2] = bloc3;
			blocs[3] = bloc4;
		}
		public IpAddress(int bloc1, int bloc2, int bloc3, int bloc4, int bloc5, int bloc6)
		{
			if ((bloc1 < 0 || bloc1 > 255) ||
			(bloc2 < 0 || bloc2 > 255) ||
			(bloc3 < 0 || bloc3 > 255) ||
			(bloc4 < 0 || bloc4 > 255) ||
			(bloc5 < 0 || bloc5 > 255) ||
			(bloc6 < 0 || bloc6 > 255))
			{
				throw new Exception(BAD_FORMAT);
			}
			blocs = new int[6];
			blocs[0] = bloc1;
			blocs[1] = bloc2;
			blocs[2] = bloc3;
			blocs[3] = bloc4;
			blocs[4] = bloc5;
			blocs[5] = bloc6;
		}

		[DataMember]
		public string Value
		{
			set
			{
				// The split count picks the form, so "1.2.3" yields 3 parts and throws, while an
				// empty segment as in "1..2.3" fails int.Parse below.
				string[] blocsStr = value.Split(IpAddress.DELIMITER_BLOC);
				if (blocsStr.Length != 4 && blocsStr.Length != 6)
				{
					throw new Exception(BAD_FORMAT);
				}
				else
				{
					this.blocs = new int[blocsStr.Length];
					for (int i = 0; i < blocsStr.Length; i++)
					{
						try
						{
							// Any parse failure is rethrown as BAD_FORMAT, so callers see one
							// message for every malformed input.
							this.blocs[i] = int.Parse(blocsStr[i]);
						}
						catch
						{
							throw new Exception(BAD_FORMAT);
						}
						if (this.blocs[i] < 0 || this.blocs[i] > 255)
						{
							throw new Exception(BAD_FORMAT);
						}
					}
				}
			}
			get
			{
				string val = string.Format("{0:D3}{1}{2:D3}{3}{4:D3}{5}{6:D3}", 
				                           this.blocs[0],
				                           IpAddress.DELIMITER_BLOC,
				                           this.blocs[1],
				                           IpAddress.DELIMITER_BLOC,
				                           this.blocs[2],
				                           IpAddress.DELIMITER_BLOC,
				                           this.blocs[3]);
				if (this.blocs.Length == 6)
					val += string.Format("{0}{1:D3}{0}{2:D3}", 
					                     IpAddress.DELIMITER_BLOC, 
					                     this.blocs[4], 
					                     this.blocs[5]);
				return val;
			}
		}

		public bool EqualOrGreater(IpAddress ipCompare)
		{
			if (this.blocs.Length == ipCompare.blocs.Length)
			{
				return EqualOrGreater(this.blocs.Length, ipCompare);
			}
			else
			{
				throw new Exception(BAD_COMPARE_LENGTH);
			}
		}
		public bool Equal(IpAddress ipCompare)
		{
			if (this.blocs.Length == ipCompare.blocs.Length)
			{
				return Equal(this.blocs.Length, ipCompare);
			}
			else
			{
				throw new Exception(BAD_COMPARE_LENGTH);
			}
		}
		/// <summary>
		/// Strict less-than, as the negation of EqualOrGreater, so it also throws when the block
		/// counts differ.
		/// </summary>
		public bool Little(IpAddress ipCompare)
		{
			return !this.EqualOrGreater(ipCompare);
		}
		public bool Greater(IpAddress ipCompare)
		{
			// Greater holds when this sorts above or equal to the argument and is not equal, so
			// equal addresses give false.
			return (this.EqualOrGreater(ipCompare) && !this.Equal(ipCompare));
		}

		bool EqualOrGreater(int sizeToCompare, IpAddress ipCompare)
		{
			int i;
			for (i = 0; i < sizeToCompare; i++)
			{
				if (this.blocs[i] < ipCompare.blocs[i])
					return false;
				else if (this.blocs[i] > ipCompare.blocs[i])
					return true;
			}
			return true;
		}
		bool Equal(int sizeToCompare, IpAddress ipCompare)
		{
			int i;
			for (i = 0; i < sizeToCompare; i++)
				if (this.blocs[i] != ipCompare.blocs[i])
					return false;
			return true;
		}
	}

	[DataContract]
	public class IpRange
	{
		public const char DELIMITER_RANGE = '|';

		IpAddress min;
		IpAddress max;

		IpRange()
		{
		}
		public IpRange(IpAddress min, IpAddress max)
		{
			this.min = min;
			this.max = max;
		}
		public IpRange(string range)
		{
			Value = range;
		}

		public IpAddress Min
		{
			get { return min; }
		}
		public IpAddress Max
		{
			get { return max; }
		}

		[DataMember]
		public string Value
		{
			set
			{
				// Expects "min|max"; each part goes through IpAddress parsing, and the bounds are
				// kept in the order given.
				string[] parts = value.Split(IpRange.DELIMITER_RANGE);
				if (parts.Length != 2)
					throw new Exception("Bad IP range format");
				this.min = new IpAddress(parts[0]);
				this.max = new IpAddress(parts[1]);
			}
			get
			{
				return string.Format("{0}{1}{2}", this.min.Value, IpRange.DELIMITER_RANGE, this.max.Value);
			}
		}

		public bool IsInrange(IpAddress ip)
		{
			return (ip.EqualOrGreater(this.min) && this.max.EqualOrGreater(ip));
		}
	}
}
