// STAND-IN: a K1-family gas analyzer on the other end of the serial cable. The device can't be had here (and Mono
// on Linux can't reach one through VComSerial), so this IVCom plays the analyzer for the communication jobs.
// It keeps its own 4604-byte EEPROM configuration image, made from the printer header lines it is given, decodes
// every frame written to it (COBS, then CRC-16/XMODEM low byte first, plain or with the 16 '?' CRC addon) and answers
// through DataReceived as the K1 protocol describes (shared/notes/protocol.md): VERSION with valid version data, the
// configuration read in several frames, an ack for each configuration write frame after storing it, an ack for REBOOT.
// A frame with a wrong CRC gets no answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MITEVEX.VCom;

namespace AASW14.Tests
{
    public class K1AnalyzerStandIn : IVCom
    {
        public const int IMAGE_SIZE = 4604, HEADER = 14, HEADER_LINES_AT = 833, LINE_SIZE = 49, READ_FRAME = 570;
        const byte VERSION = 0x01, REBOOT = 0x02, READ = 0x11, WRITE = 0x21;
        static readonly byte[] CRC_ADDON = Enumerable.Repeat((byte)'?', 16).ToArray();
        // version data: protocol 1.0, root K1 family (0xFF) with trademark/dealer 0/0, calibration and configuration versions
        static readonly byte[] K1_VERSIONS = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1 };

        readonly object _lock = new object();
        readonly Dictionary<int, int> _writeOffsets = new Dictionary<int, int>();
        int _nextWriteOffset;

        public byte[] Image { get; } = new byte[IMAGE_SIZE];
        public List<byte> FunctionsReceived { get; } = new List<byte>();
        public bool Silent { get; set; }
        public bool WrongVersionData { get; set; }
        public byte WriteAnswerFunction { get; set; } = WRITE;

        public K1AnalyzerStandIn(params string[] headerLines)
        {
            for (int i = 0; i < Image.Length; i++)
                Image[i] = (byte)(i * 7 + 3);
            for (int line = 0; line < 6; line++)
            {
                byte[] text = Encoding.ASCII.GetBytes(line < headerLines.Length ? headerLines[line] : "");
                for (int i = 0; i < LINE_SIZE; i++)
                    Image[HEADER_LINES_AT + line * LINE_SIZE + i] = i < text.Length ? text[i] : (byte)0;
            }
        }

        public static string HeaderLine(byte[] image, int line)
        {
            return Encoding.ASCII.GetString(image, HEADER_LINES_AT + line * LINE_SIZE, LINE_SIZE).TrimEnd('\0');
        }

        public e_VComLayer Layer => e_VComLayer.SerialPort;
        public e_VComStatus Status { get; private set; } = e_VComStatus.Idle;
        public byte Errors => 0;
        public Action<e_VComStatus> StatusChanged { get; set; }
        public Action<string, string> DeviceFound { get; set; }
        public Action<byte[]> DataReceived { get; set; }
        public bool IsOpen => Status == e_VComStatus.Connected;
        public string CurrentDevice { get; private set; } = "";

        public int ConnectStart(string deviceName, int scanTimeoutMs, int connectTimeoutMs)
        {
            CurrentDevice = deviceName;
            Status = e_VComStatus.Connected;
            StatusChanged?.Invoke(Status);
            return 0;
        }

        public void Disconnect()
        {
            Status = e_VComStatus.Idle;
            StatusChanged?.Invoke(Status);
        }

        public int FindDevicesStart(int timeoutMs)
        {
            DeviceFound?.Invoke("", "SIM");
            return 0;
        }

        public void FindDevicesStop() { }

        public void ClearBuffer() { }

        public void Write(byte[] command)
        {
            int start = 0;
            for (int i = 0; i <= command.Length; i++)
            {
                if (i < command.Length && command[i] != 0)
                    continue;
                if (i > start)
                    Receive(CobsDecode(command.Skip(start).Take(i - start).ToArray()));
                start = i + 1;
            }
        }

        void Receive(byte[] frameWithCrc)
        {
            if (frameWithCrc == null || frameWithCrc.Length < HEADER + 2)
                return;
            byte[] frame = frameWithCrc.Take(frameWithCrc.Length - 2).ToArray();
            ushort crc = (ushort)(frameWithCrc[frameWithCrc.Length - 2] | frameWithCrc[frameWithCrc.Length - 1] << 8);
            bool addon;
            if (crc == Crc(frame, false)) addon = false;
            else if (crc == Crc(frame, true)) addon = true;
            else return;

            lock (_lock)
                FunctionsReceived.Add(frame[1]);
            if (Silent)
                return;

            switch (frame[1])
            {
                case VERSION:
                    byte[] version = new byte[139];
                    version[0] = frame[4];
                    version[1] = frame[5];
                    version[6] = version[60] = 0xFF;
                    Array.Copy(K1_VERSIONS, 0, version, 111, K1_VERSIONS.Length);
                    if (WrongVersionData)
                        version[111] = 9;
                    Answer(addon, Frame(frame, VERSION, 0, version));
                    break;
                case READ:
                    int frames = (IMAGE_SIZE + READ_FRAME - 1) / READ_FRAME;
                    Answer(addon, Enumerable.Range(0, frames).Select(k =>
                        Frame(frame, READ, frames - 1 - k, Image.Skip(k * READ_FRAME).Take(READ_FRAME).ToArray())).ToArray());
                    break;
                case WRITE:
                    StoreWriteFrame(frame);
                    Answer(addon, Frame(frame, WriteAnswerFunction, 0, new byte[] { (byte)(WriteAnswerFunction == WRITE ? 0 : 5) }));
                    break;
                case REBOOT:
                    Answer(addon, Frame(frame, REBOOT, 0, new byte[0]));
                    break;
            }
        }

        void StoreWriteFrame(byte[] frame)
        {
            int framesLeft = frame[8] | frame[9] << 8;
            int length = (frame[10] | frame[11] << 8) - 2;
            lock (_lock)
            {
                if (!_writeOffsets.TryGetValue(framesLeft, out int offset))
                {
                    if (_writeOffsets.Count == 0 || framesLeft > _writeOffsets.Keys.Min())
                    {
                        _writeOffsets.Clear();
                        _nextWriteOffset = 0;
                    }
                    offset = _writeOffsets[framesLeft] = _nextWriteOffset;
                    _nextWriteOffset += length;
                }
                Array.Copy(frame, HEADER, Image, offset, Math.Min(length, IMAGE_SIZE - offset));
            }
        }

        static byte[] Frame(byte[] request, byte function, int framesLeft, byte[] payload)
        {
            byte[] answer = new byte[HEADER + payload.Length];
            Array.Copy(request, answer, 8);
            answer[1] = function;
            answer[8] = (byte)framesLeft;
            answer[9] = (byte)(framesLeft >> 8);
            answer[10] = (byte)payload.Length;
            answer[11] = (byte)(payload.Length >> 8);
            answer[12] = answer[13] = 0;
            Array.Copy(payload, 0, answer, HEADER, payload.Length);
            return answer;
        }

        void Answer(bool addon, params byte[][] frames)
        {
            Task.Run(() =>
            {
                foreach (byte[] frame in frames)
                {
                    ushort crc = Crc(frame, addon);
                    byte[] encoded = CobsEncode(frame.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray());
                    DataReceived?.Invoke(encoded.Concat(new byte[] { 0, 0 }).ToArray());
                    System.Threading.Thread.Sleep(20);
                }
            });
        }

        /// <summary>CRC-16/XMODEM: polynomial 0x1021, seed 0, MSB first</summary>
        static ushort Crc(byte[] frame, bool addon)
        {
            ushort crc = 0;
            foreach (byte b in addon ? frame.Concat(CRC_ADDON) : frame)
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        static byte[] CobsEncode(byte[] data)
        {
            var output = new List<byte> { 0 };
            int codeAt = 0;
            byte code = 1;
            foreach (byte b in data)
            {
                if (b == 0)
                {
                    output[codeAt] = code;
                    codeAt = output.Count;
                    output.Add(0);
                    code = 1;
                    continue;
                }
                output.Add(b);
                if (++code == 0xFF)
                {
                    output[codeAt] = code;
                    codeAt = output.Count;
                    output.Add(0);
                    code = 1;
                }
            }
            output[codeAt] = code;
            return output.ToArray();
        }

        static byte[] CobsDecode(byte[] data)
        {
            var output = new List<byte>();
            for (int i = 0; i < data.Length;)
            {
                int code = data[i++];
                if (code == 0 || i + code - 1 > data.Length)
                    return null;
                for (int k = 1; k < code; k++)
                    output.Add(data[i++]);
                if (code < 0xFF && i < data.Length)
                    output.Add(0);
            }
            return output.ToArray();
        }
    }
}
