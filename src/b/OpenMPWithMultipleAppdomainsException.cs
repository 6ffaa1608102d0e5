/*
 * Serializable exception with no data of its own; the protected constructor lets deserialization
 * rebuild it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace b
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public OpenMPWithMultipleAppdomainsException()
            : base()
        {

        }
    }

}
