using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.IO.Compression;

using EllaVanLib;
using sessioninterfaces;

namespace sessioninterfaces.ChangesManager
{
    public class ChangesManager {
        public const string CHANGES_EXTENSION = ".changes";

        string pathtodump = string.Empty;
        eSessionProvider product_code;

        public ChangesManager(string pathtodump, eSessionProvider product_code)
        {
            this.pathtodump = pathtodump;
            this.product_code = product_code;
        }

        public static void Compess(string source, string archive)
        {
            if (File.Exists(archive))
                File.Delete(archive);

            using (FileStream fs = File.OpenRead(source))
            using (FileStream outfile = File.Create(archive))
            using (GZipStream cs = new GZipStream(outfile, CompressionMode.Compress))
            {
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) != 0)
                {
                    cs.Write(buffer, 0, bytesRead);
                }

                cs.Dispose();
            }
        }

        public string SaveChanges<T>(T changes, string dump_name)
        {   
                string filename = Path.Combine(pathtodump, dump_name + EncodedStrings.GetString(-1509061998));
                return SaveChanges<T>(changes, filename, string.Empty, false);
        }

        public string SaveChanges<T>(T changes, string dump_name, bool archive)
        {
            string filename = Path.Combine(pathtodump, dump_name);
            return SaveChanges<T>(changes, filename, string.Empty, archive);
        }

        public string SaveChanges<T>(T changes, string fileName, string CHANGES_EXTENSION, bool archive)
        {
            BinaryFormatter formatter = new BinaryFormatter();
                        
            using (Stream str = new FileStream(fileName, FileMode.Create))
                formatter.Serialize(str, changes);

            if (archive) {
                ChangesManager.Compess(fileName, fileName + EncodedStrings.GetString(-1509062045));
                File.Delete(fileName);
                File.Move(fileName + EncodedStrings.GetString(-1509062045), fileName);
            }
            return fileName;
        }

        public T ReadChanges<T>(string dump_name)
        {
            dump_name = Path.Combine(pathtodump, dump_name + EncodedStrings.GetString(-1509061998));
            return this.ReadChanges<T>(dump_name, string.Empty);
        }

        public T ReadChanges<T>(string fileName, string CHANGES_EXTENSION)
        {   
            if (!File.Exists(fileName))
                return default(T);

            object dump_data = null;
            
            using (Stream input = GetDumpFileStream(fileName)) {
                BinaryFormatter binformatter = new BinaryFormatter();
                dump_data = (T)binformatter.Deserialize(input);
            }
            return (T)dump_data;
        }

        Stream GetDumpFileStream(string file) {
            Stream file_stream = File.OpenRead(file);
            if (IsFileCompressed(file))
                return new GZipStream(file_stream, CompressionMode.Decompress);
            return file_stream;
        }

        public List<DateTime> GetfromDatetoDateChanges(List<DateTime> m_list, DateTime date1, DateTime date2)
        {            
            List<DateTime> changelist = new List<DateTime>();

            foreach (DateTime dt in m_list)
            {
                try
                {
                    if (dt > date1 && dt <= date2)
                        changelist.Add(dt);
                }
                catch (System.Exception)
                {
                }
            }
            return changelist;
        }

        public List<DateTime> GetAvailableChanges(string pathToDump, string prod_ext)
        {
            List<DateTime> fileslist = new List<DateTime>();

            string[] filenames = Directory.GetFiles(pathToDump, EllaVanProductNames.DumpFilesPrefix + this.GetChangesFileFullExt(prod_ext));
            
            foreach (string filename in filenames)
            {
                try
                {
                    DateTime dt = AD_Utils.ParseDateTime(Path.GetFileName(filename), this.GetChangesFileFullExt(prod_ext));
                    if (dt != System.DateTime.MinValue) {
                        fileslist.Add(dt);
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return fileslist;
        }

        public string GetChangesFileFullExt(string extension) {
            return extension + EncodedStrings.GetString(-1509061998);
        }

        
        public string ConstructChangesFileName(DateTime dt, string extension) {
            return AD_Utils.ConstructFileName(dt) + EllaVanProductNames.FileNameDelimeter + extension;
        }

        public static bool IsFileCompressed(string filename)
        {
            int[] gZipHeader = new int[] { 31, 139 };
            bool isCompressed = true;

            using (FileStream fs = File.OpenRead(filename))
            {
                foreach (int signature in gZipHeader)
                {
                    if (signature != fs.ReadByte())
                    {
                        isCompressed = false;
                        break;
                    }
                }
            }
            return isCompressed;
        }
    } 
}
