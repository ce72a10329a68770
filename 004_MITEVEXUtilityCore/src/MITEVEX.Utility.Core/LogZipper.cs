/*
 * Builds a support zip in the logger folder. ZipLastLog first deletes every existing .zip there
 * and passes folder and database file listings to Logger. It then gathers the newest or all
 * log*.txt files, optionally the com*.txt files, and either the database file or every .db file
 * beside it. Text files are rewritten line by line into .m copies, optionally byte-inverted, and
 * database files are copied as .m files; each copy becomes one archive entry. The method returns
 * the zip path on success and null on any failure, while Dispose only deletes .tmp files in the
 * same folder.
 */
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace MITEVEX.Utility.Core
{
    /// <summary>
    /// Class for zippig logs for submitting to the customer support
    /// </summary>
    public sealed class LogZipper : IDisposable
    {
        #region public methods

        /// <summary>
        /// Zip last log
        /// </summary>
        /// <Param name="reverse">Reverse byte array</Param>
        /// <Param name="comFile">Add com.traffic</Param>
        /// <Param name="allLogs">Zip all previous logs</Param>
        /// <returns>path of zip file</returns>
        public string ZipLastLog(bool reverse, bool comFile, bool allLogs)
        {
            // Stays null until the logger folder is confirmed to exist, and every path that leaves
            // it null returns before the archive is opened.
            string zipPath = null;
            // Any exception while listing or deleting files here ends the method with null before
            // the archive is touched.
            try
            {
                // Delete old archives
                if (!string.IsNullOrWhiteSpace(Logger.Folder))
                {
                    if (Directory.Exists(Logger.Folder))
                    {
                        // The archive name is fixed, so each run replaces the previous output
                        // instead of adding a new file.
                        zipPath = Path.Combine(Logger.Folder, "fasten.zip");

                        // Delete this file
                        if (File.Exists(zipPath))
                            File.Delete(zipPath);


                        // Show folder information
                        var folderFiles = Directory.GetFiles(Logger.Folder);
                        foreach (string filePath in folderFiles)
                        {
                            var fileInfo = new FileInfo(filePath);
                            Logger.W("File detect: " + filePath + " of size " + fileInfo.Length.ToString("N0") + " bytes");
                        }

                        // Show database file information
                        if (!string.IsNullOrWhiteSpace(Logger.DatabaseFullPath))
                        {
                            // A missing database file is only reported; the listing of its folder
                            // still goes ahead.
                            if (!File.Exists(Logger.DatabaseFullPath))
                                Logger.E("File " + Logger.DatabaseFullPath + " is not exists!");

                            string databaseDir = Path.GetDirectoryName(Logger.DatabaseFullPath);
                            if (Directory.Exists(databaseDir))
                            {
                                Logger.W("Files of folder " + databaseDir + ": ");
                                var databaseFiles = Directory.GetFiles(databaseDir);
                                foreach (string filePathDb in databaseFiles)
                                {
                                    var fileInfo = new FileInfo(filePathDb);
                                    Logger.W("File detect: " + filePathDb + " of size " + fileInfo.Length.ToString("N0") + " bytes");
                                }
                            }
                            else
                                Logger.E("Database folder not exists!");
                        }

                        // Delete other archives in library
                        var oldFiles = Directory.GetFiles(Logger.Folder, "*.zip");
                        // Together with the delete above, this leaves no file at zipPath, which
                        // matters because ZipFile.Open in Create mode throws when the target file
                        // already exists.
                        foreach (string file in oldFiles)
                        {
                            Logger.W("Delete old file: " + file);
                            File.Delete(file);
                        }
                    }
                    else
                    {
                        Logger.E("Logger folder not exists!");
                        return null;
                    }
                }
                else
                {
                    Logger.E("Logger folder is not set!");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.E("Failed to delete old archives", ex);
                return null;
            }

            // Holds the exception from the archive step for the final error call after the finally
            // block; it stays null when the archive was built but no entry was added.
            Exception zipError = null;
            // BugReportStart is called inside this try, so the BugReportStop in the finally runs
            // whenever it was reached, including on exceptions and on the early return of zipPath.
            try
            {
                // Note logging operation in exceptional zipper
                Logger.F("Zipper start");

                // Stop trace operation
                Logger.BugReportStart();
                // Set only once an entry is written; if no file was selected, an empty zip is
                // still created but the method returns null.
                var result = false;

                // Use system compressor
                using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                {
                    // Collect file path for zip
                    var filesPath = new List<string>();

                    // Add last logs
                    if (allLogs)
                    {
                        // Add all log files
                        var logFolders = Directory.GetFiles(Logger.Folder, "log*.txt");
                        foreach (string filePath in logFolders)
                            filesPath.Add(filePath);
                    }
                    else
                    {
                        // Add last log file
                        var lastLogFile = Directory.GetFiles(Logger.Folder, "log*.txt").OrderBy(d => d).LastOrDefault();
                        // The newest file is the path greatest in default string order, e.g.
                        // logB.txt wins over logA.txt; with no match LastOrDefault gives null and
                        // nothing is added.
                        if (!string.IsNullOrWhiteSpace(lastLogFile))
                            filesPath.Add(lastLogFile);
                    }

                    // Add com.traffic if needed
                    if (comFile)
                    {
                        // The com files follow the same all-versus-newest rule as the log files.
                        if (allLogs)
                        {
                            // Add all com.traffic files
                            var comFolders = Directory.GetFiles(Logger.Folder, "com*.txt");
                            foreach (string filePath in comFolders)
                                filesPath.Add(filePath);
                        }
                        else
                        {
                            // Add last log file
                            var lastComFile = Directory.GetFiles(Logger.Folder, "com*.txt").OrderBy(d => d).LastOrDefault();
                            if (!string.IsNullOrWhiteSpace(lastComFile))
                                filesPath.Add(lastComFile);
                        }
                    }

                    // Add database file
                    if (!string.IsNullOrWhiteSpace(Logger.DatabaseFullPath))
                    {
                        // Check all database files
                        if (allLogs)
                        {
                            // In this mode every .db file in the database folder is taken, even
                            // when DatabaseFullPath itself does not exist.
                            string databaseDir = Path.GetDirectoryName(Logger.DatabaseFullPath);
                            if (Directory.Exists(databaseDir))
                            {
                                // Add all database files
                                var databaseFiles = Directory.GetFiles(databaseDir, "*.db");
                                foreach (string filePath in databaseFiles)
                                {
                                    filesPath.Add(filePath);
                                    Logger.I("Database file to compress: " + filePath);
                                }
                            }
                        }
                        else
                        {
                            // Add database file
                            if (!File.Exists(Logger.DatabaseFullPath))
                                Logger.E("File " + Logger.DatabaseFullPath + " is not exists!");
                            else
                            {
                                filesPath.Add(Logger.DatabaseFullPath);
                                Logger.I("Database file to compress: " + Logger.DatabaseFullPath);
                            }
                        }
                    }

                    // Process files
                    foreach (string filePath in filesPath)
                    {
                        // Upper-casing makes the .db test case-insensitive, so DATA.Db is also
                        // handled as a database.
                        var extensionFile = Path.GetExtension(filePath).ToUpperInvariant();

                        if (extensionFile == ".DB")
                        {
                            // Database files are copied into the log folder as name.db.m,
                            // overwriting an earlier copy, and the entry is made from that copy
                            // rather than from the original path.
                            var path = Path.Combine(Logger.Folder, Path.GetFileName(filePath) + ".m");
                            File.Copy(filePath, path, true); // Copy db fata
                            archive.CreateEntryFromFile(path, Path.GetFileName(path), CompressionLevel.Optimal);
                            Logger.F("File {0} added to archive {1}", path, zipPath);
                            result = true;
                        }
                        else
                        {
                            // Create alternate file
                            var path = filePath + ".m";

                            // Modify file
                            using (var sr = File.OpenText(filePath))
                            using (var fs = new FileStream(path, FileMode.OpenOrCreate))
                            {
                                // Blank and whitespace-only lines are dropped, and each kept line
                                // is written as its UTF-8 bytes followed by CR LF, whatever line
                                // endings the source used.
                                string line = "";
                                while ((line = sr.ReadLine()) != null)
                                    if (!string.IsNullOrWhiteSpace(line))
                                    {
                                        // Convert to byte array
                                        byte[] array = System.Text.Encoding.UTF8.GetBytes(line);

                                        // Set delimeter
                                        byte b1 = 13;
                                        byte b2 = 10;

                                        // Reversed byte with NOT(!) operator
                                        if (reverse)
                                        {
                                            for (int i = 0; i < array.Length; i++)
                                            {
                                                // Bitwise NOT of each byte, e.g. 'A' (65) becomes
                                                // 190; applying NOT again restores the original
                                                // byte.
                                                array[i] = (byte)(~array[i]);
                                            }
                                            // The delimiter is inverted too, so CR 13 becomes 242
                                            // and LF 10 becomes 245, and an inverted file contains
                                            // no plain CR LF.
                                            b1 = (byte)(~b1);
                                            b2 = (byte)(~b2);
                                        }
                                        fs.Write(array, 0, (int)array.Length);
                                        fs.WriteByte(b1);
                                        fs.WriteByte(b2);
                                    }
                            }

                            // Add prepared file to archvie
                            archive.CreateEntryFromFile(path, Path.GetFileName(path), CompressionLevel.Optimal);

                            Logger.F("File {0} added to archive {1}", path, zipPath);
                            result = true;
                        }
                    }
                }

                // Check output data
                if (result && File.Exists(zipPath))
                {
                    // Success needs both an added entry and the zip on disk; returning here still
                    // runs the finally block.
                    Logger.F("Zip file {0} created successful", zipPath);
                    return zipPath;
                }
            }
            catch (Exception e)
            {
                // The exception is kept and passed to Logger.E here, then passed again after the
                // finally block before null is returned.
                zipError = e;
                Logger.E("Failed to create zip file", e);
            }
            finally
            {
                // Skip trace operation
                Logger.BugReportStop();
                Logger.F("Zipper stop");
            }

            // Process error case
            Logger.E("Failed to create zip file", zipError);
            // Reached after any exception in the archive step or when no file was added.
            return null;
        }

        /// <summary>
        /// Delete tmp files
        /// </summary>
        public void Dispose()
        {
            // Deletes only .tmp files, leaving the .m copies and the zip from ZipLastLog in place;
            // exceptions from the file operations are caught and passed to Logger.E.
            try
            {
                // Delete old archives
                if (!string.IsNullOrWhiteSpace(Logger.Folder))
                {
                    if (Directory.Exists(Logger.Folder))
                    {
                        // Delete other archives in library
                        var oldFiles = Directory.GetFiles(Logger.Folder, "*.tmp");
                        foreach (string file in oldFiles)
                            File.Delete(file);
                    }
                    else
                        Logger.E("Logger folder not exists!");
                }
                else
                    Logger.E("Logger folder is not set!");
            }
            catch (Exception ex)
            {
                Logger.E("Failed to delete tmp files", ex);
            }
        }
        #endregion
    }
}
