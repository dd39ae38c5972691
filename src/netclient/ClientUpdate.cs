/*
 * Runs the client side of an update exchange. It sends a version number and an OS code and reads a
 * yes/no reply. On yes, it receives a batch of files into an "update" folder under the
 * application's base directory. RecvDir reads a total byte count and a file count, then for each
 * file a UTF name, a length and exactly that many bytes, reporting cumulative progress to
 * ProcessReport. Exceptions from either method end in a message box.
 */
using System;
using System.Windows;
using System.IO;

namespace netclient
{
    public class ClientUpdate
    {
        /// <summary>
        /// Sent as an int, then the OS code as an sbyte; the order and widths must match what the
        /// server reads.
        /// </summary>
        static int client_version = 1000;
        static sbyte client_os = 1;

        public static void clientUpdate(JServerReader input, JServerWriter output, ProcessReport report)
        {
            
            try
            {
                output.Write(client_version);
                output.Write(client_os);
                bool bUpdate = input.ReadBoolean();
                // The server answers false when no update is needed, and no folder is created.
                if (!bUpdate) return;

		        DirectoryInfo info=new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
		        // CreateSubdirectory returns the existing folder if "update" is already there.
		        DirectoryInfo info2=info.CreateSubdirectory("update");

                RecvDir(report, info2.FullName, input);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /**
        *  从服务器接收某个目录的所有内容。 
        *  path 是客户机上这个文件在本地的路径。服务器那边路径不需要指定
        *                       因为此时服务器会将这个目录中的所有文件发送过来。    
        */
        private static void RecvDir(ProcessReport report, String path, JServerReader input)
        {
            report.displayIt();
            FileStream fos = null;
            try
            {
                //总的接收文件的大小
                long totalSize = input.ReadLong();
                if (report != null)
                    report.setTotal(totalSize);

                long received = 0, fileReceived = 0;

                long fileCount = input.ReadLong();
                byte[] buffer = new byte[8192];
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Full path ending in exactly one separator, so the prefix test below cannot match
                // a sibling folder such as "update2".
                String baseFull = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    + Path.DirectorySeparatorChar;

                for (long i = 0; i < fileCount; i++)
                {
                    String filename = input.ReadUTF();
                    long fileSize = input.ReadLong();
                    fileReceived = 0;

                    FileInfo fileInfo = new FileInfo(path + "/" + filename);
                    // FileInfo resolves ".." segments in the server-supplied name, so a name that
                    // leaves the folder fails this check and aborts the whole transfer.
                    if (!fileInfo.FullName.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("Update file name is outside the update folder: " + filename);
                    }
                    if (!Directory.Exists(fileInfo.DirectoryName))
                    {
                        Directory.CreateDirectory(fileInfo.DirectoryName);
                    }

                    // Any existing file is removed so the new copy starts empty.
                    if (fileInfo.Exists)
                    {
                        fileInfo.Delete();
                    }

                    fos = fileInfo.Create();

                    BinaryWriter write = new BinaryWriter(fos);

                    while (fileReceived < fileSize)
                    {
                        int readSize = buffer.Length;
                        // Reads no more than this file's remaining bytes so the next file's header
                        // is not consumed; a 10000-byte file takes 8192 then 1808.
                        if (fileSize - fileReceived < buffer.Length)
                        {
                            readSize = (int)(fileSize - fileReceived);
                            if (readSize < 0) readSize = 0;
                        }

                        int readed = input.Read(buffer, 0, readSize);
                        // The stream ended before the file did.
                        if (readed <= 0) throw new EndOfStreamException();
                        write.Write(buffer, 0, readed);
                        fileReceived += readed;
                        // received spans all files, matching the totalSize passed to setTotal.
                        received += readed;
                        if (report != null)
                        {
                            report.reportCurrent(received);
                        }
                    }

                    fos.Close();

                }

                report.hideIt();
            }
            catch (Exception)
            {
                // The partial file is released and clientUpdate shows the error.
                if (fos != null) fos.Close();
                // Rethrows with the original stack so clientUpdate's handler shows it.
                throw;
            }
        }
    }
}
