// Stand-in for the ReadJEnc library's FileReader (not served by any registry): reads a file's
// bytes and tells its encoding: UTF-8 (with or without BOM), UTF-16 by BOM, Shift_JIS, EUC-JP,
// ASCII, or "$BINARY" for content with control bytes that no text has.
using System;
using System.IO;

namespace Hnx8.ReadJEnc
{
    public class FileReader : IDisposable
    {
        public FileReader(FileInfo info)
        {
        }

        public CharCode Read(FileInfo info)
        {
            byte[] b = File.ReadAllBytes(info.FullName);
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return new CharCode("UTF-8", 65001);
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return new CharCode("UTF-16LE", 1200);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return new CharCode("UTF-16BE", 1201);

            bool ascii = true;
            foreach (byte c in b)
            {
                if (c == 0 || (c < 0x20 && c != 0x09 && c != 0x0A && c != 0x0D && c != 0x1A && c != 0x1B)) return new CharCode("$BINARY", -1);
                if (c >= 0x80) ascii = false;
            }
            if (ascii) return new CharCode("ASCII", 20127);
            if (IsValid(b, Utf8Length)) return new CharCode("UTF-8N", 65001);
            if (IsValid(b, SjisLength)) return new CharCode("ShiftJIS", 932);
            if (IsValid(b, EucLength)) return new CharCode("EUCJP", 51932);
            return new CharCode("$BINARY", -1);
        }

        /// <summary>Every byte from index i on must start a sequence of the length the rule gives (0 = invalid).</summary>
        private static bool IsValid(byte[] b, Func<byte[], int, int> length)
        {
            for (int i = 0; i < b.Length;)
            {
                int n = length(b, i);
                if (n == 0 || i + n > b.Length) return false;
                i += n;
            }
            return true;
        }

        private static int Utf8Length(byte[] b, int i)
        {
            byte c = b[i];
            int n = c < 0x80 ? 1 : c >= 0xC2 && c <= 0xDF ? 2 : c >= 0xE0 && c <= 0xEF ? 3 : c >= 0xF0 && c <= 0xF4 ? 4 : 0;
            for (int k = 1; k < n; k++)
            {
                if (i + k >= b.Length || (b[i + k] & 0xC0) != 0x80) return 0;
            }
            return n;
        }

        private static int SjisLength(byte[] b, int i)
        {
            byte c = b[i];
            if (c < 0x80 || (c >= 0xA1 && c <= 0xDF)) return 1;
            if ((c >= 0x81 && c <= 0x9F) || (c >= 0xE0 && c <= 0xFC))
            {
                if (i + 1 >= b.Length) return 0;
                byte d = b[i + 1];
                return d >= 0x40 && d <= 0xFC && d != 0x7F ? 2 : 0;
            }
            return 0;
        }

        private static int EucLength(byte[] b, int i)
        {
            byte c = b[i];
            if (c < 0x80) return 1;
            if (c == 0x8E || (c >= 0xA1 && c <= 0xFE))
            {
                if (i + 1 >= b.Length) return 0;
                byte d = b[i + 1];
                return d >= 0xA1 && d <= 0xFE ? 2 : 0;
            }
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
