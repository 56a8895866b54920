/*
 * Named shared memory block usable across processes, with one cached instance per name in this
 * process. Every read and write opens a fresh view stream from offset 0 and runs under a named
 * system mutex derived from the map name, so processes using the same name take turns. The string
 * methods use BinaryWriter's length-prefixed format at the start of the block, while the byte
 * methods address explicit offsets in the same space, so the two overlap.
 */
using System.Collections.Concurrent;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace Ralnebex.GroupDiscussion.Utils
{
    public class MemoryShare
    {
        /// <summary>
        /// Cache of instances by map name; a capacity passed on a later call for an existing name
        /// is ignored.
        /// </summary>
        private static readonly ConcurrentDictionary<string, MemoryShare> _mapNames = new ConcurrentDictionary<string, MemoryShare>();
        private readonly Mutex _mutex;
        private readonly MemoryMappedFile _memoryMappedFile;
        /// <param name="capacity">共享空间大小字节</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static MemoryShare Create(string mapName, long capacity = 1024)
        {
            if (string.IsNullOrWhiteSpace(mapName))
            {
                throw new System.ArgumentNullException(nameof(mapName));
            }

            // Check and add are separate steps; the indexer then returns whichever instance ended
            // up stored.
            if (!_mapNames.ContainsKey(mapName))
            {
                _mapNames.TryAdd(mapName, new MemoryShare(mapName, capacity));
            }

            return _mapNames[mapName];
        }

        private MemoryShare(string mapName, long capacity)
        {
            // CreateOrOpen attaches to an existing map of this name, possibly made by another
            // process, or creates one of the given size.
            _memoryMappedFile = MemoryMappedFile.CreateOrOpen(mapName, capacity);
            // The mutex is not initially owned; its name appends a fixed suffix to the map name,
            // so every participant derives the same mutex.
            _mutex = new Mutex(false, mapName + "_d0aa3c79_memoryshare");
        }

        public void Write(string value)
        {
            // Null, empty and whitespace strings are not written, so Clear is the way to store an
            // empty value.
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }
            try
            {
                _mutex.WaitOne();
                using (var view = _memoryMappedFile.CreateViewStream())
                using (var writer = new BinaryWriter(view))
                {
                    // BinaryWriter writes a 7-bit encoded length and then the UTF-8 bytes from
                    // offset 0; for example, "ab" is stored as 0x02 followed by two bytes.
                    writer.Write(value);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public void Write(byte[] bytes, int position = 0)
        {
            try
            {
                _mutex.WaitOne();
                using (var view = _memoryMappedFile.CreateViewStream())
                using (var writer = new BinaryWriter(view))
                {
                    // Writing past the end of the view throws, so position plus length must fit
                    // the capacity, 1024 bytes by default.
                    writer.BaseStream.Position = position;
                    writer.Write(bytes);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public string ReadString()
        {
            try
            {
                _mutex.WaitOne();
                using (var view = _memoryMappedFile.CreateViewStream())
                using (var stream = new BinaryReader(view))
                {
                    // Reads the length prefix at offset 0, so the result is meaningful only after
                    // Write(string) or Clear.
                    return stream.ReadString();
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public byte[] ReadBytes(int count, int position = 0)
        {
            try
            {
                _mutex.WaitOne();
                using (var view = _memoryMappedFile.CreateViewStream())
                using (var stream = new BinaryReader(view))
                {
                    stream.BaseStream.Position = position;
                    // Returns fewer than count bytes only when the end of the view is reached.
                    return stream.ReadBytes(count);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        public void Clear()
        {
            try
            {
                _mutex.WaitOne();
                using (var view = _memoryMappedFile.CreateViewStream())
                using (var writer = new BinaryWriter(view))
                {
                    // An empty string is written as a single zero length byte, after which
                    // ReadString returns empty; the rest of the block is left as it was.
                    writer.Write(string.Empty);
                }
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }
    }
}
