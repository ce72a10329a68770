using System;

namespace EllaLio.Core.J1
{
    // Enum contenente tutti i possibili errori di scrittura e cancellazione
    // della parte flash del dispositivo J1
    [Flags]
    public enum e_FLASH_E_W_R_ERROR : uint
    {
        /// <summary>
        /// Codes run consecutively: erase, then write, then read, four pages each. For example, a
        /// write error on page 3 is 0x07.
        /// </summary>
        ERR_FL_NONE             = 0x00000000,
        ERRORE_FL_E_P1          = 0x00000001,		// Errore cancellazione Pagina 1 flash
        ERRORE_FL_E_P2          = 0x00000002,
        ERRORE_FL_E_P3          = 0x00000003,
        ERRORE_FL_E_P4          = 0x00000004,
        ERRORE_FL_W_P1          = 0x00000005,		// Errore scrittuar Pagina 1 flash
        ERRORE_FL_W_P2          = 0x00000006,
        ERRORE_FL_W_P3          = 0x00000007,
        ERRORE_FL_W_P4          = 0x00000008,
        ERRORE_FL_R_P1          = 0x00000009,		// Errore lettura pagina 1 flash
        ERRORE_FL_R_P2          = 0x0000000A,
        ERRORE_FL_R_P3          = 0x0000000B,
        ERRORE_FL_R_P4          = 0x0000000C,

        /// <summary>
        /// The second block, for pages 5 to 8, starts at 0x0D and keeps the same erase, write, read
        /// order. Read on page 8 ends at 0x18.
        /// </summary>
        ERRORE_FL_E_P5          = 0x0000000D,		// Errore cancellazione Pagina 5 flash
        ERRORE_FL_E_P6          = 0x0000000E,
        ERRORE_FL_E_P7          = 0x0000000F,
        ERRORE_FL_E_P8          = 0x00000010,
        ERRORE_FL_W_P5          = 0x00000011,		// Errore scrittura Pagina 5 flash
        ERRORE_FL_W_P6          = 0x00000012,
        ERRORE_FL_W_P7          = 0x00000013,
        ERRORE_FL_W_P8          = 0x00000014,
        ERRORE_FL_R_P5          = 0x00000015,		// Errore lettura Pagina 5 flash
        ERRORE_FL_R_P6          = 0x00000016,
        ERRORE_FL_R_P7          = 0x00000017,
        ERRORE_FL_R_P8          = 0x00000018,
    }

    /// <summary>
    /// EU is 0, so a default e_FuelCountry is EU.
    /// </summary>
    public enum e_FuelCountry : uint
    {
        EU = 0,
        USA,
        BRAZIL
    };

    /// <summary>
    /// The values are 16-bit, though the enum is uint. Each hardware family has a 32-pin value and
    /// a 48-pin value.
    /// </summary>
    public enum e_FwProtocol : uint
    {
        // La ETAS calcola un CRC32 64 bit (puoi anche indicare a 32 bit) su un file
        // di upgrade stabilito. Lo inserisco in FLASH così posso controllare 
        // l'appartenenza del dispositivo a una classe

        // AJS - 32 Pin
        AJS32PIN = 0x87AB,
        // AJS - 48 Pin
        AJS48PIN = 0x96BB,
        // ACM3 - 32 Pin - Con compensazione pressione atmosferica su picco 9.25 ms
        ACM3_32PIN = 0xA4DD,
        // ACM3 - 48 Pin - Con compensazione pressione atmosferica su picco 9.25 ms
        ACM3_48PIN = 0xA4DE,
        // ACM2 - 32 Pin
        ACM2_32PIN = 0xAE2C,
        // ACM2 - 48 Pin
        ACM2_48PIN = 0xAE2D,
        // ACM1 - 32 Pin - Senza compensazione pressione atmosferica
        ACM1_32PIN = 0xAE2E,
        // ACM1 - 48 Pin - Senza compensazione pressione atmosferica
        ACM1_48PIN = 0xAE2F,
			// ACM4 - 32 Pin
			ACM4_32PIN = 0xAE30,
			// ACM4 - 48 Pin
			ACM4_48PIN = 0xAE31
		}

		// Enum relativo alla versione HW
		public enum e_HwRev : byte
    {
        /// <summary>
        /// Values start at 1, so 0 has no name. PIN32 and PIN48 pair with the pin variants in
        /// e_FwProtocol.
        /// </summary>
        PIN32 = 1,
        PIN48 = 2,
    }
}
