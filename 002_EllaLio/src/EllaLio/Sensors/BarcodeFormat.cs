/*
 * Parses a barcode format string into field lengths and offsets, then checks scanned codes against
 * the total length that results. The format is read as two-letter codes, each followed by digits:
 * SN, CK and ND take two, DC takes one and AD takes three. Each code that carries a length moves a
 * running offset forward, so SerialPosition and BatchPosition mark where those fields start in a
 * scanned code. Digits that fail to parse leave the field at its default.
 */
using System;

namespace EllaLio.Sensors {
  internal class BarcodeFormat {
    private int _TotalLength = 0;
    internal int SerialLength = 0;
    internal int SerialPosition = 0;
    internal uint Adder = 0;
    internal int BatchLength = 0;
    internal int BatchPosition = 0;
    private int _CheksumLength = 0;
    internal bool AcceptAnyInput = false;
    internal bool GasInterf1 { get; private set; }
    internal int GasInterf1Position { get; private set; }
    internal string FormatString { get; private set; }
    public BarcodeFormat(string format) {
      FormatString = format.Trim();
      DecodeFormat();
    }
    private void DecodeFormat() {
      try {
        int uPosition = 0; //Step 1
        // Example: "SN08DC1CK02" gives a serial at 0 of length 8, a batch at 8 of length 1, a
        // checksum of length 2 and a total length of 11; an unknown character moves i forward by
        // one only.
        for (int i = 0; i < FormatString.Length; i++) {
          // Substring needs two characters left; a lone trailing character throws, and the outer
          // catch then ends the parse.
          string code = FormatString.Substring(i, 2);
          if (code == "**") {
            AcceptAnyInput = true;
            break;
          } else if (code == "SN") { //Serial Length
            i += 2;
            try {
              SerialLength = int.Parse(FormatString.Substring(i, 2));
              SerialPosition = uPosition;
              uPosition += SerialLength;
            }
            catch (Exception) {
            }
            // Together with i += 2 and the loop's i++, this steps past the code and both digits.
            i++;
          } else if (code == "DC") { //Batch Code Length
            i += 2;
            try {
              BatchLength = int.Parse(FormatString.Substring(i, 1));
              BatchPosition = uPosition; //Step 2
              uPosition += BatchLength;
            }
            catch (Exception) {
            }
          } else if (code == "CK") { //Checksum
            i += 2;
            try {
              _CheksumLength = int.Parse(FormatString.Substring(i, 2));
              uPosition += _CheksumLength;
            }
            catch (Exception) {
            }
            i++;
          } else if (code == "ND") { //Any Digit
            i += 2;
            try {
              uPosition += int.Parse(FormatString.Substring(i, 2));
            }
            catch (Exception) {
            }
            i++;
          }
          else if (code == "AD") { //Adder
            i += 2;
            try {
              Adder = uint.Parse(FormatString.Substring(i, 3));
            }
            catch (Exception) {
            }
            i += 2;
          } else if (code == "IF") { // Gas interface 1
            try {
              GasInterf1 = true;
              GasInterf1Position = uPosition;
            }
            catch (Exception) {
            }
            // IF records the offset reached so far and stops the parse; any code after it is
            // ignored.
            i = FormatString.Length; // Don't decode anything after this whatever code comes after
          }
        }
        if (uPosition > 0) { //Step 3
          _TotalLength = uPosition;
        }
      }
      catch {
      }
    }
    internal bool IsValid(string qr) {
      if (this.AcceptAnyInput) {
        return true;
      }
      if (string.IsNullOrWhiteSpace(qr))
        return false;
      // A format with no length codes never validates unless it contains "**".
      if (this._TotalLength == 0)
        return false;
      if (qr.Length == this._TotalLength)
        return true;
      // A code may leave out its checksum: with total 11 and checksum 2, lengths 11 and 9 both
      // pass.
      if (qr.Length == this._TotalLength - this._CheksumLength) //Check also against qr without checksum
        return true;
      // With IF set, any length above the total also passes.
      if (GasInterf1 && (qr.Length > this._TotalLength))
        return true;
      return false;
    }
  }
}
