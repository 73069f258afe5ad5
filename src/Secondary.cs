namespace Cooler
{
    /// <summary>
    /// Cooler's own secondary state. It is registered in RegisterStates; no skill def enters it,
    /// since the secondaries run DBZUtils' states.
    /// </summary>
    class Secondary : EntityStates.EntityState
    {
    }
}
