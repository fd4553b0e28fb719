namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// The members have no explicit values, so reordering them changes their integer values.
    /// </summary>
    public enum Environment
    {
        Production,
        Test,
        Development
    }

    /// <summary>
    /// Each value matches one service area, and new areas must be appended to keep the existing
    /// numbers.
    /// </summary>
    public enum Application
    {
        ERecepti,
        ENarocanje,
        IH,
        IPPO_Delavnice,
        IhServices,
        Cpacs
    }
}

namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// Logging level, kept in the configuration as an int. Logger maps 1 to Debug, 2 to Info, 3 to
    /// Warn and 4 to Error; any other value logs everything.
    /// </summary>
    public enum NivoLogiranja
    {
        /// <summary>
        /// Debug: also the requests and answers, which the service adapters write at Debug level.
        /// </summary>
        Zahtevki = 1,
        Informativno = 2
    }
}
