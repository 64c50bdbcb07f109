namespace ZallaFen
{
    /// <summary>
    /// Placeholder for the product's own skin assembly, whose art is not part of this source:
    /// WaitForm registers the assembly that holds this class with the SkinManager.
    /// </summary>
    public class SDWinSkins
    {
    }
}
