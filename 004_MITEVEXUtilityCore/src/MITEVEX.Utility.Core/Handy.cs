/*
 * Handy turns strings into Base64 ciphertext and back with Rijndael, using a key and IV derived
 * from a password and a salt that Handy.Init must set first. Logger is a static front for Serilog.
 * Its public Init only stores settings and the creator, and the first log call builds the main
 * logger plus a child tagged "Communication". Each level method writes through the main logger, or
 * prints to the console when none exists, while the byte-dump methods use the communication
 * logger. Bug-report start and stop tear down and rebuild the loggers and move both level switches
 * between Verbose and their initial levels.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using Serilog.Core;
using Serilog.Events;
using Serilog;

namespace MITEVEX.Utility.Core
{
    public static class Handy
    {
        /// <summary>
        /// Shared by every Do and Undo call, so text encrypted under one salt only decrypts while
        /// the same salt is set.
        /// </summary>
        private static byte[] _salt;

        /// <summary>
        /// Must run before Do or Undo. Rfc2898DeriveBytes rejects a null salt or one shorter than 8
        /// bytes, so the ASCII form of how needs at least 8 characters.
        /// </summary>
        public static void Init(string how)
        {
            _salt = Encoding.ASCII.GetBytes(how);
        }

        /// <para>Encrypt a string with a password-derived key. Return a encrypted cipher Text</para>
        /// <param name="textToEncrypt">Any string. </param>
        /// <param name="encryptionPassword">Password the key is derived from.</param>
        /// <returns>Returns an encrypted string</returns>
        public static string Do(String textToEncrypt, string encryptionPassword)
        {
            RijndaelManaged rijndaelCipher = SaltedEncrypt(encryptionPassword);
            // Null and empty input both give "", and Undo maps "" back to "", so an empty string
            // round-trips. Null comes back as "".
            if (textToEncrypt == null || textToEncrypt == "") return "";
            ICryptoTransform transform = rijndaelCipher.CreateEncryptor(rijndaelCipher.Key, rijndaelCipher.IV);
            byte[] encyptedBytes;

            try
            {
                //Transform the specified region of bytes array to resultArray
                encyptedBytes = Encrypt(Encoding.UTF8.GetBytes(textToEncrypt), transform);
            }
            finally
            {
                //Release all resource for this instance.
                if (transform != null) transform.Dispose();
            }

            //Return the encrypted data into unreadable string format
            return Convert.ToBase64String(encyptedBytes);
        }

        /// <para>Decrypt a string with a password-derived key. Return a DeCrypted clear string</para>
        /// <param name="encryptedText">encrypted string</param>
        /// <param name="encryptionPassword">Password the key is derived from.</param>
        /// <returns>Returns a decrypted string</returns>
        public static string Undo(String encryptedText, string encryptionPassword)
        {
            RijndaelManaged rijndaelCipher = SaltedEncrypt(encryptionPassword);
            if (encryptedText == null || encryptedText == "") return "";
            ICryptoTransform transform = rijndaelCipher.CreateDecryptor(rijndaelCipher.Key, rijndaelCipher.IV);
            byte[] plainText;

            try
            {
                // The same helper serves both directions, because the decryptor transform does the
                // work and the stream code is identical. Invalid Base64 throws FormatException
                // here, and a wrong password or salt can surface as a CryptographicException when
                // the padding is checked.
                plainText = Encrypt(Convert.FromBase64String(encryptedText), transform);
            }
            finally
            {
                //Release all resource for this instance.
                if (transform != null) transform.Dispose();
            }

            // Must stay UTF-8 to mirror the encoding Do uses before encrypting.
            return Encoding.UTF8.GetString(plainText);
        }

        /// <summary>
        /// Run the given bytes through the transform and give the resulting bytes back
        /// </summary>
        /// <param name="bytes">The bytes to transform</param>
        /// <param name="transform">The encryption transform</param>
        /// <returns>Transformed bytes</returns>
        static byte[] Encrypt(byte[] bytes, ICryptoTransform transform)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Disposing the CryptoStream writes the final padded block and closes the
            // MemoryStream. ToArray still works on a closed MemoryStream, so reading after the
            // using block is what captures the full output.
            using (Stream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(bytes, 0, bytes.Length);
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Setup the encryption algorithm
        /// </summary>
        private static RijndaelManaged SaltedEncrypt(string encryptionPassword)
        {
            // Key and IV come from one PBKDF2 byte stream in sequence. With RijndaelManaged
            // defaults of 256-bit key and 128-bit block, bytes 0–31 become the key and bytes 32–47
            // the IV. Swapping the two GetBytes calls would change both values and break
            // decryption of existing data.
            Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(encryptionPassword, _salt);
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            int keysize = rijndaelCipher.KeySize / 8;
            int blocksize = rijndaelCipher.BlockSize / 8;
            rijndaelCipher.Key = password.GetBytes(keysize);
            rijndaelCipher.IV = password.GetBytes(blocksize);
            return rijndaelCipher;
        }
    }

    /// <summary>
    /// Seri log wrapping wherein by default init via "ISerilogCreator" 
    /// </summary>
    public class Logger
    {
        private static ISerilogCreator _logCreator;
        private static ILogger _logger;
        private static ILogger _loggerCom;
        /// <summary>
        /// While set, the lazy Init refuses to create a logger, so between BugReportStart and
        /// BugReportStop the level methods print to the console and the byte-dump methods log
        /// nothing.
        /// </summary>
        private static bool _btnLogOn;
        private static LogEventLevel _levelInit;
        private static LogEventLevel _levelInitCom;
        public static string OutputTemplate = "{Timestamp:MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj} ({Caller})  {NewLine}{Exception}";
        public static string PropertyNameCaller = "Caller";

        public static string Folder;
        public static string File;
        public static string FileCom;
        public static LoggingLevelSwitch LogLevel;
        public static LoggingLevelSwitch LogLevelCom;
        public static SerilogConfig.e_RollingInterval RollingInterval;
        public static string Prefix;

        public static string DatabaseFullPath;

        /// <summary>
        /// Path.Combine throws on a null part, so these throw until Init has assigned Folder and
        /// the file names.
        /// </summary>
        public static string FullPath => Path.Combine(Folder, File);
        public static string FullPathCom => Path.Combine(Folder, FileCom);

        /// <summary>
        /// False before the first log call, because the loggers are built lazily.
        /// </summary>
        public static bool Verbose => _logger?.IsEnabled(LogEventLevel.Verbose) ?? false;
        public static bool VerboseCom => _loggerCom?.IsEnabled(LogEventLevel.Verbose) ?? false;

        /// <summary>
        /// Stores configuration only and creates no logger. The first logging call does that
        /// through the creator. The initial levels are kept so BugReportLogLevel(false) can restore
        /// them.
        /// </summary>
        public static void Init(string prefix, string folder, string logFileName, string logFileNameCom, ISerilogCreator logCreator,
            SerilogConfig.e_LogEventLevel level, SerilogConfig.e_LogEventLevel levelCom, string databaseFullPath )
        {
            Folder = folder;
            File = logFileName;
            FileCom = logFileNameCom;
            LogLevel = new LoggingLevelSwitch((LogEventLevel)level);
            LogLevelCom = new LoggingLevelSwitch((LogEventLevel)levelCom);
            Prefix = prefix;
            RollingInterval = SerilogConfig.e_RollingInterval.Day;
            _levelInit = (LogEventLevel)level;
            _levelInitCom = (LogEventLevel)levelCom;
            _logCreator = logCreator;
            DatabaseFullPath = databaseFullPath;

        }

        /// <summary>
        /// Both fields point at Serilog's global logger, so the lazy Init returns early from then
        /// on. Communication messages are not tagged with the extra property on this path.
        /// </summary>
        public static void InitASP()
        {
            _logger = Log.Logger;
            _loggerCom = Log.Logger;
        }
        public static void BugReportLogLevel(bool activate = true)
        {
            string tmp = "BugReportLogLevel: {activate}";          // Well, this method should actually better not get called at all, but once executed, this makes the msg un-losable.
            F(tmp, activate);
            // The switches are changed in place, so any logger built on them picks up the new
            // minimum without being rebuilt.
            if (activate) { LogLevel.MinimumLevel = LogEventLevel.Verbose; LogLevelCom.MinimumLevel = LogEventLevel.Verbose; }
            else { LogLevel.MinimumLevel = _levelInit; LogLevelCom.MinimumLevel = _levelInitCom; }
        }

        public static bool FullLog => LogLevel.MinimumLevel == LogEventLevel.Verbose;

        public static void BugReportStart()
        {
            _btnLogOn = true;
            Reset();
        }

        public static void BugReportStop()
        {
            _btnLogOn = false;
            // Recreates the logger before the levels are restored, so the Fatal message inside
            // BugReportLogLevel goes to the new logger.
            Init();
            BugReportLogLevel(activate: false);
        }

        /// <summary>
        /// Returns null until a logger exists, because it does not trigger the lazy creation.
        /// </summary>
        public static ILogger CallerLogger(string caller) => _logger?.ForContext(PropertyNameCaller, caller);

        private static void Init()
        {
            // Returns before creating a logger if one exists or a bug report is running. If the
            // creator is missing or returns null, both fields stay null and the next call tries
            // again.
            if (_btnLogOn) return;
            if (_logger != null) return;
            _logger = _logCreator?.Create();
            _loggerCom = _logger?.ForContext("Communication", true);
        }

        private static void Reset()
        {
            // Serilog's global logger is flushed and closed, and the references are dropped so the
            // next Init can build fresh loggers.
            Log.CloseAndFlush();
            _logger = null;
            _loggerCom = null;
        }

        public static void V(string template, params object[] propertyValues)
        {
            Init();
            // The fallback joins the values straight after the template with no separator. For
            // example, V("x {a}", 5) prints "INIT ERROR - x {a}5".
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + template + (propertyValues == null ? "" : string.Join(", ", propertyValues))); return; }
            _logger?.Verbose(template, propertyValues);
        }
        public static void i(string template, params object[] propertyValues)
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + template + (propertyValues == null ? "" : string.Join(", ", propertyValues))); return; }
            _logger?.Information(template, propertyValues);
        }
        public static void E(Exception ex, string template, params object[] propertyValues)
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + template + (propertyValues == null ? "" : string.Join(", ", propertyValues))); return; }
            _logger?.Error(ex, template, propertyValues);
        }

        public static void I(string message, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + caller + "Caller: " + message); return; }
            // The message becomes part of the template, so braces in it are read as Serilog
            // property holes. Caller fills the {Caller} slot and is supplied by CallerMemberName
            // when omitted.
            _logger?.Information("{Caller}: " + message, caller);
        }
        public static void D(string message, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + caller + "Caller: " + message); return; }
            _logger?.Debug("{Caller}: " + message, caller);
        }
        public static void W(string message, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + caller + "Caller: " + message); return; }
            _logger?.Warning("{Caller}: " + message, caller);
        }
        public static void E(string message, Exception ex = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {                                                                                               // inverted order to an unhanded exception
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + caller + "Caller: " + message + ", Ex: " + ex); return; }
            _logger?.Error(ex,"{Caller}: " + message, caller);
        }
        public static void F(string template, params object[] propertyValues)
        {
            Init();
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + template + (propertyValues == null ? "" : string.Join(", ", propertyValues))); return; }
            // Fatal passes any usual minimum level, which is why BugReportLogLevel reports through
            // it.
            _logger?.Fatal(template, propertyValues);
        }

        public static void IS(string msg, byte[] comm, int? cut = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            // These go to the communication logger with no console fallback, so they are silently
            // dropped while it is null. The optional cut is handed to Stringify together with the
            // bytes.
            _loggerCom?.Information("{Caller}: " + msg + ": {pkg}", caller, Utility.Stringify(comm, cut));
        }
        public static void DS(string msg, byte[] comm, int? cut = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            _loggerCom?.Debug("{Caller}: " + msg + ": {pkg}", caller, Utility.Stringify(comm, cut));
        }
        public static void VS(string msg, byte[] comm, int? cut = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            _loggerCom?.Verbose("{Caller}: " + msg + ": {pkg}", caller, Utility.Stringify(comm, cut));
        }
        public static void WS(string msg, byte[] comm, int? cut = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {
            Init();
            _loggerCom?.Warning("{Caller}: " + msg + ": {pkg}", caller, Utility.Stringify(comm, cut));
        }
        public static void ES(string msg, byte[] comm, Exception ex = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "")
        {                                                                                                       // inverted order to an unhanded exception
            Init();
            // The fallback checks the main logger, and Stringify is called here without a cut
            // value.
            if (_logger == null) { Console.WriteLine("INIT ERROR - " + caller + "Caller: " + msg + ", Ex: " + ex); return; }
            _loggerCom?.Error(ex, "{Caller}: " + msg + ": {pkg}", caller, Utility.Stringify(comm));
        }

        /// <summary>
        /// Returns null for null input and leaves the token unchanged when its length is at most
        /// cut. For example, "abcdefghijkl" with cut 10 gives "abcdefghij...". A negative cut makes
        /// Remove throw ArgumentOutOfRangeException on any non-null token.
        /// </summary>
        public static string TrimToken(string token, int cut = 10)
        {
            if (token == null)
                return token;
            if (token.Length > cut)
                return token.Remove(cut) + "...";
            return token;
        }
    }
}
