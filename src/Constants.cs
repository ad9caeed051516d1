/*
 * Holds the fixed byte sequences, model names and folder paths the program shares, all as static
 * members used without an instance.
 */
using System.Collections.Generic;
using System.IO;

namespace ELVELIA
{
    public class Constants
    {
        /// <summary>
        /// Members take the default values 0, 1 and 2 in declaration order, so reordering them
        /// changes their numbers.
        /// </summary>
        public enum RFCodes
        {
            RFStart,
            RFReadFileCount,
            RFReadFile
        }

        public static readonly byte[] KPSignature = new byte[] { 0xD5, 0x65, 0xF2, 0x61, 0xE3, 0x69, 0xF4, 0x78 }; //DORRELOR File Signature
        public static readonly byte[] KPStartFileWrite = new byte[] { 0xC0 }; //Begin Write KP File
        public static readonly byte[] KPEndFileWrite = new byte[] { 0xB9 }; //End Write KP File
        public static readonly byte[] KPStartFileReadEx = new byte[] { 0xFB, 0x02 }; //Begin Read KP File Extended 
        public static readonly byte[] KPStartFileRead = new byte[] { 0xF9, 0x00 }; //Begin Read KP File
        public static readonly byte[] KPStartDirectoryList = new byte[] { 0xBA, 0x00 }; //Begin Directory List
        public static readonly byte[] KPStartDirectoryListEx = new byte[] { 0xC5, 0x02 }; //Begin Directory List Ext
        public static readonly byte[] KPCode = new byte[] { 0xC2 }; //Colour-Coded
        public static readonly byte[] KPReadFileCode = new byte[] { 0xA4 }; //Read File Code Feature
        public static readonly List<string> NotSupported = new List<string> {"DORRELOR 650", "DORRELOR 660", "DORRELOR 850", "DORRELOR 860", "DORRELOR 870", "DORRELOR 880",
            "DORRELOR 940", "DORRELOR 770K", "DORRELOR 7170K","DORRELOR 7570K","DORRELOR 7770K","DORRELOR 7970K","DORRELOR DDP480","DORRELOR EST480"};
        /// <summary>
        /// Both log paths are relative and resolve against the current working directory; the first
        /// is a wildcard pattern and the second a folder prefix ending in a separator.
        /// </summary>
        public static readonly string LogFiles = "Logdir\\*.log";
        public static readonly string LogPath = "Logdir\\";
        /// <summary>
        /// These two are not readonly and are computed when the class is first used; ImageProLogDir
        /// joins the roaming application data folder and a fixed subfolder with a backslash.
        /// </summary>
        public static string TempDir = Path.GetTempPath();
        public static string ImageProLogDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\DORRELOR ImagePro\\LogDir";
    }
}
