/*
 * Turns a byte stream of events into ServerEventMessage objects, one for each frame, where a frame
 * ends at a blank line (two newline bytes in a row). ReadMessage and ReadMessageAsync share one
 * growing byte buffer and its write index. They pull bytes from the wrapped stream into that
 * buffer, and ProcessBufferForMessage removes the first complete frame from the front and shifts
 * any leftover bytes down. TryParseMessageBuffer reads the frame's first line as the id, joins the
 * remaining data lines into one string, deserializes it as JSON and attaches the id. Because the
 * buffer state is shared, the two read methods should not run at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public class ServerEventsStream: IDisposable
    {
        private const int DefaultBufferSize = 1024;
        private const byte EndLine = (byte)'\n';
        /// <summary>
        /// Holds bytes that have been read but not yet consumed. Every byte past _writeIndex is
        /// kept at zero, because IndexOfFrameEnd scans the whole array.
        /// </summary>
        private byte[] _buffer = new byte[DefaultBufferSize];

        private readonly SimpleJsonSerializer _serializer = new SimpleJsonSerializer();

        private Stream _reader;

        /// <summary>
        /// The count of valid bytes at the start of _buffer, which is also where the next read
        /// writes.
        /// </summary>
        private int _writeIndex;

        public ServerEventsStream(Stream baseStream)
        {
            _reader = baseStream;
        }

        /// <summary>
        /// End is reported only when the stream can no longer be read, not when a read returns zero
        /// bytes.
        /// </summary>
        public bool EndOfStream { get => !_reader.CanRead; }

        public ServerEventMessage ReadMessage()
        {
            if (EndOfStream)
            {
                return null;
            }

            int readed;
            // A whole frame left in the buffer by the previous read comes out before reading again.
            ServerEventMessage message = ProcessBufferForMessage();
            if (message != null) return message;
            do
            {
                // A frame that parses to null is still removed from the buffer, so each pass
                // shortens the data and the loop ends.
                while (IndexOfFrameEnd(_buffer) >= 0)
                {
                    if ((message = ProcessBufferForMessage()) != null)
                    {
                        return message;
                    }
                }

                // When the buffer is full its size doubles, for example from 1024 to 2048 bytes,
                // so Read always gets a non-zero count.
                if (_writeIndex == _buffer.Length)
                {
                    Array.Resize(ref _buffer, _buffer.Length * 2);
                }

                readed = _reader.Read(_buffer, _writeIndex, _buffer.Length - _writeIndex);

                // When a read returns zero bytes, any partial frame stays buffered for the next
                // call and the method returns null.
                if(readed <= 0)
                {
                    break;
                }

                _writeIndex += readed;

                if((message = ProcessBufferForMessage()) != null)
                {
                    break;
                }

            } while (!EndOfStream);

            return message;
        }

        private ServerEventMessage ProcessBufferForMessage()
        {
            int frameEnd = IndexOfFrameEnd(_buffer);

            if(frameEnd < 0)
            {
                return null;
            }


            TryParseMessageBuffer(_buffer, out ServerEventMessage message);

            // Skips past both newlines. With 20 valid bytes and frameEnd 14, remaining is 16, so 4
            // bytes move to the front and _writeIndex becomes 4.
            var remaining = frameEnd + 2;
            var length = Math.Max(_writeIndex - remaining, 0);
            Buffer.BlockCopy(_buffer, remaining, _buffer, 0, length);
            // Zeroes the vacated tail so that old newline pairs there cannot be found as a new
            // frame end.
            Array.Clear(_buffer, length, _buffer.Length - length);

            _writeIndex = length;

            return message;
        }

        public async Task<ServerEventMessage> ReadMessageAsync()
        {
            if (EndOfStream)
            {
                return null;
            }

            int readed;
            ServerEventMessage message = null;
            do
            {
                while (IndexOfFrameEnd(_buffer) >= 0)
                {
                    if ((message = ProcessBufferForMessage()) != null)
                    {
                        return message;
                    }
                }

                if (_writeIndex == _buffer.Length)
                {
                    Array.Resize(ref _buffer, _buffer.Length * 2);
                }

                readed = await _reader.ReadAsync(_buffer, _writeIndex, _buffer.Length - _writeIndex);

                if (readed <= 0)
                {
                    break;
                }

                _writeIndex += readed;

                if ((message = ProcessBufferForMessage()) != null)
                {
                    break;
                }

            } while (!EndOfStream);

            return message;
        }

        private int IndexOfFrameEnd(byte[] buffer)
        {
            for (int i = 0; i < buffer.Length - 1; i++)
            {
                if(buffer[i] == EndLine && buffer[i + 1] == EndLine)
                {
                    return i;
                }
            }

            return -1;
        }

        private bool TryParseMessageBuffer(byte[] data, out ServerEventMessage message)
        {
            int frameEnd = IndexOfFrameEnd(data);
            if(frameEnd < 0)
            {
                message = null;
                return false;
            }

            // Decodes only the bytes before the blank line, so the split yields no empty trailing
            // part.
            var frmeParts = Encoding.UTF8.GetString(data, 0, frameEnd)
                .Split(new[] { '\n' });

            // The first line is always taken as the id line. If it lacks "id:", the id is null and
            // that line is still excluded from the data.
            string id = GetIdFroFramePart(frmeParts.First());
            string dataString = GetdataFromFrameParts(frmeParts.Skip(1));

            message = _serializer.Deserialize<ServerEventMessage>(dataString);

            if (message == null)
            {
                return false;
            }

            message.Id = id;

            return true;
        }

        private string GetIdFroFramePart(string idLine)
        {
            if (!idLine.StartsWith("id:"))
            {
                return null;
            }

            return idLine.Remove(0, "id:".Length).Trim();
        }

        private string GetdataFromFrameParts(IEnumerable<string> dataLines)
        {
            foreach (string line in dataLines)
            {
                // A single line without the "data:" prefix makes the whole data string null.
                if (!line.StartsWith("data:"))
                {
                    return null;
                }
            }

            return string.Concat(dataLines.Select(line => line.Remove(0, "data:".Length).Trim()));
        }

        #region IDisposable Support
        private bool disposedValue = false; // Para detectar llamadas redundantes

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disposing this object also disposes the wrapped stream passed to the
                    // constructor.
                    _reader.Dispose();
                }

                disposedValue = true;
            }
        }
        
        // Este código se agrega para implementar correctamente el patrón descartable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
