namespace Bravinex.eHealthPlatform.IK.Model.Enum
{
    /// <summary>
    /// Status operacije: uspešno, neuspešno, uspešno z opozorilom
    /// </summary>
    public enum S11StatusOperacije
    {
        /// <summary>
        /// OK is 0, the default for an unset status. Napaka means failure and Opozorilo means
        /// success with a warning.
        /// </summary>
        OK,
        Napaka,
        Opozorilo,
        /// <summary>
        /// The user cancelled the operation (for example the signature dialog).
        /// </summary>
        Preklicano,
        /// <summary>
        /// There is no security session: the user is not logged in.
        /// </summary>
        SejaNiVzpostavljena
    }
}
