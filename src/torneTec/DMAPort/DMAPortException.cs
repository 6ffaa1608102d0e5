using System;

namespace torneTec.DMAPort
{
    /// <summary>
    /// The error that DMAPort and its licence check throw. ErrorCode is 0 where no code is given.
    /// </summary>
    public class DMAPortException : Exception
    {
        public uint ErrorCode { get; private set; }

        public DMAPortException(string message)
            : base(message)
        {

        }

        public DMAPortException(string message, uint errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
