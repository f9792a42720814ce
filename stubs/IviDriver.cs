/*
 * Stand-in for the IVI Foundation's Ivi.Driver library, which no package registry here serves.
 * It holds only the types that the driver uses: the repeated-capability identification and
 * collection interfaces, and the exception that the node framework's ErrorService returns.
 */
using System;
using System.Collections.Generic;

namespace Ivi.Driver
{
    /// <summary>
    /// Identifies one element of a repeated capability.
    /// </summary>
    public interface IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets the name of the repeated capability element.
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// A collection of repeated capability elements, selected by name.
    /// </summary>
    public interface IIviRepeatedCapabilityCollection<T> : IEnumerable<T>
    {
        /// <summary>
        /// Gets the element of the given name.
        /// </summary>
        T this[string name] { get; }

        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        int Count { get; }
    }

    /// <summary>
    /// The instrument answered with something the driver did not expect.
    /// </summary>
    public class UnexpectedResponseException : Exception
    {
        /// <summary>
        /// Initializes an instance with the message describing the response.
        /// </summary>
        public UnexpectedResponseException(string message) : base(message) { }
    }
}
