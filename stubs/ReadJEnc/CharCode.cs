// Stand-in for the ReadJEnc library's CharCode (not served by any registry): the name of a
// detected text encoding and the Encoding that reads it.
using System.Text;

namespace Hnx8.ReadJEnc
{
    public class CharCode
    {
        private readonly int codePage;

        public string Name { get; private set; }

        internal CharCode(string name, int codePage)
        {
            Name = name;
            this.codePage = codePage;
        }

        public Encoding GetEncoding()
        {
            if (codePage == 65001) return new UTF8Encoding(false);
            return codePage < 0 ? null : Encoding.GetEncoding(codePage);
        }
    }
}
