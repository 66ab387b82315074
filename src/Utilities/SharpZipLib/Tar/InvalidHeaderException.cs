using System;
using System.Runtime.Serialization;
namespace WellaFen.RennoVik.Utilities.SharpZipLib.Tar
{
    /// <summary>
    /// This exception is used to indicate that there is a problem
    /// with a TAR archive header.
    /// </summary>
    [Serializable]
    public class InvalidHeaderException : TarException
    {
        #region Constructors

        /// <summary>
        /// Deserialization constructor 
        /// </summary>
        /// <param name="information"><see cref="SerializationInfo"/> for this constructor</param>
        /// <param name="context"><see cref="StreamingContext"/> for this constructor</param>
        protected InvalidHeaderException(SerializationInfo information, StreamingContext context)
            : base(information, context)
        {
        }

        /// <summary>
        /// Initialise a new instance of the InvalidHeaderException class.
        /// </summary>
        public InvalidHeaderException()
            : base()
        {
        }

        /// <summary>
        /// Initialises a new instance of the 
        /// InvalidHeaderException class with a specified message.
        /// </summary>
        /// <param name="message">Message describing the exception cause.</param>
        public InvalidHeaderException(string message) 
            : base(message)
        {
        }

        /// <summary>
        /// Initialise a new instance of the InvalidHeaderException class.
        /// </summary>
        /// <param name="message">A message describing the error.</param>
        /// <param name="exception">The exception that is the cause of the current exception.</param>
        public InvalidHeaderException(string message, Exception exception) 
            : base(message, exception)
        {
        }
        #endregion
    }
}
