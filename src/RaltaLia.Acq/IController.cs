using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Base of every controller.
    /// </summary>
    public interface IController : IDisposable
    {
    }
}
