using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace CaldaRen.Dxf
{
    /// <summary>
    /// One group of an ASCII drawing file: the group code line and the value line after it.
    /// </summary>
    public class TokenUnit
    {
        private int _lineCode;
        private string _data;

        public TokenUnit(int lineCode, string data)
        {
            _lineCode = lineCode;
            _data = data;
        }

        public int LineCode
        {
            get { return _lineCode; }
        }

        public string Data
        {
            get { return _data; }
        }
    }

    /// <summary>
    /// Reads an ASCII drawing file as groups of code and value, one group ahead so Peek never
    /// consumes input. Codes and values are trimmed. A group code line that is not a whole number
    /// or a file that ends inside a group throws InvalidDataException.
    /// </summary>
    public sealed class DxfTokenizer : IDisposable
    {
        private const string BinarySentinel = "AutoCAD Binary DXF";

        private StreamReader _reader;
        private TokenUnit _current;
        private TokenUnit _next;
        private ulong _characterCount;
        private int _lineNumber;
        private InvalidDataException _error;

        /// <summary>
        /// Reads the first group at once, so a binary or empty file, or one that does not start
        /// with a group code, is rejected here with InvalidDataException.
        /// </summary>
        public DxfTokenizer(StreamReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            _reader = reader;
            string first = ReadLine();
            if (first != null && first.StartsWith(BinarySentinel, StringComparison.Ordinal))
            {
                throw new InvalidDataException("Binary files are not read.");
            }
            _next = ReadToken(first);
            if (_next == null)
            {
                throw new InvalidDataException("The file is empty.");
            }
        }

        /// <summary>
        /// The group last moved to, or null before the first MoveNext and after the end.
        /// </summary>
        public TokenUnit Current
        {
            get { return _current; }
        }

        /// <summary>
        /// Characters read from the file so far, line breaks included.
        /// </summary>
        public ulong CharacterCount
        {
            get { return _characterCount; }
        }

        /// <summary>
        /// Moves to the next group. Returns false, with Current null, at the end of the file.
        /// </summary>
        public bool MoveNext()
        {
            if (_error != null)
            {
                throw _error;
            }
            _current = _next;
            if (_current != null)
            {
                // A bad group read ahead is thrown when it is reached, and from then on.
                try
                {
                    _next = ReadToken(ReadLine());
                }
                catch (InvalidDataException ex)
                {
                    _next = null;
                    _error = ex;
                }
            }
            return _current != null;
        }

        /// <summary>
        /// The group the next MoveNext moves to, or null at the end of the file.
        /// </summary>
        public TokenUnit Peek()
        {
            if (_error != null)
            {
                throw _error;
            }
            return _next;
        }

        /// <summary>
        /// Skips groups until the next one has lineCode, which stays unread.
        /// </summary>
        public void IgnoreUntil(int lineCode)
        {
            while (Peek() != null && _next.LineCode != lineCode)
            {
                MoveNext();
            }
        }

        /// <summary>
        /// Skips groups up to and including the first with lineCode and data (ignoring case).
        /// Returns false when the file ends first.
        /// </summary>
        public bool IgnoreUntilIncluding(int lineCode, string data)
        {
            while (MoveNext())
            {
                if (_current.LineCode == lineCode && string.Equals(_current.Data, data, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
        }

        /// <summary>
        /// Makes a group from its code line and the value line read next; null for no code line.
        /// </summary>
        private TokenUnit ReadToken(string codeLine)
        {
            if (codeLine == null)
            {
                return null;
            }
            if (codeLine.Trim().Length == 0)
            {
                // Blank lines after the last group end the file; anywhere else one is an error.
                string more;
                while ((more = ReadLine()) != null)
                {
                    if (more.Trim().Length != 0)
                    {
                        throw new InvalidDataException("Line " + _lineNumber + ": a blank line stands where a group code should.");
                    }
                }
                return null;
            }
            int lineCode;
            if (!int.TryParse(codeLine.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lineCode))
            {
                throw new InvalidDataException("Line " + _lineNumber + ": '" + codeLine + "' is not a group code.");
            }
            string data = ReadLine();
            if (data == null)
            {
                throw new InvalidDataException("Line " + _lineNumber + ": the file ends after group code " + lineCode + ".");
            }
            return new TokenUnit(lineCode, data.Trim());
        }

        /// <summary>
        /// Reads a line ending in CR, LF or CR LF, counting every character; null at the end.
        /// </summary>
        private string ReadLine()
        {
            int c = _reader.Read();
            if (c == -1)
            {
                return null;
            }
            StringBuilder line = new StringBuilder();
            while (c != -1)
            {
                _characterCount++;
                if (c == '\n')
                {
                    break;
                }
                if (c == '\r')
                {
                    if (_reader.Peek() == '\n')
                    {
                        _reader.Read();
                        _characterCount++;
                    }
                    break;
                }
                line.Append((char)c);
                c = _reader.Read();
            }
            _lineNumber++;
            return line.ToString();
        }
    }
}
