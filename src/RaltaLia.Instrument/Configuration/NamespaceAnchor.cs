/*
 * Declares only an empty internal static class in the Configuration namespace.
 */
namespace RaltaLia.Instrument.Configuration
{
    internal static class NamespaceAnchor
    {
    }
}
