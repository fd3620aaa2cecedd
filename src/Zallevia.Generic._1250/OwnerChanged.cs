namespace Zallevia.Generic._1250
{
    /// <summary>
    /// Raised when the owner changes
    /// </summary>
    /// <param name="newOwner">The new owner</param>
    /// <param name="previousOwner">The previous owner</param>
    public delegate void OwnerChanged(string newOwner, string previousOwner);
}
