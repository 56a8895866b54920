/*
 * Keeps objects as BinaryFormatter bytes in a fixed-size byte ring addressed by logical positions
 * that only grow. Write stores a four-byte length prefix and then the payload, and returns the
 * prefix's position; Read later takes that position to get the object back. Once newer writes have
 * wrapped past a position, Read and ReadBytes return null for it.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Cynebex.Drawing.Common
{
	public class CircularStorage<T> where T : class
	{
	    public CircularStorage(long capacity)
		{
			_capacity = capacity;
			_cache = new byte[capacity];
		}

	    /// <summary>
	    /// Negative until the ring first fills; for example, capacity 10 with 25 bytes written
	    /// gives 15.
	    /// </summary>
	    public long MinPosition 
		{
			get { return _logicalLength - _capacity; }
		}

		public long Write(T item)
		{
			using (var memoryStream = new MemoryStream())
			{
				var formatter = new BinaryFormatter();
				formatter.Serialize(memoryStream, item);
				var bytes = memoryStream.ToArray();
				var length = bytes.Length;
				long offset = WriteBytes(BitConverter.GetBytes(length));
				WriteBytes(bytes);

				return offset;
			}
		}

		public long WriteBytes(byte[] bytes)
		{
			long startPosition = _logicalLength;
			// Logical positions map onto the array by modulo: with capacity 10 and length 8, four
			// bytes go to indexes 8, 9, 0 and 1, and 8 is returned.
			long currentLogicalStartPosition = startPosition % _capacity;
			for (int i = 0; i < bytes.Length; i++)
			{
				if (currentLogicalStartPosition == _capacity)
				{
					currentLogicalStartPosition = 0;
				}
				_cache[currentLogicalStartPosition] = bytes[i];
				currentLogicalStartPosition++;
			}
			_logicalLength += bytes.Length;

			return startPosition;
		}

		public T Read(long position)
        {
            // Rejects positions that are capacity or more behind the end: with capacity 10 and
            // length 25, position 15 gives null and position 16 reads from index 6.
            if (_logicalLength - position >= _capacity)
				return null;

			int length = BitConverter.ToInt32(ReadBytes(position, sizeof(int)), 0);

			using (var memoryStream = new MemoryStream(ReadBytes(position + sizeof(int), length)))
			{
				var formatter = new BinaryFormatter();
				return formatter.Deserialize(memoryStream) as T;
			}
		}

		public byte[] ReadBytes(long position, int count)
		{
			if (_logicalLength - position >= _capacity)
				return null;

            var currentLogicalPosition = position % _capacity;
			var bytes = new byte[count];

			for (int i = 0; i < bytes.Length; i++)
			{
				if (currentLogicalPosition == _capacity)
				{
					currentLogicalPosition = 0;
				}
				bytes[i] = _cache[currentLogicalPosition];
				currentLogicalPosition++;
			}

			return bytes;
		}

	    private readonly  byte[] _cache;
		private readonly long _capacity;
		private long _logicalLength;

	}
}
