namespace EllaLio.Core.PM
{
    public enum e_EVENT_TYPE : byte
    {
        /// <summary>
        /// NULL is 0 and is also the default. EVENT_TYPE_MAX is 5, and INVALID at 0xFF lies outside
        /// it.
        /// </summary>
        EVENT_TYPE_NULL = 0,    // Evento non gestito
        EVENT_TYPE_MEASURE,     // Evento di misura (periodico o intero DMA)
        EVENT_TYPE_ALARM,       // Allarme
        EVENT_TYPE_ERROR,       // Errore
        EVENT_TYPE_NOTIFY,      // Notifica
        EVENT_TYPE_MAX,
        EVENT_TYPE_INVALID = 0xFF
    }
}
