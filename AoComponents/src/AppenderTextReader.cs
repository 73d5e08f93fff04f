/*
 * Presents a prefix string, a wrapped reader and a suffix string as one stream of characters, read
 * in that order. _actual marks the part being read: Read moves it past each part that is used up,
 * while Peek only looks ahead without moving it. Disposing this reader disposes all three parts,
 * the wrapped reader included.
 */
using System;
using System.IO;

namespace AoComponents
{
    /// <summary>
    /// Reads a text between a prefix and a suffix, e.g. to put a root element around a file of
    /// XML fragments.
    /// </summary>
    public class AppenderTextReader : TextReader
    {
        private readonly TextReader[] _partes;
        /// <summary>
        /// Index into _partes of the part that reads come from; it only grows, and reaches 3 once
        /// every part is used up.
        /// </summary>
        private int _actual;

        public AppenderTextReader(TextReader reader, string prefix, string suffix)
        {
            _partes = new[] { new StringReader(prefix), reader, new StringReader(suffix) };
        }

        public override int Peek()
        {
            // Starts at the current part and skips empty ones without advancing _actual, so an
            // empty prefix doesn't hide the wrapped reader's first character.
            for (int i = _actual; i < _partes.Length; i++)
            {
                int c = _partes[i].Peek();
                if (c != -1)
                    return c;
            }
            return -1;
        }

        public override int Read()
        {
            for (; _actual < _partes.Length; _actual++)
            {
                int c = _partes[_actual].Read();
                if (c != -1)
                    return c;
            }
            return -1;
        }

        public override int Read(char[] buffer, int index, int count)
        {
            for (; _actual < _partes.Length; _actual++)
            {
                // A block never spans two parts: with prefix "<r>" and count 1024 the first call
                // returns just 3 characters, and the next call reads from the wrapped reader.
                int leidos = _partes[_actual].Read(buffer, index, count);
                if (leidos > 0)
                    return leidos;
            }
            return 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Array.ForEach(_partes, p => p.Dispose());
            base.Dispose(disposing);
        }
    }
}
