/*
 * Reads a DXF stream one line at a time with one line of lookahead: next holds the line not yet
 * consumed and last holds the one most recently consumed. nextToken moves next into last and reads
 * a fresh line, counting lines and characters. The assert, read and skip helpers all build on
 * nextToken, while peek and peekNextIs inspect next without consuming it.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Windows.Forms;
	using System.IO;

	[System.CLSCompliant(false)]
	public class DXFTokenizer
	{
		private System.IO.StreamReader  dxfFile;
		private string                  next;
		private string                  last;

		/// <summary>
		/// Counts consumed lines, so error messages report the number of the line just read,
		/// starting at 1.
		/// </summary>
		private int                     lineno;

		/// <summary>
		/// The sum of the lengths of consumed lines, not counting line terminators.
		/// </summary>
		private ulong                   m_CharacterCount;

		public void throwErrorLastToken()
		{
			throw new Exception(
				string.Format(
				"Unexpected input at line {0}, {1} found\n",
				this.lineno.ToString(),
				this.last));
		}

		public void sassert(string str)
		{
			this.nextToken();
			// Exact comparison, so spaces count and " 10" does not match "10"; wassert trims both
			// sides instead.
			if (string.Compare(this.last, str) != 0)
				throw new Exception(
					string.Format(
					"{0} expected at line {1}, {2} found\n", 
					str,
					this.lineno.ToString(),
					this.last));
		}
		
		public void wassert(string str)
		{
			this.nextToken();
			
			if(this.last == null)
			{
				throw new Exception(
					string.Format(
					"{0} expected at line {1} EOF found\n", 
					str,
					this.lineno.ToString()));
			}

			if (string.Compare(this.last.Trim(), str.Trim()) != 0)
				throw new Exception(
					string.Format(
					"{0} expected at line {1}, {2} found\n", 
					str,
					this.lineno.ToString(),
					this.last));
		}


		public int readInt()
		{
			// At end of input nothing is consumed and 0 is returned, which looks the same as a
			// real 0.
			if(this.next != null)
			{
				this.nextToken();
				return System.Convert.ToInt32(this.last);
			}
			return 0;
		}

		public double readDouble()
		{
			if(this.next != null)
			{
				nextToken();
				return System.Convert.ToDouble(this.last);
			}
			return 0;
		}
		
		public bool ignoreUntilIncluding(string str)
		{
			bool res = ignoreUntil(str);
			if (res)
				nextToken();
			return res;		
		}

		public bool ignoreUntil(string str)
		{
			// Stops with the match still in next, unconsumed, and returns false if input runs out
			// first.
			while ((this.next != null) && (string.Compare(this.next.Trim(), str.Trim()) != 0))
				nextToken();
			return (this.next != null);
		}

		public bool peekNextIs(string str)
		{
			// next must not be null here, because Trim is called on it.
			return (string.Compare(str.Trim(), this.next.Trim()) == 0);
		}

		public int lastLineno()
		{
			return this.lineno;
		}

		public string peek()
		{
			return this.next;
		}

		public string nextToken()
		{
			if (this.next == null)
				return null;
			++this.lineno;
			this.last = this.next;
			this.next = this.dxfFile.ReadLine();
			
			m_CharacterCount += (ulong)last.Length;

			return this.last;
		}

		public DXFTokenizer(System.IO.StreamReader dxfFile)
		{
			this.dxfFile = dxfFile;
			this.last = null;
			this.lineno = 0;
			this.next = dxfFile.ReadLine();

			m_CharacterCount = 0;
		}

		
		#region Properties

		public ulong CharacterCount
		{
			get
			{
				return m_CharacterCount;
			}
		}
		#endregion
	}
}
