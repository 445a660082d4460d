using System;
using System.Text;
using System.IO;
using System.Data;
using QuareLia.DataManager;
using System.Security.Cryptography;
using System.IO.Compression;

namespace QuareLia
{
    /// <summary>
    /// This class compress and decompress a file 
    /// </summary>
    public class CompressDecompress
    {

        /// <summary>
        /// This function compress a file using GZip as compressor
        /// </summary>
        /// <param name="outputfilePath">is the path of the compressed file</param>
        /// <param name="inputFilePath">is the path of the file to compress</param>
        /// <param name="inputFileName">is the name of the file to compress</param>
        /// <returns></returns>
        public static Boolean CompressFile(String outputfilePath, String inputFilePath, String inputFileName)
        {
            try
            {
                if (File.Exists(outputfilePath))
                {
                    File.Delete(outputfilePath);
                }

                using (FileStream sourceFile = File.OpenRead(inputFilePath + inputFileName))
                {
                    using (FileStream destFile = File.Create(inputFilePath + "Encrypt" + inputFileName))
                    {
                        using (GZipStream compStream = new GZipStream(destFile, CompressionMode.Compress, false))
                        {
                            byte[] Buffer = new byte[sourceFile.Length];
                            int bytesRead = sourceFile.Read(Buffer, 0, Buffer.Length);
                            while (bytesRead > 0)
                            {
                                compStream.Write(Buffer, 0, bytesRead);
                                bytesRead = sourceFile.Read(Buffer, 0, Buffer.Length);
                            }
                        }

                    }
                }
                
                Encrypt(inputFilePath + "Encrypt" + inputFileName, outputfilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This function decompress a file using GZip as decompressor
        /// </summary>
        /// <param name="source">is the path of the decompressed file</param>
        /// <param name="outputfilePath">is the path of the file to descompress</param>
        /// <param name="outputfileName">is the name of the file to descompress</param>
        /// <returns></returns>
        public static Boolean Decompress(string source, string outputfilePath, string outputfileName)
        {

            if (File.Exists(source) // validar el fichero de entrada
                && InputFileIsXML(source,outputfileName,Constants.Path_Rooming_Elvotec_TempFolder) == false )
            {
                try
                {
          
                    Decrypt(source, outputfilePath+"Encrypt" + outputfileName);
                    source = outputfilePath + "Encrypt" + outputfileName;
                    // validar el fichero de salida
                    string target = outputfilePath + outputfileName;
                    
                    using (FileStream streamSource = new FileStream(source,FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (FileStream streamTarget = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            using (GZipStream decompStream = new GZipStream(streamSource, CompressionMode.Decompress, true))
                            {

                                var buffer = new byte[streamSource.Length];
                                int readBytes;

                                do
                                {
                                    readBytes = decompStream.Read(buffer, 0, buffer.Length);
                                    if (readBytes == 0)
                                        break;
                                    streamTarget.Write(buffer, 0, readBytes);
                                } while (readBytes > 0);

                            }
                        }
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// This function checks whether the first bytes of a file match an expected signature
        /// </summary>
        /// <param name="file"></param>
        /// <param name="size"></param>
        /// <param name="expected"></param>
        /// <returns></returns>
        public static Boolean isCompressedFile(string file, int size, string expected)
        {
            if (string.IsNullOrEmpty(file)) // validar si el fichero de entrada tiene valor
                throw new ArgumentException("You must specify a file to check", "file");
            if (string.IsNullOrEmpty(expected)) // valida la fuente del fichero debe venir algo
                throw new ArgumentException("You must specify an expected signature value", "expectedSig");

            using (FileStream sourceFile = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) // validar el fichero de entrada fuente
            {
                if (sourceFile.Length < size) // validar si el fichero es menor que el tamaño
                    return false;
                byte[] sip = new byte[size];
                int bytesToRead = size;
                int bytesRead = 0;
                while (bytesToRead > 0)
                {
                    int chunk = sourceFile.Read(sip, bytesRead, bytesToRead);
                    bytesToRead -= chunk;
                    bytesRead += chunk;
                }
                String signature = BitConverter.ToString(sip);
                if (signature.Equals(expected))
                { 
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the MD5 hash of the input string.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Md5(string input)
        {
            var md5Provider = System.Security.Cryptography.MD5.Create();

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hash = md5Provider.ComputeHash(bytes);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// This method Encrypt a file using AES crypto
        /// </summary>
        /// <param name="inputFilePath">is the uncompressed file path</param>
        /// <param name="outputfilePath">is the compressed file path</param>
        static void Encrypt(string inputFilePath,string outputfilePath)
        {
          
                string password = "<PASSWORD>";

                using (Aes myAes = Aes.Create())
                {
                    var keyDerivation = new Rfc2898DeriveBytes(password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                    myAes.Key = keyDerivation.GetBytes(32);
                    myAes.IV = keyDerivation.GetBytes(16);

                    using (FileStream fsOutput = new FileStream(outputfilePath, FileMode.Create))
                    {
                        using (CryptoStream cs = new CryptoStream(fsOutput, myAes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            using (FileStream fsInput = new FileStream(inputFilePath, FileMode.Open))
                            {

                                int data;
                                while ((data = fsInput.ReadByte()) != -1)
                                    cs.WriteByte((byte)data);
                            }

                        }

                    }
                }
          
        }

        /// <summary>
        /// This method decrypt the compressed file
        /// </summary>
        /// <param name="inputFilePath">is the path of the compressed file</param>
        /// <param name="outputfilePath">is the path of the uncompressed file</param>
        static void Decrypt(string inputFilePath, string outputfilePath)
        {
            try
            {

                string password = "<PASSWORD>";

                using (Aes myAes = Aes.Create())
                {

                    var keyDerivation = new Rfc2898DeriveBytes(password, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                    myAes.Key = keyDerivation.GetBytes(32);
                    myAes.IV = keyDerivation.GetBytes(16);

                    using (FileStream fsInput = new FileStream(inputFilePath, FileMode.Open))
                    {
                        using (CryptoStream cs = new CryptoStream(fsInput, myAes.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            using (FileStream fsOutput = new FileStream(outputfilePath, FileMode.Create))
                            {
                                int data;
                                while ((data = cs.ReadByte()) != -1)
                                    fsOutput.WriteByte((byte)data);
                            }
                        }

                    }
                }
            }
            catch
            {
                File.Copy(inputFilePath, outputfilePath, true);
            }
        }

        /// <summary>
        /// This function validate if a file containts a valid verbose descriptor as header
        /// </summary>
        /// <param name="inputFilePath">is the file path of the compressed file</param>
        /// <returns></returns>
        public static Boolean InputFileIsXML(string inputFilePath,string tempName, string tempPath)
        {

            if (String.IsNullOrEmpty(inputFilePath)) // validar si el fichero de entrada tiene valor
                throw new ArgumentException("You must specify a file to check", "file");

            if (File.Exists(inputFilePath) )
            {
                string text;
                text = File.ReadAllText(inputFilePath).ToString();
                if (text.Contains("<?xml version=\"1.0\" encoding=\"utf-8\"?>") 
                    || (text.Contains("<StateSequencer>") && text.Contains("</StateSequencer>"))
                       || (text.Contains("<AMTDifferential>") && text.Contains("</AMTDifferential>"))
                       || (text.Contains("<AMTDifferentialNormal>") && text.Contains("</AMTDifferentialNormal>"))
                       || (text.Contains("<StateSequencer>") && text.Contains("</StateSequencer>"))
                       || (text.Contains("<AMTOvercurrent>") && text.Contains("</AMTOvercurrent>"))) // si el fichero tiene un header de tipo xml, verbose descriptor
                {
                    File.Copy(inputFilePath, tempPath+tempName, true);
                    return true;
                }
                else
                    return false;
            }

            return false;
        }

    }
}
