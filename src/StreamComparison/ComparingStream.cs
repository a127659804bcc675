/*
 * Checks written or read bytes against a reference stream. Write and Read pull the same span from
 * InnerStream into a scratch array and compare it byte by byte. A short read or the first mismatch
 * sets HasDifferences, and after that InnerStream is no longer read. Close and Dispose pass
 * through to InnerStream when one is set.
 */
using System.IO;

namespace StreamComparison
{
	public abstract class ComparingStream : System.IO.Stream
	{
		protected ComparingStream()
		{
			InnerStream = null;
		}

		public System.IO.Stream InnerStream 
        { 
	        get 
	        { 
		        return this._innerStream; 
	        }  

	        set 
	        { 
		        this._innerStream = value; 
	        } 
        }

		public bool HasDifferences 
        { 
	        get 
	        { 
		        return this._hasDifferences; 
	        }  

	        private set 
	        { 
		        this._hasDifferences = value; 
	        } 
        }

		/// <summary>
		/// With no InnerStream nothing is compared and HasDifferences stays false. The scratch
		/// array is as long as buffer so the inner read lands at the same indices: for offset 4 and
		/// count 3, check[4..6] is compared with buffer[4..6].
		/// </summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (HasDifferences)
			{
				return;
			}

			if (InnerStream != null)
			{
				byte[] check = new byte[buffer.Length];
				if(InnerStream.Read(check, offset, count) != count)
				{
					HasDifferences = true;
					return;
				}
				for (int i = offset; i < offset + count; i++)
				{
					if(buffer[i] != check[i])
					{
						HasDifferences = true;
						return;
					}
				}
			}

			return;
		}

		protected override void Dispose(bool disposing)
		{
			if (this.InnerStream != null)
			{
				this.InnerStream.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns count when all bytes match, when there is no InnerStream or once HasDifferences
		/// is set. After a short read or a mismatch it returns what the inner read reported.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!HasDifferences)
			{
				if (InnerStream != null)
				{
					byte[] check = new byte[buffer.Length];
					int read = InnerStream.Read(check, offset, count);
					if(read != count)
					{
						HasDifferences = true;
						return read;
					}

					for (int i = offset; i < offset + count; i++)
					{
						if(buffer[i] != check[i])
						{
							HasDifferences = true;
							return read;
						}
					}
				}

				return count;
			}

			return count;
		}

		/// <summary>
		/// Without InnerStream, or after a difference, the requested offset is returned whatever
		/// the origin.
		/// </summary>
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			if (!HasDifferences)
			{
				if (InnerStream != null)
				{
					return InnerStream.Seek(offset, origin);
				}

				return offset;
			}

			return offset;
		}

		public override void Close()
		{
			if (InnerStream != null)
			{
				InnerStream.Close();
			}
			base.Close();
		}

		private System.IO.Stream _innerStream;
		private bool _hasDifferences;
	}
}
