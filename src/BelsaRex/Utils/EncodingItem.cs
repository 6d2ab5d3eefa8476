/*
 * A plain data holder pairing an Encoding with two strings and a flag; it has no behavior of its
 * own.
 */
using System.Text;

namespace BelsaRex.Utils
{
    public class EncodingItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public bool EnableForSet { get; set; }
        public Encoding Encoding { get; set; }
    }
}
