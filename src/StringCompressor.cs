/*
 * Converts text to Base64 of its deflate-compressed UTF-8 bytes and back; DeCompress expects
 * output from Compress.
 */
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;
using System.Text;
using UnityEngine;
public class StringCompressor
{
  public StringCompressor()
  {

  }

  public static string Compress(string uncompressedString)
  {
      byte[] byteArray = Encoding.UTF8.GetBytes(uncompressedString);
      MemoryStream ms = new MemoryStream();
      Stream s = new DeflaterOutputStream(ms);
      s.Write(byteArray, 0, byteArray.Length);
      // Closing the deflater flushes its last compressed bytes into ms before ToArray reads them.
      s.Close();

      byte[] compressed = ms.ToArray();
      return Convert.ToBase64String(compressed, 0, compressed.Length);
  }

  public static string DeCompress(string compressedString)
  {
      StringBuilder uncompressedString = new StringBuilder();
      int totalLength = 0;
      byte[] byteArray = Convert.FromBase64String(compressedString);
      byte[] writeData = new byte[4096];
      Decoder decoder = Encoding.UTF8.GetDecoder();
      // Sized with GetMaxCharCount so that one full 4096-byte read always fits after decoding.
      char[] charData = new char[Encoding.UTF8.GetMaxCharCount(writeData.Length)];

      Stream s2 = new InflaterInputStream(new MemoryStream(byteArray));
      while (true)
      {
          int size = s2.Read(writeData, 0, writeData.Length);
          if (size > 0)
          {
              totalLength += size;
              // The decoder keeps partial state between calls, so a multi-byte character split
              // across two reads still decodes whole.
              int charCount = decoder.GetChars(writeData, 0, size, charData, 0);
              uncompressedString.Append(charData, 0, charCount);
          }
          else
          {
              break;
          }
      }
      s2.Close();
      return uncompressedString.ToString();
  }
}
