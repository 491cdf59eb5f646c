/*
 * Detects a file's text encoding with Hnx8.ReadJEnc's FileReader and returns the matching
 * Encoding. It throws FormatException when the detector names the content "$BINARY". The using
 * block disposes the reader on both paths.
 */
using System;
using System.IO;
using System.Text;
using Hnx8.ReadJEnc;

namespace DALROTRA {
    
    /// <summary>
    /// ファイルの文字コードを求める
    /// </summary>
    public class CharacterCode {

        /// <summary>
        ///  ファイル情報から文字コードを取得する
        /// </summary>
        /// <param name="info">ファイル情報</param>
        /// <returns>エンコーディング</returns>
        public static Encoding GetEncoding(FileInfo info) {

            using (FileReader reader = new FileReader(info)) {

                CharCode code = reader.Read(info);

                if (code.Name == "$BINARY") {
                    throw new FormatException("指定されたファイルはバイナリ形式です。");
                }

                return code.GetEncoding();

            }

        }
    }
}
