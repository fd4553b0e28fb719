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
