/*
 * Decodes barcode strings into a serial number, a batch and an interferent value by matching each
 * code against fixed-width layouts described by format strings. CFormat parses each format string
 * once into field positions and a total expected length. BarcodeDecoder keeps these layouts in
 * constructor order and, for every query, picks the first whose length check accepts the code,
 * then cuts its fields out with Substring. A code that no format accepts makes every query method
 * throw.
 */
using MITEVEX.Lang;
using MITEVEX.Utility.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EllaLio.Core;

namespace EllaLio.Sensors
{
    public class BarcodeDecoder
    {

        /// <summary>
        /// Candidate layouts in the order given; the order decides which layout wins when several
        /// accept the same length.
        /// </summary>
        private List<CFormat> mFormats;

        public BarcodeDecoder(params string[] formats)
        {
            mFormats = new List<CFormat>();
            // Blank or whitespace entries are skipped, and a null array yields no entries.
            for (int i = 0; i < formats?.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(formats[i]))
                {
                    mFormats.Add(new CFormat(formats[i]));
                }
            }
            // With no usable format, an error is logged and a generic format is added, so the list
            // is never empty.
            if (mFormats.Count == 0)
            {
                Logger.E(null, Strings._core.BarcodeDecoder.FormatNotSupportedError, string.Join(", ", formats));
                mFormats.Add(new CFormat(Strings._core.BarcodeDecoder.GenericFormat));
            }
        }

        private CFormat GetFormat(string qr)
        {
            foreach (var item in mFormats)
            {
                // The first match wins, so a format that accepts longer codes through the
                // interferent rule can hide later formats.
                if (item.IsValidLenght(qr))
                {
                    return item;
                }
            }
            Logger.E(null, Strings._core.BarcodeDecoder.NoCompatibleFormatFoundError, qr);
            throw new Exception(Strings._core.BarcodeDecoder.NotCompatibleFormat + qr + Strings._core.BarcodeDecoder.ValidFormat + string.Join(", ", mFormats.Select(n => n.Format).ToArray()));
        }

        public string Format(string qr)
        {
            return GetFormat(qr).Format;
        }

        public uint SerialNumber(string qr)
        {
            string b = qr.Substring(GetFormat(qr).SerialPos, GetFormat(qr).SerialLength);
            // The field is parsed as a long and then cast to uint; a non-numeric field throws.
            uint a = (uint)long.Parse(b);
            if (GetFormat(qr).SerialYear > 0)
            {
                // A year fixed in the format is added in the millions: serial field 123456 with
                // year 20 gives 20123456.
                a += GetFormat(qr).SerialYear * 1000000;
                Logger.i(Strings._core.BarcodeDecoder.SerialNumberLabel + a.ToString() + ": "
                    + Strings._core.BarcodeDecoder.SerialNumberValue + b + ", "
                    + Strings._core.BarcodeDecoder.SerialNumberYear + GetFormat(qr).SerialYear.ToString());
            }
            return a;
        }

        public bool Batch(string qr, out ushort batch)
        {
            // A lot width of zero means the format has no batch field, and then false and 0 are
            // returned; parse failures are logged instead of thrown.
            int max = GetFormat(qr).LotBytes;
            if (max > 0)
            {
                try
                {
                    string number = qr.Substring(GetFormat(qr).LotPos, GetFormat(qr).LotBytes);
                    batch = ushort.Parse(number);
                    return true;
                }
                catch (Exception e)
                {
                    Logger.E(e, Strings._core.BarcodeDecoder.BatchError, qr);
                }
            }
            batch = 0;
            return false;
        }

        public bool Interferent1(string qr, out float gasInterf1)
        {
            if (GetFormat(qr).HasInterf1)
            {
                // The value runs from its position to the end of the code and is read with the
                // invariant culture, so a dot is the decimal separator.
                gasInterf1 = float.Parse(qr.Substring(GetFormat(qr).Interf1Pos), CultureInfo.InvariantCulture);
                return true;
            }
            gasInterf1 = 0;
            return false;
        }
    }

    internal class CFormat
    {
        internal string Format { get; private set; }
        /// <summary>
        /// Sum of all field widths; 0 means no field was found, and the format then accepts no
        /// code.
        /// </summary>
        private int QRAtFormatLenght = 0;
        internal int SerialPos = 0;
        internal int SerialLength = 0;
        internal uint SerialYear = 0;
        internal int LotPos = 0;
        internal int LotBytes = 0;
        /// <summary>
        /// Width of the grade field, which a code may leave out.
        /// </summary>
        private int GradeBytes = 0;

        public CFormat(string format)
        {
            Format = format.Trim();
            ExtractPoints();
        }

        /// <summary>
        /// Scans the format for two-digit keys followed by width digits and lays the fields end to
        /// end in the order they appear. For example, "21064203" gives a serial at 0 with width 6
        /// and a lot at 6 with width 3, for a total of 9. Any exception ends the scan and keeps
        /// what was set so far.
        /// </summary>
        private void ExtractPoints()
        {
            try
            {
                int lenght = 0;
                for (int i = 0; i < Format.Length; i++)
                {
                    // Unknown keys advance one character, so keys are looked for at every offset.
                    string key = Format.Substring(i, 2);
                    switch (key)
                    {
                        case "21":
                            i += 2;
                            try
                            {
                                SerialLength = int.Parse(Format.Substring(i, 2));
                                SerialPos = lenght;
                                lenght += SerialLength;
                            }
                            catch (Exception)
                            {

                            }
                            // Together with the loop's own step, this moves past both width
                            // digits.
                            i++;
                            break;
                        case "42":
                            i += 2;
                            try
                            {
                                // The lot width has a single digit, so the loop's own step is
                                // enough to pass it.
                                LotBytes = int.Parse(Format.Substring(i, 1));
                                LotPos = lenght;
                                lenght += LotBytes;
                                break;
                            }
                            catch (Exception)
                            {
                                break;
                            }
                        case "37":
                            i += 2;
                            try
                            {
                                GradeBytes = int.Parse(Format.Substring(i, 2));
                                lenght += GradeBytes;
                            }
                            catch (Exception)
                            {

                            }
                            i++;
                            break;
                        // Key 10 marks a field whose width counts toward the length but whose
                        // content is never read.
                        case "10":
                            i += 2;
                            try
                            {
                                lenght += int.Parse(Format.Substring(i, 2));
                            }
                            catch (Exception)
                            {

                            }
                            i++;
                            break;
                        case "91":
                            i += 2;
                            try
                            {
                                // The year is taken from three digits of the format itself and
                                // takes no room in the code.
                                SerialYear = uint.Parse(Format.Substring(i, 3));
                            }
                            catch (Exception)
                            {

                            }
                            i += 2;
                            break;
                        // Key 13 marks a trailing interferent field of any length, and scanning
                        // stops here.
                        case "13":
                            try
                            {
                                HasInterf1 = true;
                                Interf1Pos = lenght;
                            }
                            catch (Exception)
                            {

                            }
                            i = Format.Length;
                            break;
                        default:
                            break;
                    }
                }
                if (lenght > 0)
                {
                    QRAtFormatLenght = lenght;
                }
            }
            catch { }
        }

        internal bool HasInterf1 { get; private set; }

        internal int Interf1Pos { get; private set; }

        internal bool IsValidLenght(string qr)
        {
            if (string.IsNullOrWhiteSpace(qr))
                return false;
            var lenght = QRAtFormatLenght;
            if (lenght == 0)
                return false;
            if (qr.Length == lenght)
                return true;
            // Accepts the code when the grade field is left out.
            if (qr.Length == lenght - GradeBytes)
                return true;
            // With an interferent, any longer code is accepted because that field has no fixed
            // width.
            if (HasInterf1 && qr.Length > lenght)
                return true;
            return false;
        }
    }
}
