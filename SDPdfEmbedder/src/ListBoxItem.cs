/*
 * Pairs a file name with its bytes; ToString yields just the name.
 */
using System;

namespace SDPdfEmbedder
{
    public class ListBoxItem
    {
        public String Filename;
        public Byte[] Content;
        public override String ToString()
        {
            return Filename;
        }
    }

}
