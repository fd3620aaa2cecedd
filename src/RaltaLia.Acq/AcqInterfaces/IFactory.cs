/*
 * Declares how callers create, look up, count and dispose shared objects, held either one per type
 * or several per type told apart by an integer index.
 */
using System;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// Creates and keeps the shared acquisition objects.
    /// </summary>
    public interface IFactory
    {
        string ComponentName { get; }

        object CreateInstance(Type interfaceType, params object[] args);

        void DisposeInstanceOf(Type type);

        object GetInstanceOf(Type type);

        object GetMultiInstanceOf(Type type, int index);

        object CreateMultiInstance(Type interfaceType, int index, object[] args);

        int GetNbInstance(Type type);

        void RemoveInstance(Type type, int index);
    }
}
