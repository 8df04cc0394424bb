namespace Formula
{
    /// <summary>
    /// The kind of an Amal: a plain part, or a power, root, logarithm or fraction.
    /// </summary>
    enum AmalTuri
    {
        amal_Emas,
        daraja,
        ildiz,
        logarifm,
        bulish,
    }
}
