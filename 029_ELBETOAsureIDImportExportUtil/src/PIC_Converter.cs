/*
 * Reads a whole file at construction and extracts embedded JPEG data from it. It finds the marker
 * sequence in JPEGHEADER and keeps the file from that point on. GetBytes returns those bytes and
 * GetJpg decodes them into a Bitmap. Both repeat the search on each call, and GetBytes returns
 * null when the marker is absent.
 */
using System;
using System.IO;
using System.Drawing;

namespace ELBETO.AsureID.ImportExportUtil
{
    public class PIC_Converter
    {
        private byte[] _InputBytes;
        private string _filename = string.Empty;
        byte[] JPEGHEADER = new byte[11] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10,
            0x4A, 0x46, 0x49, 0x46, 0x00};//JFIF

        public PIC_Converter( string FileName )
        {
            _filename = FileName;
            // The file is read eagerly, so a missing or unreadable file makes the constructor
            // throw rather than a later call.
            _InputBytes = readbytes( _filename );
        }

        /// <summary>
        /// Returns a byte array containing a valid image
        /// </summary>
        /// <returns>Byte array representing an image</returns>
        public byte[] GetBytes()
        {
            return stripBytes( _InputBytes );
        }

        public Image GetJpg()
        {
            Bitmap JPG;
            // The stream stays open: GDI+ reads the image from it for as long as the image lives.
            MemoryStream memStr = new MemoryStream( stripBytes( _InputBytes ) );
            JPG = (Bitmap)Image.FromStream( memStr );
            return JPG;
        }

        /// <summary>
        /// Brute-force search that tries each start offset and compares byte by byte. It returns
        /// the first offset where the whole pattern matches, or -1, and a pattern longer than the
        /// array gives -1 at once.
        /// </summary>
        public static int IndexOf( byte[] arrayToSearchThrough, byte[] patternToFind )
        {
            if( patternToFind.Length <= arrayToSearchThrough.Length )
                for( int i = 0 ; i < ( arrayToSearchThrough.Length - patternToFind.Length ) ; i++ )
                {
                    bool found = true;
                    for( int j = 0 ; j < patternToFind.Length ; j++ )
                    {
                        if( arrayToSearchThrough[i + j] != patternToFind[j] )
                        {
                            found = false;
                            break;
                        }
                    }
                    if( found )
                    {
                        return i;
                    }
                }
            return -1;
        }

        private byte[] readbytes( string filename )
        {
            return File.ReadAllBytes( filename );
        }

        private byte[] stripBytes( byte[] file )
        {
            // Bytes before the marker are dropped: a marker at offset 20 makes the output begin
            // with the file's byte 20.
            int index = IndexOf( file, JPEGHEADER );
            if( index != -1 )
            {
                byte[] outfile = new byte[file.Length - ( index - 1 )];
                for( int i = index ; i < file.Length ; i++ )
                {
                    outfile[i - index] = file[i];
                }
                return outfile;
            }
            return null;
        }
    }
}
