namespace WellaFen.RennoVik.Classes.Formatters
{
    /// <summary>
    /// The kinds of value a DataFormatter converts; DataFormatter.GetFormatter holds one formatter for each.
    /// </summary>
    enum DataFormatterType
    {
        Text,
        Hex,
        UnicodeText,
        ASCIIText,
        Signed8Bit,
        Unsigned8Bit,
        Hex8Bit,
        Signed16Bit,
        Unsigned16Bit,
        Hex16Bit,
        Signed32Bit,
        Unsigned32Bit,
        Hex32Bit,
        Signed64Bit,
        Unsigned64Bit,
        Hex64Bit,
        Float,
        Double
    }
}
