using System;
using System.IO;

namespace BelsaRex.Tests
{
    /// <summary>
    /// Gives each test a new folder of its own and removes it afterwards.
    /// </summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        protected TempFolder()
        {
            Directory.CreateDirectory(Dir);
        }

        protected string Write(string name, params byte[] bytes)
        {
            string path = Path.Combine(Dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }
}
